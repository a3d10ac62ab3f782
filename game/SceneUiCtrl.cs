using UnityEngine;
using System.Collections;

// 각 UiCtrl들에는 SetParent가 불려짐
// 각 UiCtrl들은 FIND하는 코드 때문에 Test01 처럼 '초기화가 제대로 안되는 오류'가 발생되었었음.
// 이걸 바로 잡기 위해 Active 개념을 넣고, RootUiCtrl이 하위 parent에게 초기화를 Event기반으로 넣어주도록 했음.
// 강제로 Root Ui(이건 항상 활성화되는 개념임.)를 활성화 시키기 때문에 하위 객체가 초기화되지 않은 상태인 경우가
// 개선됨. ( Active/Update/Deactive 사용 )

// 각 Scene UiCtrl의 가장 하위에서는 따로 더 Scene UiCtrl을 생성하지 않는 방식으로 처리했음.
public class SceneUiCtrl : UiCtrl
{
    /// <summary>
    /// OnStartMoveUi runs synchronously before the coroutine, so loading flags are set at once.
    /// </summary>
    public virtual void MoveUi(UiId uiId, IUiData uiData = null)
    {
        OnStartMoveUi(uiId);

        StartCoroutine(ProcessMoveUi(uiId, uiData));
    }

    private IEnumerator ProcessMoveUi(UiId uiId, IUiData uiData = null)
    {
        // Remembered before deactivation so the old child can be removed from the dictionary.
        _oldChildUiId = _curChildUiId;

        DeactivateOldChildUi();

        // Two frames pass so the destroyed old UI is really gone before the new one is created.
        yield return null;
        yield return null;
       
        UiCtrl newChildUiCtrl = ActivateNewChildUi(uiId, uiData);

        DisableIndicateTargetInChildren();

        // Activation is deferred to the next UpdateUiPerTick so it runs after the new UI's own
        // setup.
        _activateCb = new CallbackType(() =>
        { 
            newChildUiCtrl.ActivateAndUpdateAfterMove(uiData);            
            // While a sub-scene move is in progress under the root, the root leaves the cover up
            // for the sub-scene to clear.
            if ((GetType() == typeof(RootUiCtrl)) && GetRootUiCtrl()._isLoadingSubUi)
            {
              
            }
            else
            {
                OnEndMoveUi();
            }
            
            EndMoveUi();
        });   
   }

    public virtual void DeactivateOldChildUi()
    {
        if ((_oldChildUiId != UiId.InvalidId) && _uiCtrlDic.ContainsKey(_oldChildUiId))
        {
            UiCtrl oldUiCtrl = _uiCtrlDic[_oldChildUiId];

            if (oldUiCtrl != null)
            {
                oldUiCtrl.Deactivate();
                oldUiCtrl.Uninit();

                // 제대로 지워지지 않고 일찍 Null Check되서 이후처리에 대한 null exception이 발생하므로
                // Destroy시 지연(없으면 다른 Scene에서 해당 Scene으로 돌아왔을 때 기존에 지워진 객체 때문에 Ex 발생)
                // ex) Home -> Title -> Home
                // Home -> Login -> Home
                // Home->Message->Home

                Destroy(oldUiCtrl.gameObject);
                // The entry is removed so the next move to this id instantiates a fresh UI.
                bool isRemoveSuccess = _uiCtrlDic.Remove(_oldChildUiId);
            }
        }
    }

    public virtual UiCtrl ActivateNewChildUi(UiId uiId, IUiData uiData = null)
    {
        _curChildUiId = uiId;
       
        InstantiateUi(_curChildUiId);

        var newUiCtrl = _uiCtrlDic[_curChildUiId];
        newUiCtrl.Init();
        newUiCtrl.Activate();

        return newUiCtrl;
    }

    private CallbackType _activateCb = null;
    protected override void UpdateUiPerTick()
    {
        base.UpdateUiPerTick();

        if (_activateCb != null)
        {
            _activateCb();
            _activateCb = null;
        }
    }
    
    protected virtual void OnStartMoveUi(UiId uiId)
    {
        // Reset first; only non-root moves mark a sub UI as loading, and only root moves record
        // the current scene.
        GetRootUiCtrl()._isLoadingSubUi = false;

        if (GetType() != typeof(RootUiCtrl))
        {
            GetRootUiCtrl()._isLoadingSubUi = true;
        }
        else
        {
            RootUiCtrl rootUiCtrl = this as RootUiCtrl;
            rootUiCtrl._curSceneUiId = uiId;
        }

        // Drops any pending activation from an earlier move.
        _activateCb = null;
        GetRootUiCtrl()._sceneChangeScreenSp.enabled = true;
        if (RbDebug._setting._isSceneLoadCameraOff)
        {
            UICamera.mainCamera.enabled = false;
        }
        else
        {
            CvEventMgr.HandleActivateSceneConnectingPopUpUiEvent(null);
        }
    
        GetRootUiCtrl()._topMenuUiCtrl.UpdateInformMsg(false);
    }
    
    private void OnEndMoveUi()
    {
        GetRootUiCtrl()._sceneChangeScreenSp.enabled = false;
        if (RbDebug._setting._isSceneLoadCameraOff)
        {
            UICamera.mainCamera.enabled = true;
        }
        else
        {
            CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent(null);
        }
        GetSceneEventUiCtrl().SetLastButtonIndicatorTriggered(false);
    }

    protected virtual void EndMoveUi()
    {
    }
}
