/*
 * Drives the aide's portrait and speech line on the home screen. UpdateUi picks one situational
 * message with its voice. A once-a-second timer and portrait clicks step through the client's
 * notice messages and then a random illustration line. Both paths share _noticeMsgIndex, and Init
 * reads the notice count and starts the timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class AideNoticeUiCtrl : UiCtrl
{
	public UITexture			  _PortraitTx;
	public UILabel				  _AideNameLb;
	public UILabel				  _MsgLb;
	
	private LeaderDataCv 		  _leaderDataCv;
	private AideDbData 			  _dbData;
	
	private float				  _totalTime = 0;
	private float 				  _renewalTime = 10f;
	private int					  _noticeMsgIndex = 0;
	private int					  _noticeMsgsListCount;
	
	public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        
		// The notice count is read once here, and DrawIllustAndNoticeMsg compares the index
		// against this snapshot.
		_noticeMsgsListCount = ClCvCommonInterface.Instance._clCtrl._clientLogic._noticeMsgs.Count;
		
		InvokeRepeating("HandleTimeInterval", 0, 1);
    }

	public void UpdateUi(AideNoticeUiData uiData)
	{
		_leaderDataCv = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(_leaderDataCv._leaderId);
		_dbData = AideDbMgr.Instance.GetAideDataDb( leaderDbData.kaizinType );
		
		SpriteLoader.LoadSprite(_PortraitTx, _dbData.illustPath);
		_AideNameLb.text = CapDbMgr.GetCap(_dbData.nameCapId);
		
		// Only the first true flag applies, in this order. Each list used must be non-empty, since
		// Random.Range(0, 0) returns 0 and indexing an empty list then throws.
		if(uiData._isStolenDnaCode)
		{
			int num = Random.Range(0, _dbData.stealDna.Count);
			ClientViewConst._soundMgrCtrl.PlaySystemVoice(_dbData.stealDna[num].soundDbId);
			_MsgLb.text = CapDbMgr.GetCap(_dbData.stealDna[num].capDbId);
			ClientViewConst._soundMgrCtrl.PlayEffectSound(SystemSeType.battle_badbuff);
		}
		else if(uiData._isFirstConnect)
		{
			int num = Random.Range(0, _dbData.oneDayLogin.Count);
			ClientViewConst._soundMgrCtrl.PlaySystemVoice(_dbData.oneDayLogin[num].soundDbId);
			_MsgLb.text = CapDbMgr.GetCap(_dbData.oneDayLogin[num].capDbId);
		}
		else if(uiData._isExistEventReward)
		{
			int num = Random.Range(0, _dbData.existEventGift.Count);
			if(_dbData.existEventGift[num].soundDbId != string.Empty)
			{
				ClientViewConst._soundMgrCtrl.PlaySystemVoice(_dbData.existEventGift[num].soundDbId);
			}
			_MsgLb.text = CapDbMgr.GetCap(_dbData.existEventGift[num].capDbId);
		}
		else if(uiData._isNotice)
		{
			DrawIllustAndNoticeMsg();	
		}
		else
		{
			int num = Random.Range(0, _dbData.reLogin.Count);
			ClientViewConst._soundMgrCtrl.PlaySystemVoice(_dbData.reLogin[num].soundDbId);
			_MsgLb.text = CapDbMgr.GetCap(_dbData.reLogin[num].capDbId);
		}
	}
	
	public void HandleIllustClick()
	{
		_totalTime = 0;
		DrawIllustAndNoticeMsg();
	}

	private void DrawIllustAndNoticeMsg()
	{
		// With three notices, successive calls show notices 0, 1 and 2, then an illustration line
		// that resets the index, giving a cycle of four.
		if(_noticeMsgIndex < _noticeMsgsListCount)
		{
			DrawNoticeMsg();
		}
		else
		{
			DrawIllustMsg();
			_noticeMsgIndex = 0;
		}
	}
  	private void DrawIllustMsg()
  	{
  		int num = Random.Range(0, _dbData.illustClick.Count);
  		ClientViewConst._soundMgrCtrl.PlaySystemVoice(_dbData.illustClick[num].soundDbId);
  		_MsgLb.text = CapDbMgr.GetCap(_dbData.illustClick[num].capDbId);
  	}
	
	private void DrawNoticeMsg()
	{
		bool isNoticeMsgOn = ClCvCommonInterface.Instance._clCtrl._clientLogic.IsNoticeMsgOn();
		
		// When notice messages are off, nothing changes and the index does not advance.
		if(isNoticeMsgOn)
		{
			List<Entity.NoticeMsg> _noticeMsg = ClCvCommonInterface.Instance._clCtrl._clientLogic._noticeMsgs;
			string _msg 	= _noticeMsg[_noticeMsgIndex].msg; 
	  		_MsgLb.text 		= _msg;
			_noticeMsgIndex++;
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// Runs every second from Init. Ticks 1 to 10 reach 10 % 10 == 0, so the message changes every
	/// ten seconds, counted from the last portrait click, which zeroes the tick count.
	/// </summary>
	private void HandleTimeInterval()
	{
		_totalTime++;
		
		if( _totalTime % _renewalTime == 0 )
		{
			DrawIllustAndNoticeMsg();	
		}
	}
}
