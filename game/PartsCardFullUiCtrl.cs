/*
 * Shows a parts card's full details from its table entry: a thumbnail, a "category / name"
 * caption, offense, defense, battle cost and description. A nested PartsCardThumbUiCtrl from a
 * prefab slot draws the thumbnail and is found in Init, which must run before UpdateUi.
 */
using UnityEngine;

public class PartsCardFullUiCtrl : UiCtrl
{
	public PrefabSlot _PartsCardThumbUiPs;
	private PartsCardThumbUiCtrl _partsCardThumbUiCtrl;

	public UnityEngine.GameObject _categoryAndNameLb;
	public UnityEngine.GameObject _offensePowerLb;
	public UnityEngine.GameObject _defensePowerLb;
	public UnityEngine.GameObject _battleCostLb;
	public UnityEngine.GameObject _optionLb;
	public UnityEngine.GameObject _descLb;

	private int _id;

	public override void Init (IUiInitData initData = null) 
	{
		base.Init (initData);

		_partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl> ();
	}

	public override void Activate ()
	{
		base.Activate ();
	}

	public void UpdateUi(int id)
	{
		_id = id;

		PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb (_id);

		// The thumbnail gets a data object built from the bare id with default values.
		_partsCardThumbUiCtrl.UpdateUi (new PartsCardDataCv(-1L, id, false, 0L));

		PartsCategoryDataDb partsCategoryDataDb = PartsCategoryDbMgr.Instance.GetPartsCategoryDataDb (partsCardDataDb.partsCategory);
		string categoryName = CapDbMgr.GetCap(partsCategoryDataDb.nameCapId);
		string name = CapDbMgr.GetCap(partsCardDataDb.nameCapId);
		// Category and name are joined by the caption format "string_slash_string".
		_categoryAndNameLb.GetComponent<UILabel>().text = CapDbMgr.GetCap ("string_slash_string", new object[]{categoryName, name});

		_offensePowerLb.GetComponent<UILabel> ().text = partsCardDataDb.offensePower.ToString ();
		_defensePowerLb.GetComponent<UILabel> ().text = partsCardDataDb.defensePower.ToString ();
		// The battle cost label shows the table's tacticalPoint.
		_battleCostLb.GetComponent<UILabel> ().text = partsCardDataDb.tacticalPoint.ToString ();

		_descLb.GetComponent<UILabel> ().text = CapDbMgr.GetCap(partsCardDataDb.descCapId);

	}
}
