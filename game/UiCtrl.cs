using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every UI controller. The parent instantiates a child from its prefab, then runs Init
/// (which subscribes the events), Activate, and after a move ActivateAndUpdateAfterMove; Uninit
/// unsubscribes them again. UpdateUiPerTick runs every frame while the object is shown.
/// </summary>
public class UiCtrl : MonoBehaviour
{
    [HideInInspector]
    public UiId _uiId = UiId.InvalidId;

    /// <summary>
    /// Set by the parent in InstantiateUi; not part of the prefab.
    /// </summary>
    [System.NonSerialized]
    public UiCtrl _parentUiCtrl = null;

    [HideInInspector]
    public UiId _curChildUiId = UiId.InvalidId;

    [HideInInspector]
    public UiId _oldChildUiId = UiId.InvalidId;

    protected Dictionary<UiId, UiCtrl> _uiCtrlDic = new Dictionary<UiId, UiCtrl>();

    protected bool _isLoaded = false;

    private bool _isActive = false;

    protected void AwakeUi(UiId uiId)
    {
        _uiId = uiId;
    }

    private void Start()
    {
        // A scene test has no parent to drive the lifecycle, so the UI sets itself up.
        if (RbDebug._isSceneTest)
        {
            InitForTest();
        }

        StartUi();
    }

    private void Update()
    {
        if (RbDebug._isSceneTest)
        {
            UpdateUiPerTickForTest();
        }

        UpdateUiPerTick();

        // Android back key
        if (IsActive() && Input.GetKeyDown(KeyCode.Escape))
        {
            HandleEscapeKeyEvent();
        }
    }

    protected virtual void StartUi()
    {
    }

    protected virtual void UpdateUiPerTick()
    {
    }

    protected virtual void InitForTest()
    {
    }

    protected virtual void UpdateUiPerTickForTest()
    {
    }

    public virtual void Init(IUiInitData initData = null)
    {
        InitEventHandler();
    }

    public virtual void Uninit()
    {
        UninitEventHandler();
    }

    protected virtual void InitEventHandler()
    {
    }

    protected virtual void UninitEventHandler()
    {
    }

    public virtual void Reset()
    {
    }

    public virtual void Activate()
    {
        _isActive = true;
        gameObject.SetActive(true);
    }

    public virtual void Deactivate()
    {
        _isActive = false;
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return _isActive;
    }

    public bool IsLoaded()
    {
        return _isLoaded;
    }

    /// <summary>
    /// Children are already active from their move; only a UI shown for the first time here (the
    /// root) is activated.
    /// </summary>
    public virtual void ActivateAndUpdateAfterMove(IUiData uiData = null)
    {
        if (!IsActive())
        {
            Activate();
        }
    }

    protected virtual void HandleEscapeKeyEvent()
    {
    }

    public virtual void DefaultButtonHandler(UiCtrl sender)
    {
    }

    /// <summary>
    /// Loads the prefab of uiId, puts the new instance under parentSlot (this object when null) and
    /// registers it, so _uiCtrlDic[uiId] can be used on the next line.
    /// </summary>
    public void InstantiateUi(UiId uiId, GameObject parentSlot = null, bool applyTopmostAnchorScale = true)
    {
        string prefabPath = ResourcesPath.GetPrefabPath(uiId);
        GameObject prefab = RbResources.Instance.Load(prefabPath, typeof(GameObject), false) as GameObject;
        GameObject childGo = Instantiate(prefab) as GameObject;

        SetParent(parentSlot, childGo, applyTopmostAnchorScale);

        UiCtrl childUiCtrl = childGo.GetComponent<UiCtrl>();
        childUiCtrl._parentUiCtrl = this;
        _uiCtrlDic[uiId] = childUiCtrl;
    }

    public virtual GameObject SetParent(GameObject parentGo, GameObject childGo, bool applyTopmostAnchorScale)
    {
        if (parentGo == null)
        {
            parentGo = gameObject;
        }

        childGo.transform.parent = parentGo.transform;

        if (applyTopmostAnchorScale)
        {
            GetRootUiCtrl().ApplyTopmostAnchorScale(childGo.transform);
        }

        return childGo;
    }

    public Dictionary<UiId, UiCtrl> GetUiCtrlDic()
    {
        return _uiCtrlDic;
    }

    /// <summary>
    /// Null when no child of that id was instantiated.
    /// </summary>
    public UiCtrl GetChildUiCtrl(UiId uiId)
    {
        UiCtrl childUiCtrl = null;
        _uiCtrlDic.TryGetValue(uiId, out childUiCtrl);

        return childUiCtrl;
    }

    public UiId GetUiId()
    {
        return _uiId;
    }

    public RootUiCtrl GetRootUiCtrl()
    {
        return ClCvCommonInterface._rootUiCtrl;
    }

    public SceneEventUiNewCtrl GetSceneEventUiCtrl()
    {
        return ClCvCommonInterface._sceneEvtUiCtrl;
    }

    /// <summary>
    /// Hides the tutorial markers that a new screen brings with it.
    /// </summary>
    public void DisableIndicateTargetInChildren()
    {
        foreach (SceneEventIndicatedTarget indicatedTarget in GetComponentsInChildren<SceneEventIndicatedTarget>())
        {
            indicatedTarget.StopIndicate();
        }
    }
}
