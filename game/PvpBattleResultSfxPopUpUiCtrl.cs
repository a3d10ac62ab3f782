/*
 * Plays the PvP result effect. A loss, or a win with fewer than 2 or 100 or more straight wins,
 * plays a single effect; 2 to 99 straight wins play the consecutive-win effect with the count
 * drawn as two digit materials. Each effect gets SfxDestroyCb, which unloads the container and
 * closes the pop-up.
 */
using UnityEngine;

public class PvpBattleResultSfxPopUpUiCtrl : PopUpUiCtrl
{
	public Material[] _NumberMatList;

    PvpBattleResultSfxPopUpUiData _uiData;

    void Awake () {
        AwakeUi(UiId.PopUpUi_PvpBattleResultSfxPopUpUi);
    }

    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as PvpBattleResultSfxPopUpUiData;
        
        if(_uiData._battleResultType == BattleResultType.Win) {
			// 2未満だと連勝SFXは表示しない
			if(_uiData._straightWinCount < 2 || _uiData._straightWinCount >= 100) {
				_sfxContainer = SfxManager.instance.LoadSfxBySfxId("BattleWin", SfxDestroyCb);
			}
			// 連勝数に応じて表示
			// 100以上は無し
			else if(_uiData._straightWinCount >= 2 && _uiData._straightWinCount < 100) {
				_sfxContainer = SfxManager.instance.LoadSfxBySfxId("WinConsecutive", SfxDestroyCb);
				int num = _uiData._straightWinCount;

				// Tens digit: 37 gives 3, so _NumberMatList[3] goes in number01; below 10 a new
				// material from the unlit shader fills that slot. _NumberMatList needs one
				// material per digit, indexes 0 to 9.
				int i = (int)Mathf.Floor(num/10);
				if(i > 0) {
					int number1 = i;
					Material mat = _NumberMatList[number1];
					_sfxContainer.SetResourceSlot("number01", mat);
				} else {
					Shader s = Shader.Find("Unlit/Transparent Colored (AlphaClip)");
					_sfxContainer.SetResourceSlot("number01", new Material(s));
				}

				// Ones digit: 37 gives 7, so _NumberMatList[7] goes in number02.
				int j = num % 10;
				int number2 = j;
      			Material mat2 = _NumberMatList[number2];
				_sfxContainer.SetResourceSlot("number02", mat2);
			}
        } else {
			SfxManager.instance.LoadSfxBySfxId("BattleLose", SfxDestroyCb);
        }
    }

    public override void Deactivate ()
    {
        base.Deactivate();
    }

    protected void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        // A destroyed component compares equal to null in Unity, so a callback that arrives late
        // is ignored.
        if(this == null)
            return;

        if(_sfxContainer != null) {
            SfxManager.instance.UnloadSfx(_sfxContainer);
            _sfxContainer = null;
        }

        Deactivate();
    }
}
