/*
 * Base for animations acting on one card deck, keeping that deck's UI controller for subclasses.
 */
using UnityEngine;

public abstract class ActionAni : Ani 
{
	protected KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
	
	
	public ActionAni(KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl) : base ()
	{
		_kaizinCardDeckUiCtrl = kaizinCardDeckUiCtrl;
	}
}
