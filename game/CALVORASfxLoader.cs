/*
 * Spawns a child effect container from a prefab or a Resources path and hooks it to the effect
 * container that owns this object. Execute runs in a fixed order: it finds the owner container
 * and, unless the attach type is None, the attach target. Then it picks the prefab and
 * instantiates it under the manager's root. It registers the instance with the owner, positions
 * it, copies resource and game-object slots across through the coupler arrays, and sets its
 * timeout last. Overrides set through OverrideSfx or OverrideSfxPath take precedence over the
 * stored prefab and path on each later Execute.
 */
using UnityEngine;
using System;

public class CALVORASfxLoader : MonoBehaviour {
    /// <summary>
    /// Slot index in the owner container used as attach target; -1 means no target, which aborts
    /// Execute unless attach type is None.
    /// </summary>
    public int m_targetGameObjectSlotIndex = -1;

    /// <summary>
    /// One coupler per resource slot of the spawned instance, matched by array position; a set
    /// resource wins over callerSlotIndex.
    /// </summary>
    [System.Serializable]
    public class ResourceSlotCoupler
    {
		/// <summary>
		/// -1 means no caller slot, so with no resource the instance slot is left as the prefab had
		/// it.
		/// </summary>
		public int callerSlotIndex;
        public UnityEngine.Object resource;
    
        public ResourceSlotCoupler()
        {
			callerSlotIndex = -1;
            resource = null;
        }
    }

    [SerializeField]
    private SfxContainer        m_sfxPrefab;

    [SerializeField]
    public bool              m_usePrefabPath;

    [SerializeField]
    public int               m_sfxPrefabInstId;
    
    [SerializeField]
    private string              m_sfxPrefabPath;

    [SerializeField]
    public string               m_prefabGUID;

    /// <summary>
    /// Passed to the instance's SetTimeout only after all slots are filled.
    /// </summary>
    public float                m_timeout;
    /// <summary>
    /// Added to localPosition after the world position is set, so they act in the parent's space
    /// (the root, when one exists).
    /// </summary>
    public float                m_xOffset;
    public float                m_yOffset;
    public float                m_zOffset;

    /// <summary>
    /// Each override, when set, is chosen over the matching base field in Execute.
    /// </summary>
    private string              m_overridedSfxPrefabPath;
    private SfxContainer        m_overridedSfxPrefab;

    public ResourceSlotCoupler[]    m_resourceSlotCouplers;

    /// <summary>
    /// Index is the instance's game-object slot and value is the owner container's slot; -1 skips
    /// that slot.
    /// </summary>
    public int[]                    m_gameObjectSlotCouplers;

    public SfxAttachType    m_attachType;
    /// <summary>
    /// Cleared at the start of every Execute so a target from an earlier call is never reused.
    /// </summary>
    private GameObject      m_targetGameObject;

    public SfxContainer GetSfxPrefab() {
        return m_sfxPrefab;
    }

    public string GetSfxPrefabPath() {
        return m_sfxPrefabPath;
    }

    public void ClearSfxPrefab() {
        m_sfxPrefab = null;
    }

    public void ClearSfxPrefabPath() {
        m_sfxPrefabPath = null;
    }

    /// <summary>
    /// With resetCouplers true the resource couplers are dropped; pass false to keep them for the
    /// new prefab.
    /// </summary>
    public void SetSfxPrefab(SfxContainer newPrefab, bool resetCouplers = true) {
        m_sfxPrefab = newPrefab;
        if( resetCouplers ) {
            m_resourceSlotCouplers = null;
        }
    }

    public void SetSfxPrefabPath(string newPath, bool resetCouplers = true) {
        m_sfxPrefabPath = newPath;
        if( resetCouplers ) {
            m_resourceSlotCouplers = null;
        }
    }

    public void OverrideSfxPath(string path) {
        m_overridedSfxPrefabPath = path;
    }

    public void OverrideSfx(SfxContainer c) {
        m_overridedSfxPrefab = c;
    }

