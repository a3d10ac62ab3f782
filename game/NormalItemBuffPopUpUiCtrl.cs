/*
 * Shows a pop-up listing normal-item buffs in two groups, mission and battle. ActivateAndUpdateUi
 * plays the pop-up sound and reads the data. It then asks each prefab loader for one object per
 * drink entry and fills each object's NormalItemBuffUiCtrl with that entry's item id and count.
 * The two object lists are fields, and they are passed back into GetGoList on every opening. The
 * confirm button only closes the pop-up.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalItemBuffPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _titleLb;
    public PrefabLoader _missionNormalItemBuffUiPl;
    public PrefabLoader _battleNormalItemBuffUiPl;

    private NormalItemBuffPopUpUiData _uiData = null;

    private List<GameObject> _missionNormalItemBuffUiList = new List<GameObject>();
    private List<GameObject> _battleNormalItemBuffUiList = new List<GameObject>();

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_NormalItemBuffPopUpUi);
    }

    public override void Init()
    {
        base.Init();
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // soundMgr 사운드 플레이
        ClientViewConst._soundMgrCtrl.OneShotPlay("system_new_popup");

        // 데이터 초기화
        _uiData = uiData as NormalItemBuffPopUpUiData;

        // 미션 일반 아이템 버프 초기화
        _missionNormalItemBuffUiPl.GetGoList(_uiData._missionDrinks.Length, _missionNormalItemBuffUiList);
        // Each object is paired with _missionDrinks by the same index. This relies on GetGoList
        // having filled the list with exactly the number of objects requested.
        for (int i = 0; i < _missionNormalItemBuffUiList.Count; i++)
        {
            NormalItemBuffUiCtrl ctrl = _missionNormalItemBuffUiList[i].GetComponent<NormalItemBuffUiCtrl>();

            Entity.ItemActivityStack itemActivityStack = _uiData._missionDrinks[i];
            ctrl.ActivateAndUpdateUi(itemActivityStack.itemId, itemActivityStack.cnt);
        }

        // 배틀 일반 아이템 버프 초기화
        _battleNormalItemBuffUiPl.GetGoList(_uiData._battleDrinks.Length, _battleNormalItemBuffUiList);
        // This works the same way as the mission loop, using the battle loader and the
        // _battleDrinks array.
        for (int i = 0; i < _battleNormalItemBuffUiList.Count; i++)
        {
            NormalItemBuffUiCtrl ctrl = _battleNormalItemBuffUiList[i].GetComponent<NormalItemBuffUiCtrl>();

            Entity.ItemActivityStack itemActivityStack = _uiData._battleDrinks[i];
            ctrl.ActivateAndUpdateUi(itemActivityStack.itemId, itemActivityStack.cnt);
        }
    }

    public void HandleClickConfirmBtEvent()
    {
        Deactivate();
    }
}
