/*
 * Spinning state for the tactics machine. On entry it starts clip 0 of the slot sound list and
 * forwards the spin click to the battle UI. Update then switches to looping clip 1 once clip 0 has
 * played its full length.
 */
using UnityEngine;

public class TmUiState_Spinning : SmUiState_Spinning
{
	// 슬롯 상황에 따른 효과 출력
	private bool _needPlaySpinnigSound;
	private float _accumSec;

	public TmUiState_Spinning() : base() {}

	private void Update()
	{
		if (this.enabled == false)
		{
			return;
		}

		if (_needPlaySpinnigSound == true)
		{
			_accumSec += Time.deltaTime;
			TacticsMachUiCtrl tmUiCtrl = _smUi as TacticsMachUiCtrl;
			// The list needs at least two clips. The swap happens on the first frame where the
			// accumulated time reaches the intro clip's length.
			if (_accumSec >= tmUiCtrl._slotSoundList[0].length)
			{
				_needPlaySpinnigSound = false;
				ClientViewConst._soundMgrCtrl.PlayLoopEffectSound(tmUiCtrl._slotSoundList[1]);
				ClientViewConst._soundMgrCtrl._effectloopSound.loop = true;
			}
		}
	}

	public override void OnEnable()
	{
		base.OnEnable();

		TacticsMachUiCtrl tmUiCtrl = _smUi as TacticsMachUiCtrl;
		ClientViewConst._soundMgrCtrl.PlayLoopEffectSound(tmUiCtrl._slotSoundList[0]);
		_needPlaySpinnigSound = true;
		_accumSec = 0f;

		tmUiCtrl._battleUictrl.HandleClickSpinBtEvent();
	}
}
