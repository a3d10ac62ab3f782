/*
 * Previews a card as it will be after a level extension: the card thumbnail with its buff action
 * label, icon and percent, or hidden buff widgets when there is no card or no buff. The second
 * UpdateUi builds a new KaizinCardDataCv from a card record id and the selected base card. It
 * carries over the skill level and _accCal and adds one to the extend level, then shows it through
 * the first overload.
 */
using System;

public class ExtendLvTargetCardUiCtrl : UiCtrl
{
	public EvolveSelectedBaseCardUiCtrl _selectedBaseCardUiCtrl;
	public UnityEngine.GameObject _BuffActionUi;				//!< バフのアクションタイプのオブジェクト
	public UILabel _BuffActionTypeLb;							//!< バフのアクションタイプ表示ラベル
	public UISprite _SlotIconSp;
	public UnityEngine.GameObject _cardSlotSp;
	public NumberUiCtrl _NumberUiCtrl;

	private KaizinCardDataCv _kaizinCardDataCv;
	
	public override void Init(IUiInitData initData=null)
	{
		base.Init(initData);

		_selectedBaseCardUiCtrl.Init();
	}

	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardDataCv = kaizinCardDataCv;

		// Only the card is reset up front, so each branch below must set the buff widgets itself.
		_selectedBaseCardUiCtrl.Deactivate();
		if(_kaizinCardDataCv != null)
		{
			_selectedBaseCardUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);
			
			_cardSlotSp.SetActive(false);
		}
		else
		{
			NGUITools.SetActive(_SlotIconSp.gameObject, false);
			NGUITools.SetActive(_BuffActionUi, false);
			NGUITools.SetActive(_NumberUiCtrl.gameObject, false);
			// The early return keeps the card record lookup below from running without a card.
			return;
		}

		{//バフのアクションタイプを更新する
			
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);

			// Unlike ExtendLvBaseCardUiCtrl, nothing hides the buff widgets beforehand, so the
			// else branch below hides them for a card without a buff.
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
				vec = vec * 0.75f;
				_SlotIconSp.cachedTransform.localScale = new UnityEngine.Vector3(vec.x, vec.y, vec.z);
				
				NGUITools.SetActive(_NumberUiCtrl.gameObject, true);
				// The same decimal floor as in ExtendLvBaseCardUiCtrl: a buffRatio of 0.5 shows
				// 50.
				int BuffVal = (int)Math.Floor((decimal)kaizinCardDbData.buffRatio * 100.0m);
				_NumberUiCtrl.UpdateUi(BuffVal, NumType.Num);
			}
			else
			{
				NGUITools.SetActive(_SlotIconSp.gameObject, false);
				NGUITools.SetActive(_BuffActionUi, false);
				NGUITools.SetActive(_NumberUiCtrl.gameObject, false);
			}
		}
	}

	/// <summary>
	/// selectedBaseCardDataCv is dereferenced and must not be null. Its _extLv plus one is what is
	/// previewed, so extend level 2 shows as 3.
	/// </summary>
	public void UpdateUi(int kaizinCardDbId, KaizinCardDataCv selectedBaseCardDataCv)
	{
		UpdateUi(new KaizinCardDataCv(-1L,
										kaizinCardDbId,
										false,
										null,
										selectedBaseCardDataCv._skillLv,
										selectedBaseCardDataCv._accCal,
										selectedBaseCardDataCv._extLv + 1,	//強化後の拡張Lv
										0L,
										false,
										SupporterType.None,
										null,
										KaizinCardLockType.None
										));
	}

	public override void Reset()
	{
		base.Reset();

		_kaizinCardDataCv = null;
	}
}
