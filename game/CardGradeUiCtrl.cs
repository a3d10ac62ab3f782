/*
 * Shows a card's grade popup. For a parts card or a kaizin card it looks up the card's rarity,
 * then shows the rarity icon and a caption and icon for the card kind, and plays the
 * "show_parts_card" effect on the grade panel. Each card type uses its own lookup table, but both
 * feed the same RarityDbMgr lookup and kaizinIconPath.
 */
using UnityEngine;       

public class CardGradeUiCtrl : PopUpUiCtrl 
{		
	#region Serialize variables

    public GameObject _CardGradeUi;
    public UITexture _CardTypeTx;
    public UILabel _CardTypeLb;
    public UITexture _CardQualityTx;
    
    #endregion        

	#region Private variables
	#endregion

	#region Public functions

    CardGradeUiData _uiData;

    public CardGradeUiCtrl()
        : base()
    {
    }

	void Awake()
    {
    	AwakeUi(UiId.PopUpUi_CardGrade);
    }
	
    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi (uiData, deactivateCb);
		
		_uiData = uiData as CardGradeUiData;
        // Other card types keep these defaults: rarity 0 and a null caption key and icon path,
        // which are passed on unchanged below.
        int rarityType = 0;
        string kindOfCardTex = null;
        string impressionKindOfCardPath = null;

		// Example: a PartsCard takes its rarity from PartsCardDbMgr and shows the
		// "inventory_leader_equip" caption with the icn_parts_rarity icon. A KaizinCard uses
		// KaizinCardDbMgr, "inventory_kaizin" and icn_kaizin_rarity.
		if (_uiData._cardDataCv._type == CardType.PartsCard)
		{
			PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(_uiData._cardDataCv._id);
			rarityType = partsCardDataDb.rarityType;
			kindOfCardTex = "inventory_leader_equip";
            impressionKindOfCardPath = ResourcesDbMgr.GetPath("icn_parts_rarity");
        }
		else if (_uiData._cardDataCv._type == CardType.KaizinCard)
		{
    	    KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_uiData._cardDataCv._id);
    	    rarityType = kaizinCardDbData.rarityType;
			kindOfCardTex = "inventory_kaizin";
            impressionKindOfCardPath = ResourcesDbMgr.GetPath("icn_kaizin_rarity");
		}
        else
        {
            // Do nothing
        }

        RarityDbData rarityDbData = RarityDbMgr.Instance. GetRarityDbData(rarityType);
        SpriteLoader.LoadSprite(_CardQualityTx, rarityDbData.kaizinIconPath);

        _CardTypeLb.text = CapDbMgr.GetCap(kindOfCardTex);
        SpriteLoader.LoadSprite(_CardTypeTx, impressionKindOfCardPath);
        
        // The grade panel is made visible before the effect's GET_01 slot is bound to it.
        NGUITools.SetActive(_CardGradeUi, true);

        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("show_parts_card");
        if(ClientViewConst._setupData._sfxOn)
        {
        }
        _sfxContainer.SetGameObjectSlot("GET_01", _CardGradeUi);
    }
    
        
    public override void Deactivate()
    {
        base.Deactivate();
    }
    
    /// <summary>
    /// Closes the popup whatever container, event or slot it is given.
    /// </summary>
    private void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        Deactivate();
    }
	
    #endregion


		
}
