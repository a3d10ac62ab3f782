/*
 * Runs queued animations one after another. StartAni records a final callback and starts the first
 * animation, and each animation's end callback starts the next. When the queue is empty, the skip
 * button is hidden and the final callback fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AniMgr
{
	public Ani _curActionAni { get; private set; }
	
	CallbackType _endAniCb;
	
	Queue<Ani> _aniQueue = new Queue<Ani>();
	
	public void Add(Ani actionAni)
	{
		_aniQueue.Enqueue(actionAni);
	}
	
	// アニメーションの開始
	public void StartAni(CallbackType endAniCb)
	{
		// Stored before starting because an empty queue invokes it synchronously inside this call.
		_endAniCb = endAniCb; 
		StartNextActionAni();
	}
	
	// アニメーションの終了
	void EndActionAni()
	{
		_endAniCb();
	}
	
	// アニメーションの停止
	public void StopAni ()
	{
		if (_curActionAni != null)
		{
			_curActionAni.Stop();
		}	
	}
	
	// 毎フレームごとの処理
	public void Update()
	{
		if(_curActionAni != null)
		{
			_curActionAni.Update(); 
		}
	}

	// アニメキューを空にする
	public void Clear()
	{
		_aniQueue.Clear();
	}
	
	// アニメーションがないかどうかの判定
	public bool IsEmpty()
	{
		// Counts only queued animations; the one currently playing is not included.
		return _aniQueue.Count == 0; 
	}
	
	// アクションアニメーションの開始
	void StartNextActionAni()
	{
		if (_aniQueue.Count > 0)
		{
			_curActionAni = _aniQueue.Dequeue();
			_curActionAni.Start(Ani_EndCb);
			
			CvEventMgr.SendSetActiveAniSkipBtEvent(new CvEventMgr.SetActiveAniSkipBtEventArgs(true));
		}
		else
		{
			CvEventMgr.SendSetActiveAniSkipBtEvent(new CvEventMgr.SetActiveAniSkipBtEventArgs(false));
			
			_curActionAni = null;
			
			EndActionAni();
		}
	}
	
	// 個別のアニメーションの終了コールバック
	void Ani_EndCb()
	{
		StartNextActionAni();
	}
}
