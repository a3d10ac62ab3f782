/*
 * Shows the single material slot for a level extension. UpdateUi copies the candidate list and
 * reads the selected base card from the enhance scene controller in the init data. It then gives
 * the slot the first candidate, the candidate count and the required count. Init must run with
 * ExtendLvMaterialCardUiInitData before UpdateUi.
 */
using System.Collections.Generic;

public class ExtendLvMaterialUiCtrl : UiCtrl
{
	private ExtendLvMaterialCardUiInitData _initData;
	private List<KaizinCardDataCv>				_materialCardDataCvList1 = new List<KaizinCardDataCv>();
	
	public EvolveMaterialCardSlotUiCtrl			_materilKaizinCardSlot1;

	public override void Init(IUiInitData initData=null)
	{
		base.Init(initData);
		_initData = initData as ExtendLvMaterialCardUiInitData;

		_materilKaizinCardSlot1.Init();
	}

	public void UpdateUi(List<KaizinCardDataCv> materialCardDataCvList1, int materialReqCount1)
	{
		//ローカル変数に退避しておく（参照ではなくする）
		_materialCardDataCvList1.Clear();			_materialCardDataCvList1.AddRange(materialCardDataCvList1);

		KaizinCardDataCv kaizinCardDataCv = _initData._kaiziCardEnhanceSceneUiCtrl._extendLvSelectedCardData._baseCardDataCv;
		int baseCardId = -1; if(kaizinCardDataCv != null) { baseCardId = kaizinCardDataCv._id; }

		KaizinCardDataCv mat1KaizinCardDataCv = null;
		int mat1KaizinCardCount = _materialCardDataCvList1.Count;
		// With no base card the slot gets a null card but still the real candidate count.
		if(baseCardId != -1 && mat1KaizinCardCount > 0) { mat1KaizinCardDataCv = _materialCardDataCvList1[0]; }

		//各素材の更新
		_materilKaizinCardSlot1.ActivateAndUpdateUi(mat1KaizinCardDataCv, mat1KaizinCardCount, materialReqCount1, baseCardId);
	}

	public override void Reset()
	{
		base.Reset();
		
		_materialCardDataCvList1.Clear();
	}
}
