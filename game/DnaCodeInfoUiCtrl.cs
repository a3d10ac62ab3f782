/// <summary>
/// Detail panel for one DNA code, showing its icon, name, text, and code and trap counts, with
/// buttons to strike or set a trap. The stored code data and the player's owned trap count drive
/// both actions. Setting a trap first checks them and opens a popup, and that popup's confirm
/// callback sends the set-trap request and refreshes this panel from the response. Striking sends a
/// request built from the code's set and code ids, then moves to the PvP page with the returned
/// targets.
/// </summary>
public class DnaCodeInfoUiCtrl : UiCtrl
{
	public UITexture _DnaCodeIconTx;
	public UILabel _DnaCodeNameLb;
	public UILabel _DnaCodeDescLb;
	public UILabel _DnaCodeCountLb;
	public UILabel _TrapCountLb;
	public UnityEngine.GameObject _SetTrapBt;
	private DnaCodeCvData _dnaCodeCvData;
	/// <summary>
	/// Trap items the player holds; zero or less turns the set-trap button into a not-enough-items
	/// popup instead of a confirm popup.
	/// </summary>
	private int _ownedTrapCount;

	public void ActivateAndUpdateUi(DnaCodeCvData dnaCodeCvData, int ownedTrapCount)
	{
		_uiId = UiId.Pvp_DnaInfoPage_SubDnaCodeInfoUi;
		_dnaCodeCvData = dnaCodeCvData;
		_ownedTrapCount = ownedTrapCount;
		
		Activate ();
		UpdateUi (_dnaCodeCvData, _ownedTrapCount);
	}
	
	public void UpdateUi(DnaCodeCvData dnaCodeCvData, int ownedTrapCount)
	{
		DnaCodeDbData dnaCodeDbData
			 = DnaCodeDbMgr.Instance.GetDnaCodeDbData (dnaCodeCvData._dnaCodeDbId);

		SpriteLoader.LoadSprite(_DnaCodeIconTx, dnaCodeDbData.iconPath);
		_DnaCodeNameLb.text = CapDbMgr.GetCap(dnaCodeDbData.nameCapId);
		_DnaCodeDescLb.text = CapDbMgr.GetCap (dnaCodeDbData.nameCapId);
		_DnaCodeCountLb.text = dnaCodeCvData._dnaCodeCount.ToString ();
		_TrapCountLb.text = dnaCodeCvData._trapCount.ToString ();
	}

	/// <summary>
	/// Confirm callback handed to the popup by HandleClickSetTrapBt. The response's current trap
	/// count is written back into the shared code data, and the owned count is replaced. The panel
	/// then redraws, and an update event with null arguments lets other views refresh.
	/// </summary>
	private void AideSimplePopUpUi_ClickConrfirmBtCb()
	{
		ClCvEventMgr.SendReqSetTrapEvent (
			eventArgs: new ClCvEventMgr.ReqSetTrapEventArgs(_dnaCodeCvData),
			eventHandler: delegate (System.EventArgs eventArgs) {
				var resEventArgs = eventArgs as ClCvEventMgr.ResSetTrapEventArgs;					
				
				_dnaCodeCvData._trapCount = resEventArgs._curTrapCount;
				_ownedTrapCount = resEventArgs._ownedTrapCount;
				
				UpdateUi (_dnaCodeCvData, _ownedTrapCount);
				CvEventMgr.SendUpdateDnaCodeEvent (null);
			}
			);
	}
	
	protected override void HandleEscapeKeyEvent ()
	{
		base.HandleEscapeKeyEvent ();
		
		HandleClickCloseBt ();
	}

	/// <summary>
	///  ダメージ計算の準備をプレイヤーに提案するボタンのイベントリスナー<br></br>
	///  <br></br>
	///  ・プレイヤー用のダメージ計算門をアクティベートするデータへデータを送る<br></br>
	/// </summary>
	public void HandleClickStrikeBt()
	{
		// Only the set and code ids are copied into a fresh data object, so the request carries no
		// counts.
		var baseDnaCodeCvData 
		= new DnaCodeCvData
		{
			_dnaSetDbId	= _dnaCodeCvData._dnaSetDbId,
			_dnaCodeDbId = _dnaCodeCvData._dnaCodeDbId
		};
		
		ClCvEventMgr.SendReqStrikeTargetEvent (
			eventArgs: new ClCvEventMgr.ReqStrikeTargetEventArgs(baseDnaCodeCvData),
			eventHandler: delegate (System.EventArgs eventArgs) {
				
				var resEventArgs = eventArgs as ClCvEventMgr.ResStrikeTargetEventArgs;
				
				// Targets and set data come from the response, while the code id is read from the
				// stored data when the response arrives.
				var strikeUiData
				= new StrikeUiData (
					resEventArgs._dnaSetCvData,
					_dnaCodeCvData._dnaCodeDbId,
					resEventArgs._strikeTargetDataCvList,
					BattleResultType.InvalidResultType);
				
				CvEventMgr.SendMoveUiEvent (this, new CvEventMgr.MoveUiEventArgs(UiId.Pvp_DnaPvpPageUi, strikeUiData));
			}
			);
	}
	
	public void HandleClickSetTrapBt()
	{
		// ポップアップuiのセット.
		PopUpUiData popUpUiData = null;

        var dnaCodeDb = DnaCodeDbMgr.Instance.GetDnaCodeDbData(_dnaCodeCvData._dnaCodeDbId);
        string dnaCodeName = CapDbMgr.GetCap(dnaCodeDb.nameCapId);

        string desc = string.Empty;
        // A code count of zero or less stops here with a queued message popup and leaves this
        // panel active.
        if(_dnaCodeCvData._dnaCodeCount <=0)
        {
            string desc2 = CapDbMgr.GetCap("impossible_set_trap");
            popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, desc2);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
            return;
        }
		if(_ownedTrapCount <= 0)
		{
            desc = CapDbMgr.GetCap("not_enough_trap");
			popUpUiData = new NotEnoughAndBuyItemPopUpUiData (desc, ItemUseType.Trap);

			Deactivate ();
		}
		else
		{
            desc = CapDbMgr.GetCap(
                "set_trap", dnaCodeName, _dnaCodeCvData._trapCount);

			popUpUiData = new NotEnoughNormalItemPopUpUiData (desc,
			                                                 CommonDefine.NormalItem.TRAP_ID,_ownedTrapCount,
			                                                 Entity.ContentType.DNABattle,
			                                                 AideSimplePopUpUi_ClickConrfirmBtCb);

			Deactivate ();
		}

		// Reached from either trap branch after the panel has been deactivated; only the confirm
		// branch attaches a callback.
		CvEventMgr.SendActivatePopUpEvent (new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
	}
	
	public void HandleClickCloseBt()
	{
		Deactivate ();
	}
}
