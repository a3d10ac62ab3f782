/// <summary>
/// One slot button of the DNA code list. Init reads the slot index from
/// HomeUiKaizinDnaCodeBtInitData, so the init data must be that type. ActivateAndUpdateUi keeps the
/// code and shows its icon and count only when a code is present with a count above zero; otherwise
/// both are hidden. GetKaizinDnaCodeId returns -1 when there is no code. A click with a code
/// requests strike targets and, in the response, moves to the DNA PvP page with them; the selection
/// sound plays as soon as the request is sent.
/// </summary>
public class HomeUiKaizinDnaCodeBtCtrl : UiCtrl
{
	public UITexture		_kaizinDnaCodeIconTx;
	public SfxDigitBoard	_CountSdb;
	
	private DnaCodeCvData	_dnaCodeCvData;
	private int				_index = -1;
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		HomeUiKaizinDnaCodeBtInitData btInitData = initData as HomeUiKaizinDnaCodeBtInitData;
		_index = btInitData._index;
	}
	
	public void ActivateAndUpdateUi(DnaCodeCvData dnaCodeCvData)
	{
		_dnaCodeCvData = dnaCodeCvData;
		Activate();
		UpdateUi();
	}
	
	public void UpdateUi()
	{
		if(_dnaCodeCvData != null)
		{
			if(_dnaCodeCvData._dnaCodeCount > 0)
			{
				DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(_dnaCodeCvData._dnaCodeDbId);
				SetActiveIconAndCount(true);
				SpriteLoader.LoadSprite(_kaizinDnaCodeIconTx, dnaCodeDbData.iconPath);
				_CountSdb.SetNumber(_dnaCodeCvData._dnaCodeCount);
			}
			else
			{
				SetActiveIconAndCount(false);
			}
		}
		else
		{
			SetActiveIconAndCount(false);
		}
	}
	
	public void SetActiveIconAndCount(bool isActive)
	{
		NGUITools.SetActive(_kaizinDnaCodeIconTx.gameObject, isActive);
		NGUITools.SetActive(_CountSdb.gameObject, isActive);
	}
	
	public long GetKaizinDnaCodeId()
	{
		int dnaCodeId = -1;
		if(_dnaCodeCvData != null)
		{
			dnaCodeId = _dnaCodeCvData._dnaCodeDbId;
		}
		return dnaCodeId;
	}
	
	public int GetIndex()
	{
		return _index;
	}
	
	// UI クリック反応ハンドラ
	private void OnClick()
	{
		if(_dnaCodeCvData == null)
		{
			return;
		}
		
		ClCvEventMgr.SendReqStrikeTargetEvent(new ClCvEventMgr.ReqStrikeTargetEventArgs(_dnaCodeCvData), (eventArgs) =>
		{
			ClCvEventMgr.ResStrikeTargetEventArgs resArgs = eventArgs as ClCvEventMgr.ResStrikeTargetEventArgs;
			StrikeUiData strikeUiData = new StrikeUiData(resArgs._dnaSetCvData, _dnaCodeCvData._dnaCodeDbId, resArgs._strikeTargetDataCvList, BattleResultType.InvalidResultType, null);
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.Pvp_DnaPvpPageUi, strikeUiData, null));
		});
		ClientViewConst._soundMgrCtrl.PlayEffectSound("dna_select");
	}
}

public class HomeUiKaizinDnaCodeBtInitData : IUiInitData
{
	public int _index;
	
	public HomeUiKaizinDnaCodeBtInitData(int index) 
	{
		_index = index;
	}
}
