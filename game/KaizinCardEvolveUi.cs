/*
 * Holds small parts of the evolve screen: the UI data that carries the scene controller between
 * UIs, a button that forwards clicks to the evolve controller, and a result popup. The popup shows
 * the evolved card, loads a named effect and sets materials into its slots, then asks for a
 * top-menu refresh; clicking or deactivating it unloads that effect.
 */
using UnityEngine;
using System.Collections.Generic;

//. UI 데이터.
public class KaizinCardEvolveUiData : IUiData
{
	public KaizinCardEvolveUiData(KaizinCardEnhanceSceneUiCtrl kaizinCardEnhanceSceneUiCtrl)
	{
		_kaizinCardEnhanceSceneUiCtrl = kaizinCardEnhanceSceneUiCtrl;
	}

	public KaizinCardEnhanceSceneUiCtrl _kaizinCardEnhanceSceneUiCtrl
	{
		get;
		// Set only by the constructor.
		private set;
	}
}

//. 진화 버튼 단순 처리.
internal class KaizinCardEvolveUi_EvolveBtCtrl : UiCtrl
{
	//.
	public KaizinCardEvolveUiCtrl _kaizinCardEvolveUiCtrl;

	//. 버튼 클릭했을 경우.
	private void OnClick()
	{
		_kaizinCardEvolveUiCtrl.HandleClickEvolveBt();
	}
}

//. KaizinCardFullSfxUi.
public class KaizinCardFullSfxUiCtrl : UiCtrl
{
	private SfxContainer _sfxSuccess;

	public string _sfxId;

	public List<string> _sfxMatList;	

	public PrefabSlot _KaizinCardFullUiPs;	
	private KaizinCardFullUiCtrl _kaizinCardFullUiCtrl;

	//.
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		// Init must run before StartResultSfx, which uses the controller fetched here.
		_kaizinCardFullUiCtrl = _KaizinCardFullUiPs._go.GetComponent<KaizinCardFullUiCtrl>();
	}

	//.
	public void StartResultSfx(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardFullUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);

		// With no effect id, only the card is shown and no effect is loaded.
		if (!string.IsNullOrEmpty(_sfxId))
		{
			_sfxSuccess = SfxManager.instance.LoadSfxBySfxId(_sfxId);
			// Material i goes into resource slot i, so the list order must match the effect's
			// slots.
			for (int i = 0; i < _sfxMatList.Count; i++)
			{
				string sfxMat = _sfxMatList[i];
				Material sfxMaterial = RbResources.Instance.Load(ResourcesDbMgr.GetPath(sfxMat), typeof(Material), false) as Material;
				_sfxSuccess.SetResourceSlot(i, sfxMaterial);
			}
		}

		//.
		CvEventMgr.SendUpdateTopMenuUiEvent();
	}

	//.
	private void OnClick()
	{
		// Unloads the effect if one was loaded, then hides the popup.
		if (_sfxSuccess != null)
		{
			SfxManager.instance.UnloadSfx(_sfxSuccess);
		}
		this.gameObject.SetActive(false);
	}

	//.
	public override void Deactivate()
	{
		if (_sfxSuccess != null)
		{
			SfxManager.instance.UnloadSfx(_sfxSuccess);
		}

		//.
		base.Deactivate();
	}
}
