/*
 * Battle-screen subclass of the user card deck controller; it adds nothing beyond passing
 * initialisation to its base.
 */
using UnityEngine;

public class BattlerKaizinCardDeckUiCtrl : UserKaizinCardDeckUiCtrl
{
    public BattlerKaizinCardDeckUiCtrl()
        : base()
    {}

    public override void Init(IUiInitData initData = null)
    {
		base.Init( initData );
    }
}
