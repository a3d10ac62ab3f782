/*
 * Wraps a kaizin card thumbnail for the collection, without dialogue. Init fetches the inner
 * thumbnail controller once. UpdateUi stores the card data and lets that controller draw it,
 * taking either a KaizinCardDataCv or a database id turned into one. A click queues a card detail
 * popup for the stored card in the current scene.
 */
using UnityEngine;

/// <summary>
/// 図鑑用セリフ無し改心カードサムネのコントローラ.
/// </summary>
public class CollectionKaizinCardThumbUiCtrl : UiCtrl
{
	public PrefabSlot _KaizinCardThumbUi = null; // 改心カードサムネUi.

	private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl = null; // 改心カードサムネUi用コントローラ.
	private KaizinCardDataCv _kaizinCardDataCv; // 改心カードデータ.

	#region member function

	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="initData">初期化に必要な情報.</param>
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		// Fetches and initializes the inner controller only on the first Init, so repeated Init
		// calls keep the same controller.
		if (_kaizinCardThumbUiCtrl == null)
		{
			_kaizinCardThumbUiCtrl = _KaizinCardThumbUi._go.GetComponent<KaizinCardThumbUiCtrl>();

			// 初期化不要データで初期化.
			_kaizinCardThumbUiCtrl.Init();
		}
	}

	/// <summary>
	/// データを登録して、表示する.
	/// </summary>
	/// <param name="kaizinCardDataCv">改心カードデータ.</param>
	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		Activate();
		UpdateUi(kaizinCardDataCv);
	}
	public void ActivateAndUpdateUi(int kaiznCardDbId)
	{
		Activate();
		UpdateUi(kaiznCardDbId);
	}



	/// <summary>
	/// 開始.
	/// </summary>
	public override void Activate()
	{
		base.Activate();
	}

	/// <summary>
	/// 表示内容を更新する.
	/// </summary>
	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		// 後々使用する入力されたKaizinCardのデータを保存しておく.
		_kaizinCardDataCv = kaizinCardDataCv;

		// 表示するものはKaizinCardThumbUiと同じ.
		_kaizinCardThumbUiCtrl.UpdateUi(kaizinCardDataCv);
	}
	public void UpdateUi(int kaiznCardDbId)
	{
		// Builds card data from the database id, then takes the same path as the data overload.
		UpdateUi (new KaizinCardDataCv (kaiznCardDbId));
	}

	/// <summary>
	/// リセット.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
	}

	/// <summary>
	/// UI操作を受けて、入力されたデータをPopUpUiに通知する.
	/// </summary>
	public void OnClick()
	{
		// ポップアップのUIを作って返す.
		PopUpUiData initData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, _kaizinCardDataCv);
		// The popup is queued rather than shown at once; it carries the root UI's current scene id
		// and the card stored by the last UpdateUi, or null if there was none.
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(initData));
	}
	#endregion
}
