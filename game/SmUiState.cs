/*
 * Base for slot machine UI states. Each state starts disabled and runs only while SmUiStateManager
 * enables it, and Initialize hands it the manager and the machine UI.
 */
using UnityEngine;

public class SmUiState : MonoBehaviour
{
    protected SmUiStateManager _stateMgr;
    protected SlotMachUiCtrl _smUi;

    void Awake()
    {
        enabled = false;
    }

    public void Initialize(SmUiStateManager stateMgr, SlotMachUiCtrl smUi)
    {
        _stateMgr = stateMgr;
        _smUi = smUi;
    }

    public virtual void OnEnable()
    {   
    }
}