    public void Execute() {
        // Requires a base prefab or path; an override alone does not get past this check.
        if( m_sfxPrefab == null && m_sfxPrefabPath==null ) {
            return;
        }

        SfxContainer callerSfxContainer = SfxUtil.GetOwnerContainer(transform);
        if( !callerSfxContainer ) {
            return;
        }

        m_targetGameObject = null;
        // The target is resolved before loading, so nothing is instantiated when it is missing.
        if( m_attachType != SfxAttachType.None ) {
            m_targetGameObject = FindTargetGameObject();
            if( !m_targetGameObject ) {
                return;
            }
        }

        //load prefab
        SfxContainer useFromPrefab = m_sfxPrefab;
        // Resolution order: override prefab, base prefab, then Resources.Load of the override path
        // or else the base path.
        if( m_overridedSfxPrefab ) {
            useFromPrefab = m_overridedSfxPrefab;
        }

        if( !useFromPrefab ) {
            var prefabPath = m_overridedSfxPrefabPath == null ? m_sfxPrefabPath : m_overridedSfxPrefabPath;
            useFromPrefab = Resources.Load(prefabPath, typeof(SfxContainer)) as SfxContainer;
        }

        if( !useFromPrefab ) {
            SfxContainer containerOfThis = SfxUtil.GetOwnerContainer(gameObject);
            var prefabPath = m_overridedSfxPrefabPath == null ? m_sfxPrefabPath : m_overridedSfxPrefabPath;
            Debug.Log("SFX[" + containerOfThis.name + "] - CALVORASfxLoader[" + name + "] - failed to load: " + prefabPath);
            return;
        }

        // Unity gives clones a "(Clone)" suffix, so m_name keeps the prefab's plain name.
        var inst = Instantiate(useFromPrefab) as SfxContainer;
        inst.m_name = useFromPrefab.name;
        SfxUtil.Log("SFX Loaded: " + inst.m_name + " (as child)");

        if( m_targetGameObject ) {
            inst.SetTarget(m_targetGameObject, m_attachType);
        }

        inst.isChild = true;

        var root = SfxManager.instance.GetSfxRootObject();
        if( root ) {
            inst.transform.parent = root.transform;
        }

        //register couple
        callerSfxContainer.AddChildContainer(inst, this);

        // None spawns at this loader's centre; other types use the target's centre, falling back
        // to this object.
        if( m_attachType == SfxAttachType.None ) {
            inst.transform.position = SfxUtil.GetGameObjectCenter(gameObject);
        }
        else {
            inst.transform.position = SfxUtil.GetGameObjectCenter(m_targetGameObject ? m_targetGameObject : gameObject);
        }

        inst.transform.localPosition += new Vector3(m_xOffset, m_yOffset, m_zOffset);

        //couple resource slot
        if( m_resourceSlotCouplers != null ) {
            for( int i=0; i<m_resourceSlotCouplers.Length; ++i ) {
                var resSlot = m_resourceSlotCouplers[i];

                // Example: coupler 1 with no resource and callerSlotIndex 4 puts the owner's
                // resource slot 4 into instance slot 1.
                if( resSlot.resource ) {
                    inst.SetResourceSlot(i, resSlot.resource);
                }
                else if( resSlot.callerSlotIndex != -1 ) {
                    var callerResSlot = callerSfxContainer.GetResourceSlot(resSlot.callerSlotIndex);
                    inst.SetResourceSlot(i, callerResSlot.obj);
                }
            }
        }

        if( m_gameObjectSlotCouplers != null ) {
            for( int couplerIdx=0; couplerIdx<m_gameObjectSlotCouplers.Length; ++couplerIdx )
            {
                var callerSlotIdx = m_gameObjectSlotCouplers[couplerIdx];
                if( callerSlotIdx != -1 ) {
                    SfxGameObjectSlot callerSlot = callerSfxContainer.GetGameObjectSlot(callerSlotIdx);
                    GameObject callerGameObj = callerSlot.gameObj;

                    GameObject calleeGameObj = null;
                    // A CloneTarget slot gets its own widget copy instead of sharing the owner's
                    // object; only clones pass true to SetGameObjectSlot.
                    if( (callerSlot.flags & SfxGameObjectSlot.Flags.CloneTarget) == SfxGameObjectSlot.Flags.CloneTarget ) {
                        // CloneWidget adds one more, so caller slot 2 on a depth 10 widget gives
                        // depth 10 + 3 + 1 = 14.
                        int depthOffset = callerSlotIdx + 1;
                        calleeGameObj = CloneWidget(callerGameObj, depthOffset);
                    }

                    if( calleeGameObj ) {
                        inst.SetGameObjectSlot(couplerIdx, calleeGameObj, true);
                    }
                    else {
                        inst.SetGameObjectSlot(couplerIdx, callerGameObj);
                    }
                }
            }
        }

        inst.SetTimeout(m_timeout);
    }

    /// <summary>
    /// Reverse lookup from an instance slot to the owner slot feeding it; returns -1 when there are
    /// no couplers, the index is out of range, or the slot is uncoupled.
    /// </summary>
    public int FindCoupledCallerGameObjectSlot(int calleeSlotIdx) {
        if( m_gameObjectSlotCouplers == null ) {
            return -1;
        }

        if( calleeSlotIdx < 0 || calleeSlotIdx >= m_gameObjectSlotCouplers.Length ) {
            return -1;
        }

        return m_gameObjectSlotCouplers[calleeSlotIdx];
    }

    /// <summary>
    /// Reads the target from the owner container's game-object slot; -1 or no owner gives null.
    /// </summary>
    private GameObject FindTargetGameObject() {
        SfxContainer containerOfThis = SfxUtil.GetOwnerContainer(transform);
        if( m_targetGameObjectSlotIndex != -1 && containerOfThis ) {
            return containerOfThis.GetGameObjectSlot(m_targetGameObjectSlotIndex).gameObj;
        }

        return null;
    }

    /// <summary>
    /// Adds the copy under the original's parent with NGUITools.AddChild, then copies scale,
    /// position and rotation. It draws the copy above the original by raising its depth, and tags
    /// its name with the owner container's name.
    /// </summary>
    private GameObject CloneWidget(GameObject target, int depthOffset) {
        GameObject targetParent = target.transform.parent.gameObject, newWidget = NGUITools.AddChild(targetParent, target);
        newWidget.transform.localScale = target.transform.localScale;
        newWidget.transform.position = target.transform.position;
        newWidget.transform.rotation = target.transform.rotation;
        UIWidget newWidgetDepthSetter = newWidget.GetComponent<UIWidget>(), origWidgetDepthSetter = target.GetComponent<UIWidget>();
        newWidgetDepthSetter.depth = origWidgetDepthSetter.depth + depthOffset + 1;
        newWidget.name = newWidget.name + SfxUtil.GetOwnerContainer(transform).name + " SfxLoader";

        return newWidget;
    }
}
