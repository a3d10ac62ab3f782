/*
 * Shows the chosen extend-level base card, or an empty placeholder label and slot sprite, together
 * with its buff action type, icon and percent; a click sends an event with no arguments.
 */
using UnityEngine;
using System;

public class ExtendLvBaseCardUiCtrl : UiCtrl
{
	public GameObject	_emptyBaseCardLb;		//基盤カードの空ラベルオブジェクト
	
	public EvolveSelectedBaseCardUiCtrl _selectedBaseCardUiCtrl;
	public UnityEngine.GameObject _BuffActionUi;				//!< バフのアクションタイプのオブジェクト
	public UILabel _BuffActionTypeLb;							//!< バフのアクションタイプ表示ラベル
	public UISprite _SlotIconSp;
	public UnityEngine.GameObject _cardSlotSp;
	public NumberUiCtrl _NumberUiCtrl;

	private KaizinCardDataCv _kaizinCardDataCv;				//連係しているカード

	public override void Init(IUiInitData initData=null)
	{
		base.Init(initData);

		_selectedBaseCardUiCtrl.Init();
	}

	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardDataCv = kaizinCardDataCv;

		// Every buff widget and the selected card are hidden first, so the branches below only
		// switch on what the current card supports.
		NGUITools.SetActive(_SlotIconSp.gameObject, false);
		NGUITools.SetActive(_BuffActionUi, false);
		NGUITools.SetActive(_NumberUiCtrl.gameObject, false);
		
		if(_emptyBaseCardLb != null) { _emptyBaseCardLb.SetActive(false); }
		_selectedBaseCardUiCtrl.Deactivate();
		if(_kaizinCardDataCv != null)
		{
			_selectedBaseCardUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);
			
			{//バフのアクションタイプを更新する
				
				KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);

				// InvalidType means no buff, and the buff widgets stay hidden from the step above.
				if(kaizinCardDbData.buffActionType != ActionType.InvalidType)
				{
					NGUITools.SetActive(_BuffActionUi, true);
					
					string actCap = null;
					string actIconSpName = null;
					ClientViewFunc.GetBuffActionInfo(kaizinCardDbData.buffActionType, ref actCap, ref actIconSpName);
					_BuffActionTypeLb.text = CapDbMgr.GetCap(actCap);

					NGUITools.SetActive(_SlotIconSp.gameObject, true);
					_SlotIconSp.spriteName = actIconSpName;
					_SlotIconSp.MakePixelPerfect();			//スプライトを原寸大に
					UnityEngine.Vector3 vec = _SlotIconSp.cachedTransform.localScale;
					// MakePixelPerfect sets the native size, and the icon is then shrunk to 75% of
					// it.
					vec = vec * 0.75f;
					_SlotIconSp.cachedTransform.localScale = new UnityEngine.Vector3(vec.x, vec.y, vec.z);
					
					NGUITools.SetActive(_NumberUiCtrl.gameObject, true);
					// Converting to decimal before scaling avoids float error: 0.29 becomes 29,
					// where float math could give 28.999 and floor to 28. Example: 0.125 gives 12.
					int BuffVal = (int)Math.Floor((decimal)kaizinCardDbData.buffRatio * 100.0m);
					_NumberUiCtrl.UpdateUi(BuffVal, NumType.Num);
				}
			}
			
			_cardSlotSp.SetActive(false);
		}else{

			if(_emptyBaseCardLb != null) { _emptyBaseCardLb.SetActive(true); }
			// The empty card slot sprite shows only when there is no card.
			_cardSlotSp.SetActive(true);
		}
	}

	public override void Reset()
	{
		base.Reset();

		_kaizinCardDataCv = null;
	}


	/*====== Logic ======*/
	private void OnClick()
	{
		CvEventMgr.SendClickExtendLvBaseCardUiEvent(null);
	}
}
