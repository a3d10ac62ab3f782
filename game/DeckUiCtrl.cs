using System;
using System.Linq;
using UnityEngine;
/// <summary>
/// Shows one deck's name, total cost against the battle cost limit, and a thumbnail for each card.
/// </summary>
public class DeckUiCtrl : UiCtrl
{ // class start

	public UILabel		_DeckNameLb;
	public UILabel		_CostLb;
	public KaizinCardInfoThumbUiCtrl[] 	_KaizinCardThumbUiCtrlList;
	
	protected DeckCvData	_deckCvData;

	public override void Init( IUiInitData initData = null )
	{ // method start
	
		base.Init( initData );
		
	} // method end

	protected override void InitEventHandler()
	{ // method start

		base.InitEventHandler();

	} // method end

	public override void Uninit()
	{ // method start
	
		base.Uninit();
		
	} // method end
	
	public virtual void ActivateAndUpdateUi( DeckCvData cvData )
	{ // method start
	
		Activate();
		_deckCvData = cvData;
		
		UpdateUi( _deckCvData );
		
	} // method end
	
	public virtual void UpdateUi( DeckCvData deckCvData )
	{ // method start
	
		// Deck index 0 always shows the localized default name, ignoring _deckName.
		if ( deckCvData._deckIndex == 0 )
		{ // if start

			_DeckNameLb.text = CapDbMgr.GetCap( "default_deck" );

		} // if end
		else
		{ // else

			_DeckNameLb.text = deckCvData._deckName;

		} // else end
		
		int battleCost = ClCvCommonInterface.Instance._clCtrl.GetBattleCost();
		// Sum of card costs; for example cards costing 3, 5 and 2 with a battle cost of 12 show as
		// 10 and 12 in the string_slash_string_no_space format.
		int deckCost = 0;
		foreach ( var kaizinCardDataCv in deckCvData._kaizinCardDataCvList )
		{ // foreach start

			deckCost += kaizinCardDataCv._cost;

		} // foreach end
		_CostLb.text = CapDbMgr.GetCap( "string_slash_string_no_space", deckCost, battleCost );
		
		// Slots beyond the card count are hidden; cards beyond the slot count are not shown.
		for ( var i = 0 ; i < _KaizinCardThumbUiCtrlList.Length ; i++ )
		{ // for start

			var kaizinCardThumbUiCtrl = _KaizinCardThumbUiCtrlList[ i ].GetComponent<KaizinCardInfoThumbUiCtrl>();
			if ( i < deckCvData._kaizinCardDataCvList.Count )
			{ // if start
			
				var kaizinCardDataCv = deckCvData._kaizinCardDataCvList[ i ];
				kaizinCardThumbUiCtrl.ActivateAndUpdateUi( kaizinCardDataCv );
				
			} // if end
			else
			{ // else

				kaizinCardThumbUiCtrl.Deactivate();

			} // else end

		} // for end
		
	} // method end
	
	public override void Activate()
	{ // method start
	
		base.Activate();

	} // method end
	
	public override void Deactivate()
	{ // method start

		base.Deactivate();
		
	} // method end

	public override void Reset()
	{ // method start

		base.Reset();
		
	} // method end
	
} // class end
