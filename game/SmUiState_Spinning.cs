/*
 * Base spinning state shared by the machine types. On entry it resets per-spin reel state,
 * highlights the stop buttons, plays the lever sound and starts the reels at normal speed. As each
 * reel finishes its corrected stop, it records that reel's three visible slot ids and runs the
 * match corrector on the first and second stops. When exactly two stopped reels already form a
 * pair on a line, it slows the remaining reel. It then has the controller check whether every reel
 * has stopped. GetSlotMatrix gives the visible grid used for the pair test.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SmUiState_Spinning : SmUiState
{
	[SerializeField]
	protected List<int> _stoppedReelIndexList = new List<int>();
	/// <summary>
	/// Maps a reel index to its [upper, center, lower] slot ids as captured when that reel stopped.
	/// </summary>
	protected Dictionary<int, List<int>> _stoppedReelSlotIdList = new Dictionary<int, List<int>>();

	public SmUiState_Spinning()
		: base()
	{
	}

	public override void OnEnable()
	{
		base.OnEnable();

		// Per-spin state must be cleared before any reel can report a stop, because the stop
		// handler appends to these lists.
		ReadyForSpin();
		_smUi.HandleDeactivateEvent();
		_smUi._stopReelBtListCtrl.HandleClickSpinBtEvent();
		ClientViewConst._soundMgrCtrl.OneShotPlay("slot_lever");

		GimmickManager.instance.DoAction(GimmickAction.ReelStart);

		// The frame-rate override applies only when dev mode and the frame-rate variation setup
		// flag are both on.
		if (RbDebug._setting._IsDevMode == true && ClientViewConst._setupData._isFrameRateVariation == true)
		{
			Application.targetFrameRate = 60;
		}

		float initSpeed = ClientViewConst._setting._reelSpeedByNewNormalMode;
		int blurAmount = ClientViewConst._setting._reelBlurAmountByNewNormalMode;
		_smUi.PlayAnimImmediately(initSpeed, blurAmount);

		if (this.gameObject.audio != null)
		{
			this.gameObject.audio.Play();
		}
	}

	private void ReadyForSpin()
	{
		foreach (GameObject reelUiObj in _smUi._reelUiList)
		{
			ReelUiCtrl reelUiCtrl = reelUiObj.GetComponent<ReelUiCtrl>();
			reelUiCtrl.InitForReelCorrection();
			reelUiCtrl._clicked = false;
		}

		if (_smUi._slotMatchCorrector != null)
		{
			_smUi._slotMatchCorrector.Reset();
		}

		if (_smUi._reelCorrector != null)
		{
			_smUi._reelCorrector.DoReset();
		}

		// 멤버변수 초기화
		_stoppedReelIndexList.Clear();
		_stoppedReelSlotIdList.Clear();
		_smUi._stopCount = 0;
	}

	/// <summary>
	/// The base state has no ceiling logic. Subclasses override this to report their own ceiling
	/// result.
	/// </summary>
	public virtual bool IsCeilingEventOccurred()
	{
		return false;
	}

	public virtual void HandleReelCorrectStopped(int reelIdx)
	{
		_stoppedReelIndexList.Add(reelIdx);

		List<int> stoppedSlotIdList = new List<int>();
		GameObject reelUiObj = _smUi._reelUiList[reelIdx];
		ReelUiCtrl reelUiCtrl = reelUiObj.GetComponent<ReelUiCtrl>();
		// 윗줄
		stoppedSlotIdList.Add(reelUiCtrl.GetUpperMappedSlotId());
		// 가운데줄
		stoppedSlotIdList.Add(reelUiCtrl.GetCenterMappedSlotId());
		// 아랫줄
		stoppedSlotIdList.Add(reelUiCtrl.GetLowerMappedSlotId());

		_stoppedReelSlotIdList[reelIdx] = new List<int>();
		_stoppedReelSlotIdList[reelIdx].AddRange(stoppedSlotIdList);

		// The match corrector runs only after the first and second stops, using the predicted
		// pattern. The last stop is not corrected here.
		if (_smUi._stopCount == 1 || _smUi._stopCount == 2)
		{
			_smUi._slotMatchCorrector.Check(_smUi._slotPatternGroupId, _stateMgr._currentSlotPatternPredicted, reelIdx);
		}

		// [타입 A 릴연출]
		// 아직 모든 릴 슬롯목록이 정지되지는 않았기 때문에, 2개만 일치했을 때를 판별해 정지릴의 속도를 늦춰준다.
		if (CheckIfTwoMatchState() == true)
		{
			// Scans reels 0 to 2 and keeps the last one not yet stopped. With two reels stopped,
			// that is the single remaining reel.
			int reelIdx2 = -1;

			if (_stoppedReelIndexList.Contains(0) == false)
			{
				reelIdx2 = 0;
			}
			if (_stoppedReelIndexList.Contains(1) == false)
			{
				reelIdx2 = 1;
			}
			if (_stoppedReelIndexList.Contains(2) == false)
			{
				reelIdx2 = 2;
			}

			float defaultSpeed = ClientViewConst._setting._reelSpeedByNewNormalMode;
			// The remaining reel runs at half the normal speed, scaled by the third-reel
			// multiplier when that multiplier is positive. Example: speed 10 and multiplier 1.5
			// give 5 × 1.5 = 7.5. A multiplier of 0 or less leaves it at 5.
			float speed = defaultSpeed / 2;
			var thirdReelSpeedMul = ClCvCommonInterface.Instance._clCtrl.GetThirdReelSpeedMultiple();
			if (thirdReelSpeedMul > 0)
			{
				speed *= thirdReelSpeedMul;
			}
			_smUi._reelUiList[reelIdx2].GetComponent<UIReel>().initialSpeed = speed;
		}

		// The reel is marked as stopped only after its ids are recorded, so the all-stopped check
		// that follows can count it.
		reelUiCtrl._isCorrectingReelStopped = true;

		_smUi.CheckAllSlotListCorrectionStopped();
	}

	/// <summary>
	/// A pair is checked only when exactly two reels have stopped. The five lines tried are the
	/// top, center and bottom rows and the two diagonals, given as row indexes for reels 0, 1 and
	/// 2.
	/// </summary>
	protected bool CheckIfTwoMatchState()
	{
		int[][] slotMatrix = GetSlotMatrix();

		if (_smUi._stopCount == 2)
		{
			// 중앙 줄 좌>우 우>좌 오른쪽 사선 왼쪽 사선
			if (CheckLineMatch_Two(slotMatrix, _stoppedReelIndexList, 0, 0, 0) == false &&
				CheckLineMatch_Two(slotMatrix, _stoppedReelIndexList, 1, 1, 1) == false &&
				CheckLineMatch_Two(slotMatrix, _stoppedReelIndexList, 2, 2, 2) == false &&
				CheckLineMatch_Two(slotMatrix, _stoppedReelIndexList, 0, 1, 2) == false &&
				CheckLineMatch_Two(slotMatrix, _stoppedReelIndexList, 2, 1, 0) == false)
			{
				return false;
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Reels not in the stopped list keep slot id 0, which counts as empty. Example: reels 0 and 2
	/// stopped with center ids 5 and 5 on line (1,1,1) returns true. If all three ids match, it
	/// returns false because that is a full line, not a pair.
	/// </summary>
	private bool CheckLineMatch_Two(int[][] slotMatrix, List<int> stoppedReelIdxList, int idx0, int idx1, int idx2)
	{
		int slotId_reel0 = 0;
		int slotId_reel1 = 0;
		int slotId_reel2 = 0;

		foreach (int reelIdx in stoppedReelIdxList)
		{
			if (reelIdx == 0) slotId_reel0 = slotMatrix[0][idx0];
			if (reelIdx == 1) slotId_reel1 = slotMatrix[1][idx1];
			if (reelIdx == 2) slotId_reel2 = slotMatrix[2][idx2];
		}

		if (slotId_reel0 != 0 && slotId_reel1 != 0 && slotId_reel2 != 0 && slotId_reel0 == slotId_reel1 && slotId_reel1 == slotId_reel2)
		{
			return false;
		}

		if (slotId_reel0 != 0 && slotId_reel1 != 0 && slotId_reel0 == slotId_reel1)
		{
			return true;
		}
		else if (slotId_reel0 != 0 && slotId_reel2 != 0 && slotId_reel0 == slotId_reel2)
		{
			return true;
		}
		else if (slotId_reel1 != 0 && slotId_reel2 != 0 && slotId_reel1 == slotId_reel2)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// slotMatrix[reel][row] 처럼 접근 가능
	/// </summary>
	/// <returns></returns>
	public int[][] GetSlotMatrix()
	{
		// The grid is indexed [reel][row], with row 0 upper, row 1 center and row 2 lower. Each
		// cell is read from the reel's current mapping.
		int[][] slotMatrix = new int[][] { new int[3], new int[3], new int[3] };

		// 가운데 슬롯줄
		for (int reelIdx = 0; reelIdx < 3; reelIdx++)
		{
			GameObject reelObj = _smUi._reelUiList[reelIdx];
			int slotId = reelObj.GetComponent<ReelUiCtrl>().GetCenterMappedSlotId();
			slotMatrix[reelIdx][1] = slotId;
		}
		// 윗 줄
		for (int reelIdx = 0; reelIdx < 3; reelIdx++)
		{
			GameObject reelObj = _smUi._reelUiList[reelIdx];
			int slotId = reelObj.GetComponent<ReelUiCtrl>().GetUpperMappedSlotId();
			slotMatrix[reelIdx][0] = slotId;
		}
		// 아랫 줄
		for (int reelIdx = 0; reelIdx < 3; reelIdx++)
		{
			GameObject reelObj = _smUi._reelUiList[reelIdx];
			int slotId = reelObj.GetComponent<ReelUiCtrl>().GetLowerMappedSlotId();
			slotMatrix[reelIdx][2] = slotId;
		}

		for (int reelIdx = 0; reelIdx < 3; reelIdx++)
		{
			GameObject reelObj = _smUi._reelUiList[reelIdx];
			if (reelIdx == 0)
			{
				int slotId = reelObj.GetComponent<ReelUiCtrl>().GetLowerMappedSlotId();
				slotMatrix[reelIdx][2] = slotId;
				continue;
			}
			if (reelIdx == 1)
			{
				int slotId = reelObj.GetComponent<ReelUiCtrl>().GetCenterMappedSlotId();
				slotMatrix[reelIdx][1] = slotId;
				continue;
			}
			if (reelIdx == 2)
			{
				int slotId = reelObj.GetComponent<ReelUiCtrl>().GetUpperMappedSlotId();
				slotMatrix[reelIdx][0] = slotId;
				continue;
			}
		}

		for (int reelIdx = 0; reelIdx < 3; reelIdx++)
		{
			GameObject reelObj = _smUi._reelUiList[reelIdx];
			if (reelIdx == 0)
			{
				int slotId = reelObj.GetComponent<ReelUiCtrl>().GetUpperMappedSlotId();
				slotMatrix[reelIdx][0] = slotId;
				continue;
			}
			if (reelIdx == 1)
			{
				int slotId = reelObj.GetComponent<ReelUiCtrl>().GetCenterMappedSlotId();
				slotMatrix[reelIdx][1] = slotId;
				continue;
			}
			if (reelIdx == 2)
			{
				int slotId = reelObj.GetComponent<ReelUiCtrl>().GetLowerMappedSlotId();
				slotMatrix[reelIdx][2] = slotId;
				continue;
			}
		}

		return slotMatrix;
	}
}
