using UnityEngine;

/// <summary>
/// BaseKaizinCardUIコントローラ。
/// </summary>
public class BaseKaizinCardUiCtrl : UiCtrl
{
    public GameObject _kaizinCardEnhanceUiCtrl;
	public EmptyBaseKaizinCardUiCtrl _emptyBaseKaizinCardUiCtrl;
	public SelectedBaseKaizinCardUiCtrl _selectedBaseKaizinCardUiCtrl;
	public CalRatioInCurLvUiCtrl _calRatioInCurLvUiCtrl;

	private KaizinCardDataCv _kaizinCardDataCv;
	
	/// <summary>
	/// Init the specified initData.
	/// </summary>
	/// <param name='initData'>
	/// Init data.
	/// </param>
	public override void Init (IUiInitData initData = null)
	{
		base.Init(initData);
		
		_selectedBaseKaizinCardUiCtrl.Init();
	}

	/// <summary>
	/// イベント定義。
	/// </summary>
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
	}

	/// <summary>
	/// Activate this instance.
	/// </summary>
	public override void Activate ()
	{
		base.Activate ();
	}
	
	/// <summary>
	/// ベースカードの設定
	/// </summary>
	/// <param name='kaizinCardDataCv'>
	/// Selected kaizin card.
	/// </param>
	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardDataCv = kaizinCardDataCv;
		
		// Both views are hidden first so exactly one is visible afterwards, chosen by whether a
		// card is set.
		_emptyBaseKaizinCardUiCtrl.Deactivate();
		_selectedBaseKaizinCardUiCtrl.Deactivate();
		
		if (_kaizinCardDataCv != null)
		{
			_selectedBaseKaizinCardUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);
			// The cal gauge is only refreshed when there is a card; when the card is null it is
			// neither hidden nor updated, so it keeps its previous state.
			_calRatioInCurLvUiCtrl.UpdateAndActivate(_kaizinCardDataCv);
		}
		else
		{
			_emptyBaseKaizinCardUiCtrl.Activate();
		}
	}
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	public override void Reset ()
	{
		_kaizinCardDataCv = null;
	}
	
	/// <summary>
	/// 改鑑カード選択画面に移動するリンクボタンイベント
	/// </summary>
	private void OnClick()
	{
		// Only raises the event; the scene controller's handler opens the base card select screen.
		CvEventMgr.SendClickBaseKaizinCardUiEvent(null);

		ClientViewConst._soundMgrCtrl.PlayEffectSound ("base_select");
	}

}


/// <summary>
/// Base kaizin card ui init data.
/// </summary>
public class BaseKaizinCardUiInitData : IUiInitData
{
	public KaizinCardEnhanceUiCtrl _kaizinCardEnhanceUiCtrl;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="BaseKaizinCardUiInitData"/> class.
	/// </summary>
	public BaseKaizinCardUiInitData (KaizinCardEnhanceUiCtrl kaizinCardEnhanceUiCtrl)
	{
		_kaizinCardEnhanceUiCtrl = kaizinCardEnhanceUiCtrl;
	}
}
