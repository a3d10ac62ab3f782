/*
 * Shows a scene-event target: on Awake it registers with the shared scene-event setting, using the
 * thumb-typed registration when both a thumb UI and an item id are set and the plain one
 * otherwise. Thumb-typed targets unregister when disabled and register again when re-enabled,
 * tracked by a flag. StartIndicate attaches a loaded effect to the label, pushes it back along z
 * and shows the object, while StopIndicate unloads the effect and hides it, so the enable and
 * disable hooks also run.
 */
using UnityEngine;

public class SceneEventIndicatedTarget : UiCtrl
{
	/// <summary>
	/// Added to the effect's local z in StartIndicate; for example, a local z of 10 becomes -820.
	/// </summary>
	public static float SCENE_EVENT_BASE_POSITION_Z = -830f;
	
	public SceneEventIndicatedTargetId _targetId;

	public GameObject _depthRoot;

	public UILabel _indicateText;

	public IndicatedThumbUiCtrl _thumbUi;

	private SfxContainer _indicateSfxCon;
	
	/// <summary>
	/// With -1 the target takes the plain registration and is not unregistered on disable.
	/// </summary>
	public int _itemId = -1;

	[HideInInspector]
	public bool canChangeTargetId = true;

	/// <summary>
	/// Starts false so that the first OnEnable, which follows Awake's registration, does not
	/// register the target a second time.
	/// </summary>
	private bool _unregisteredOnDisable = false;

    #region UnityMethods

    void Awake()
    {
        if (_indicateText == null)
        {
            _indicateText = GetComponentInChildren<UILabel>();
        }

        if (RbSceneEventMgr._setting != null)
        {
            if (_thumbUi != null && _itemId != -1)
            {
                RbSceneEventMgr._setting.RegisterTargetWithThumbUiType(this);
            }
            else
            {
                RbSceneEventMgr._setting.RegisterTarget(this);
            }
        }

		canChangeTargetId = true;
    }

    void OnEnable()
    {
        // Thumb-typed targets unregistered on disable register again when re-enabled.
        if (_unregisteredOnDisable && RbSceneEventMgr._setting != null && _thumbUi != null && _itemId != -1)
        {
            RbSceneEventMgr._setting.RegisterTargetWithThumbUiType(this);
            _unregisteredOnDisable = false;
        }
    }

    void OnDisable()
    {
        if (RbSceneEventMgr._setting != null)
        {
            if (_thumbUi != null && _itemId != -1)
            {
                RbSceneEventMgr._setting.UnregisterTargetWithThumbUiType(this);
                _unregisteredOnDisable = true;
            }
        }
    }

    #endregion
    
    #region PublicMethods

    /// <summary>
    /// Transform.IsChildOf also returns true for the root itself and for deep children; without a
    /// _depthRoot nothing matches.
    /// </summary>
    public bool Contains(GameObject go)
    {
        if (_depthRoot != null && go.transform.IsChildOf(_depthRoot.transform))
        {
            return true;
        }

        return false;
    }

    public void StartIndicate(bool isButton = false)
    {
        if (_indicateText != null)
        {
            // The load callback is empty, so nothing reacts to effect events.
            _indicateSfxCon = SfxManager.instance.LoadSfxBySfxId("spot_point", (cont, eventType, slotName) => { });
            if (_indicateSfxCon != null)
            {
                _indicateSfxCon.SetTarget(_indicateText.gameObject, SfxAttachType.TargetGameObject);
                var positionZ = _indicateSfxCon.transform.localPosition;
                positionZ.z += SCENE_EVENT_BASE_POSITION_Z;
                _indicateSfxCon.transform.localPosition = new Vector3(positionZ.x, positionZ.y, positionZ.z);
            }
        }            

        // Activating the object runs OnEnable, which re-registers a thumb-typed target that was
        // unregistered on disable.
        if (!this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }
    }

    public void StopIndicate()
    {
        if (_indicateSfxCon != null)
        {
            SfxManager.instance.UnloadSfx(_indicateSfxCon);
        }

        // Deactivating runs OnDisable, which unregisters a thumb-typed target.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// True when the thumb UI's current item id equals _itemId; _thumbUi must be assigned.
    /// </summary>
    public bool IsProperTarget()
    {
        return _thumbUi.GetItemId() == _itemId;
    }
    #endregion
}
