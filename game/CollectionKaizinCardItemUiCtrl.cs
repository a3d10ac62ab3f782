/*
 * Shows one slot of the kaizin card list: a card thumbnail when the card is collected, an unknown
 * portrait otherwise. Init fetches and initializes the thumbnail controller from the prefab slot,
 * which UpdateUi and Reset then use. ActivateAndUpdateUi stores the card and its collected flag. A
 * click raises the thumbnail click event with that card, but only for collected cards.
 */
using UnityEngine;

/// <summary>
/// 改心カード一覧の個々のカードのUi.
/// </summary>
public class CollectionKaizinCardItemUiCtrl : UiCtrl
{
	public PrefabSlot _KaizinCardThumbUiPs = null; // 改心カードサムネUi.
	public UISprite _unknownPortraitSp = null; // 未収集の画像.

	private KaizinCardThumbUiCtrl _KaizinCardThumbUiCtrl = null; // 改心カードサムネのコントローラ.
	private KaizinCardDataCv _kaizinCardDataCv = null; // カードデータ.
	private bool _isCollected = false; // 収集済みかどうか.

	#region member function

	/// <summary>
	/// 開始.
	/// </summary>
	protected override void StartUi()
	{
		base.StartUi();
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="initData">初期化に必要な情報.</param>
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		// UpdateUi calls this controller without a null check, so Init must run before
		// ActivateAndUpdateUi.
		_KaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();

		// 初期化不要データで初期化.
		_KaizinCardThumbUiCtrl.Init();
	}

	/// <summary>
	/// 情報をセットした上で、表示する.
	/// </summary>
	/// <param name="kaizinCardDataCv">改心カードデータ.</param>
	/// <param name="isCollected">収集済みフラグ.</param>
	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv, bool isCollected)
	{
		// Kept for OnClick, which reads the flag and sends this card.
		_kaizinCardDataCv = kaizinCardDataCv;
		_isCollected = isCollected;
		Activate();
		UpdateUi (_kaizinCardDataCv, _isCollected);
	}

	/// <summary>
	/// 表示内容を更新する.
	/// </summary>
	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv, bool isCollected)
	{
		// Exactly one of the thumbnail and the unknown portrait is shown.
		if (isCollected)
		{
			_KaizinCardThumbUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);
			NGUITools.SetActive(_unknownPortraitSp.gameObject, false);
		}
		else
		{
			_KaizinCardThumbUiCtrl.Deactivate();
			NGUITools.SetActive(_unknownPortraitSp.gameObject, true);
		}
	}

	/// <summary>
	/// Kaizins the card info.
	/// </summary>
	public void ActivateKaizinCardInfo()
	{
	}

	/// <summary>
	/// リセット.
	/// </summary>
	public override void Reset()
	{
		base.Reset();

		// Lets Reset run before Init has fetched the controller.
		if (_KaizinCardThumbUiCtrl != null)
		{
			_KaizinCardThumbUiCtrl.Deactivate();
		}
	}


	/// <summary>
	/// UI操作を受けて、入力されたデータをPopUpUiに通知する.
	/// </summary>
	private void OnClick()
	{
		// Uncollected cards ignore clicks.
		if (_isCollected)
		{
			// 収集済みなら、改心カード画面に移行.
			CvEventMgr.SendClickKaizinCardThumbUiEvent(
				new CvEventMgr.ClickKaizinCardThumbUiEventArgs(_kaizinCardDataCv));
		}
	}

	#endregion
}
