/*
 * Drives the evolve screen: reads the base card and three material rows from the scene
 * controller's shared selection data, looks up the base card's evolution row, and shows either the
 * evolve button or a warning. Pressing evolve sends a request with that selection data and the
 * gold cost; the response handler builds portrait materials for the consumed cards, plays the
 * evolution effect, resets the selection, reselects the evolved card and refreshes through
 * UpdateUi. When the effect ends, a callback hides the effect cards and opens the result popup.
 * Two use-all checkboxes store their state in the selection data and are checked against the held
 * master evolve item count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//. 7-3. 육성 UI 부분 중 진화 UI.
public class KaizinCardEvolveUiCtrl : UiCtrl
{
	//. 기초 카드 UI.
	public EvolveBaseCardUiCtrl _baseCardUiCtrl;

	//. 소모 원소 UI.
	public EvolveMaterialUiCtrl _materialUiCtrl;

	//. 진화후 카드 UI.
	public EvolveTargetCardUiCtrl _targetCardUiCtrl;

	//. 진화 연출 UI.
	public SfxUiCtrl _evolveSfxUi;

	//. 진화 연출중 기초 카이진 카드 UI.
	public EvolveKaizinCardUiCtrl _evolvingKaizinCardUi;

	//. 진화 연출후 기초 카이진 카드 UI.
	public EvolveKaizinCardUiCtrl _evolvedKaizinCardUi;

	//. 한꺼번에 사용 버튼.
	public UICheckbox _useAllEvolveItemBt2;

	//. 한꺼번에 사용 라벨.
	public UILabel _useAllEvolveItemLb2;

	//. 한꺼번에 사용 버튼.
	public UICheckbox _useAllEvolveItemBt3;

	//. 한꺼번에 사용 라벨.
	public UILabel _useAllEvolveItemLb3;

	//. 진화 버튼.
	public UIButton _evolveBt;

	//. 경고 라벨.
	public UILabel _warningLb;

	//. 파워더스트 라벨
	public UILabel _MasterEvolveItemLb;

	//. 필요 골드 라벨.
	public UILabel _reqMoneyLb;

	//. 골드가 충분시 색상.
	public Color _enoughMoneyColor;

	//. 골드 부족시 색상.
	public Color _notEnoughMoneyColor;	
	public GameObject _sfxSkipBt;

	public KaizinCardFullSfxUiCtrl _resultUi;

	//. UI 데이터.
	private KaizinCardEvolveUiData _uiData;

	//. 임시 저장할 카이진 카드 데이터.
	private KaizinCardDataCv _evolvedKaizinCardDataCv;

	//===============================================================//
	private void Awake()
	{
		AwakeUi(UiId.KaizinCardEnhanceSceneUi_KaizinCardEvolveUi);
	}

	//. UI관련 초기화.
	public override void Init(IUiInitData initData = null)
	{
		// Sub-controllers are first set up without data; ActivateAndUpdateAfterMove sets up three
		// of them again with this controller and the scene controller.
		base.Init(initData);

		//.
		_baseCardUiCtrl.Init();
		_materialUiCtrl.Init();
		_targetCardUiCtrl.Init();
		_evolvingKaizinCardUi.Init();
		_evolvedKaizinCardUi.Init();
		// The result popup needs its Init before StartResultSfx can run in the effect's end
		// callback.
		_resultUi.Init();
	}

	//.
	protected override void InitEventHandler()
	{
		base.InitEventHandler();

		//. 진화 요청 패킷 응답.
		ClCvEventMgr.HandleResEvolveKaizinCardEvent = HandleResEvolveKaizinCardEvent;

		//. 
		CvEventMgr.HandleClickKaizinCardThumbUiEvent = HandleClickKaizinCardThumbUiEvent;
	}

	//.
	public override void Uninit()
	{
		// Only the three sub-controllers given data on each move are uninitialised here.
		_baseCardUiCtrl.Uninit();
		_materialUiCtrl.Uninit();
		_targetCardUiCtrl.Uninit();

		base.Uninit();
	}

	//. 활성화 함수.
	public override void Activate()
	{
		base.Activate();

		// Hides the skip button, the effect and both effect cards so each activation starts with
		// no evolution effect showing.
		_sfxSkipBt.SetActive(false);
		_evolveSfxUi.Deactivate();

		//.
		_evolvingKaizinCardUi.Deactivate();
		_evolvedKaizinCardUi.Deactivate();
	}

	//. Ui 이동후 활성화 함수.
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		// UpdateUi and the event handlers read _uiData, so it is set before the sub-controllers
		// and the refresh below.
		_uiData = uiData as KaizinCardEvolveUiData;

		//.
		_baseCardUiCtrl.Init(new EvolveBaseCardUiInitData(this));
		_materialUiCtrl.Init(new EvolveMaterialCardUiInitData(this, _uiData._kaizinCardEnhanceSceneUiCtrl));
		_targetCardUiCtrl.Init(new EvolveBaseCardUiInitData(this));

		UpdateUi();
	}

	//. UI 갱신함수
	public void UpdateUi()
	{
		//. 진화 데이터.
		var baseKaizinCardDataCv = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._evolveBaseCardDataCv;
		var mat1KaizinCardDataCvList = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat1KaizinList;
		var mat2KaizinCardDataCvList = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat2KaizinList;
		var mat3KaizinCardDataCvList = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat3KaizinList;
		var mat1PartsCardDataCvList = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat1PartsList;
		var mat2PartsCardDataCvList = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat2PartsList;
		var mat3PartsCardDataCvList = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat3PartsList;
		
		var mat1AllEquippedOrLinkedOrLock = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat1_AllEquippedOrLinkedOrLock;
		var mat2AllEquippedOrLinkedOrLock = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat2_AllEquippedOrLinkedOrLock;
		var mat3AllEquippedOrLinkedOrLock = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat3_AllEquippedOrLinkedOrLock;

		//. 보유 진화 아이템 수.
		var masterEvolutionItemCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(CommonDefine.NormalItem.MASTER_EVOLVE_ITEM_ID);   //. 마스터 진화 아이템.
		
		//. 진화시 필요 요구 수.
		int row1ReqMat = 0;

		// Left at zero when there is no base card or no evolution row, so every row counts as
		// needing nothing in the checks further down.
		int mat1ReqCount = 0;
		int mat2ReqCount = 0;
		int mat3ReqCount = 0;

		// Checkbox states are copied into the shared selection data on every refresh, so the
		// evolve request sent later carries the same choice.
		_uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._isMasterEvolveItem2 = _useAllEvolveItemBt2.isChecked;
		_uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._isMasterEvolveItem3 = _useAllEvolveItemBt3.isChecked;

		// Warning and result popup start hidden on each refresh; only a failing case below turns
		// the warning back on.
		_warningLb.enabled = false;
		_resultUi.gameObject.SetActive(false);

		//. 진화할 기초 카드.
		_baseCardUiCtrl.UpdateUi(baseKaizinCardDataCv);

		//. 진화 후 정보.
		EvolutionDbData evolutionDbData = null;

		//.
		NGUITools.SetActive(_targetCardUiCtrl.gameObject, false);
		NGUITools.SetActive(_MasterEvolveItemLb.gameObject, false);
		// Stays false unless the base card is at its maximum level or the debug setting below
		// overrides it.
		bool IsEnoughMaxLv = false;
		if(baseKaizinCardDataCv != null)
		{
			//. 카이진 카드 DB 데이터.
			var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(baseKaizinCardDataCv._id);

			// The level row is looked up by the card's level table id and its _extLv; its maxLv is
			// compared with the level computed from the card's accumulated _accCal.
			var levelKaizinDbData = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData(kaizinCardDbData.levelKaizinDbId, baseKaizinCardDataCv._extLv);
			//. 최대 레벨 인지 확인.
			if (levelKaizinDbData.maxLv == LevelKaizinDbMgr.GetCurLv(kaizinCardDbData.levelKaizinDbId, baseKaizinCardDataCv._extLv, baseKaizinCardDataCv._accCal))
			{
				IsEnoughMaxLv = true;
			}
			//. Debug 빌드의 경우, 만렙 여부 Setting을 체크한다.
			if (RbDebug._setting._isDebug && RbDebug._setting._unlockFullLvEvolveCondition)
			{
				// In a debug build with this setting on, the level requirement is waived.
				IsEnoughMaxLv = true;
			}

			//.
			if (kaizinCardDbData.evolutionId != CommonDefine.INVALID_ID)
			{
				// Without an evolution id the row stays null, which keeps the target card hidden
				// and the evolve button off.
				evolutionDbData = EvolutionDbMgr.Instance.GetEvolutionDbData(kaizinCardDbData.evolutionId);
			}

			var isExistReqNormItem = false;
			if (evolutionDbData != null)
			{
				// reqNormCnt is also the number of master evolve items each checked use-all box
				// takes in the checks below.
				row1ReqMat = evolutionDbData.reqNormCnt;

				if (evolutionDbData.reqNormId != CommonDefine.INVALID_ID)
				{
					isExistReqNormItem = true;
				}

				mat1ReqCount = evolutionDbData.matCnt1;
				mat2ReqCount = evolutionDbData.matCnt2;
				mat3ReqCount = evolutionDbData.matCnt3;

				//.
				NGUITools.SetActive(_targetCardUiCtrl.gameObject, true);
				NGUITools.SetActive(_MasterEvolveItemLb.gameObject, true);

				// When the row names no target, the card id after the base is shown as the result,
				// for example base 1001 shows 1002.
				if (evolutionDbData.targetCardId != CommonDefine.INVALID_ID)
				{
					_targetCardUiCtrl.UpdateUi(evolutionDbData.targetCardId, baseKaizinCardDataCv);
				}
				else
				{
					_targetCardUiCtrl.UpdateUi(baseKaizinCardDataCv._id + 1, baseKaizinCardDataCv);
				}
			}

			//.
			if (isExistReqNormItem == true && row1ReqMat > 0 && mat2ReqCount > 0)
			{
				NGUITools.SetActive(_useAllEvolveItemBt2.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(_useAllEvolveItemBt2.gameObject, false);
			}
			//.
			if (isExistReqNormItem == true && row1ReqMat > 0 && mat3ReqCount > 0)
			{
				NGUITools.SetActive(_useAllEvolveItemBt3.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(_useAllEvolveItemBt3.gameObject, false);
			}
		}
		else //.카드가 선택되지 않았을 때.
		{
			// With no base card neither use-all box is offered.
			NGUITools.SetActive(_useAllEvolveItemBt2.gameObject, false);
			NGUITools.SetActive(_useAllEvolveItemBt3.gameObject, false);
		}

		//. 재료 진화 원소 UI.
		_materialUiCtrl.UpdateUi(evolutionDbData, mat1KaizinCardDataCvList, mat2KaizinCardDataCvList, mat3KaizinCardDataCvList, mat1PartsCardDataCvList, mat2PartsCardDataCvList, mat3PartsCardDataCvList,
										mat1ReqCount, mat2ReqCount, mat3ReqCount, masterEvolutionItemCount, _useAllEvolveItemBt2.isChecked, _useAllEvolveItemBt3.isChecked);

		//. 진화를 위해 필요한 골드.
		var requiredMoney = _uiData._kaizinCardEnhanceSceneUiCtrl.GetRequiredMoneyToEvolve();
		_reqMoneyLb.text = requiredMoney.ToString();

		//. 
		var topMenuUiDataCv = GetRootUiCtrl()._topMenuUiCtrl.GetTopMenuUiDataCv();
		//. 보유 골드.
		var curMoney = topMenuUiDataCv._userDataCv._money;
		// The required-gold label turns the shortage colour when the cost is above the gold shown
		// in the top menu.
		if (requiredMoney > curMoney)
		{
			_reqMoneyLb.color = _notEnoughMoneyColor;
		}
		else
		{
			_reqMoneyLb.color = _enoughMoneyColor;
		}

		//. 필요한 재료 아이템 id.
		var mat1NormItemId = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat1NormItemId;
		var mat2NormItemId = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat2NormItemId;
		var mat3NormItemId = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._mat3NormItemId;

		//. 진화를 진행하기 위해 필요한 재료가 충분한 지 여부. (파워더스트는 이하계산에서 따로 추가됨)
		var isEnoughMat1 = IsExistMaterial(mat1ReqCount, mat1KaizinCardDataCvList, mat1PartsCardDataCvList, mat1NormItemId);
		// Each row is first judged from its own lists and normal item; the use-all boxes below can
		// override rows 2 and 3.
		var isEnoughMat2 = IsExistMaterial(mat2ReqCount, mat2KaizinCardDataCvList, mat2PartsCardDataCvList, mat2NormItemId);
		var isEnoughMat3 = IsExistMaterial(mat3ReqCount, mat3KaizinCardDataCvList, mat3PartsCardDataCvList, mat3NormItemId);

		//. 파워더스트 일괄사용 버튼을 눌렀을 경우의 계산
		if (_useAllEvolveItemBt2.isChecked)
		{
			// Checked boxes draw from one shared count. Example: 5 held and reqNormCnt 3 with both
			// boxes checked: row 2 takes 3 leaving 2, then row 3 fails on 2 < 3 even though either
			// box alone would pass.
			if (masterEvolutionItemCount >= row1ReqMat)
			{
				isEnoughMat2 = true;
				masterEvolutionItemCount -= row1ReqMat;
			}
			else
			{
				isEnoughMat2 = false;
			}
		}
		if (_useAllEvolveItemBt3.isChecked)
		{
			if (masterEvolutionItemCount >= row1ReqMat)
			{
				isEnoughMat3 = true;
				masterEvolutionItemCount -= row1ReqMat;
			}
			else
			{
				isEnoughMat3 = false;
			}
		}

		//. 요구 갯수가 없어 재료가 없을 경우에는 충분한 것으로 간주.
		if (mat1ReqCount == 0)
		{
			// Runs after the use-all overrides, so a row needing nothing counts as enough even if
			// its box failed above.
			isEnoughMat1 = true;
		}
		if (mat2ReqCount == 0)
		{
			isEnoughMat2 = true;
		}
		if (mat3ReqCount == 0)
		{
			isEnoughMat3 = true;
		}

		//. 필요 재료가 충분한지 여부.(맨 윗줄이 비어도 가능)
		bool isEnoughMaterial = isEnoughMat1 && isEnoughMat2 && isEnoughMat3;

		//. 진화 버튼.
		if (evolutionDbData != null && baseKaizinCardDataCv != null && isEnoughMaterial && IsEnoughMaxLv)
		{
			// The button shows only with an evolution row, a base card, enough of every row and
			// the level requirement met.
			_evolveBt.gameObject.SetActive(true);
		}
		else
		{
			if (baseKaizinCardDataCv != null)
			{
				var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(baseKaizinCardDataCv._id);
				// Only one warning is shown, in this order: maximum rarity reached, then level too
				// low, then missing materials.
				if (kaizinCardDbData.rarityType >= kaizinCardDbData.maxRarityType)
				{
					_warningLb.enabled = true;
					_warningLb.text = CapDbMgr.GetCap("reached_max_evolution");
				}
				else if(!IsEnoughMaxLv)
				{
					_warningLb.enabled = true;
					_warningLb.text = CapDbMgr.GetCap("not_enough_lv");
				}
				else if (!isEnoughMaterial)
				{
					// If any row reports equipped, linked or locked cards, that warning and the
					// equip markers replace the plain shortage warning.
					if (mat1AllEquippedOrLinkedOrLock == MatCardStatus.EquipedOrLinked ||
						mat1AllEquippedOrLinkedOrLock == MatCardStatus.Locked ||
						mat2AllEquippedOrLinkedOrLock == MatCardStatus.EquipedOrLinked ||
						mat2AllEquippedOrLinkedOrLock == MatCardStatus.Locked ||
						mat3AllEquippedOrLinkedOrLock == MatCardStatus.EquipedOrLinked ||
						mat3AllEquippedOrLinkedOrLock == MatCardStatus.Locked)
					{
						_warningLb.enabled = true;
						_warningLb.text = CapDbMgr.GetCap("equpped_or_linked_evolution_material");
						_materialUiCtrl.ShowEquipUi(mat1AllEquippedOrLinkedOrLock, mat2AllEquippedOrLinkedOrLock, mat3AllEquippedOrLinkedOrLock);
					}
					else
					{
						_warningLb.enabled = true;
						_warningLb.text = CapDbMgr.GetCap("not_enough_evolution_material");
					}
				}
			}

			// The button is hidden on every failing path, including no base card, where no warning
			// is set.
			_evolveBt.gameObject.SetActive(false);
		}
	}
	//. 필요 재료 충분 여부 함수.
	private bool IsExistMaterial(int matReqCount, List<KaizinCardDataCv> matKaizinList, List<PartsCardDataCv> matPartsList, int matNormItemId)
	{
		// Returns false for a requirement of zero or less; UpdateUi then treats zero-requirement
		// rows as enough.
		var isExistMeterial = false;
		//. 재료 요구 갯수가 있을 경우.
		if (matReqCount > 0)
		{
			// Enough means the row's normal item is set and held in the required count, or either
			// card list alone reaches it; the lists are not summed, so needing 3 with 2 kaizin and
			// 2 parts cards is false.
			if (matNormItemId != CommonDefine.INVALID_ID && ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(matNormItemId) >= matReqCount)
			{
				isExistMeterial = true;
			}
			else if (matKaizinList.Count >= matReqCount || matPartsList.Count >= matReqCount)
			{
				isExistMeterial = true;
			}
		}

		return isExistMeterial;
	}

	//.
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		//. 이동이 가능하다.
		if (GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			// Escape leaves for the home UI, not back to the base-card selection.
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
		}
	}

	//. 진화 버튼 눌렀을 경우.
	public void HandleClickEvolveBt()
	{
		//. 진화 재료 데이터.
		var evolveSelectedCardData = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData;

		//. 진화 필요 골드.
		var requiredMoney = _uiData._kaizinCardEnhanceSceneUiCtrl.GetRequiredMoneyToEvolve();

		//. 값 초기화.
		_evolvedKaizinCardDataCv = null;

		//.
		var eventArgs = new ClCvEventMgr.ReqEvolveKaizinCardEventArgs(evolveSelectedCardData, requiredMoney);

		//. 진화 패킷 요청.
		ClCvEventMgr.SendReqEvolveKaizinCardEvent(eventArgs);
	}

	//.
	private void HandleResEvolveKaizinCardEvent(EventArgs eventArgs)
	{
		// The response carries both the card before evolving and the evolved card.
		var resEvolveKaizinCardEventArgs = eventArgs as ClCvEventMgr.ResEvolveKaizinCardEventArgs;

		//. 데이터 셋.
		var evolveSelectedCardData = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData;
		// The evolved card becomes the selection's base here; the material lists read below are
		// still the ones that were sent, since the selection is reset only after them.
		evolveSelectedCardData._evolveBaseCardDataCv = resEvolveKaizinCardEventArgs._evolvedKaizinCardDataCv;

		//.
		var cardMaterials = new List<Material>();
		// Every material built for the effect, frame and cards alike, uses this one shader.
		var materialShader = Shader.Find("Unlit/Transparent Colored");

		// The frame material shows the portrait of the card before evolving.
		var evolvingKaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(resEvolveKaizinCardEventArgs._evolvingKaizinCardDataCv._id);
		var evolvingPortraitTexture = RbResources.Instance.Load(evolvingKaizinCardDbData.portraitPath, typeof(Texture2D), false) as Texture2D;
		var frameMaterial = new Material(materialShader);
		frameMaterial.mainTexture = evolvingPortraitTexture;

		//. 진화에 필요한 재료의 갯수를 가져오기 위해 evolution db의 data를 가져옴
		EvolutionDbData evolutionDbData = EvolutionDbMgr.Instance.GetEvolutionDbData(evolvingKaizinCardDbData.evolutionId);

		// Each list adds at most its row's count of materials; for example matCnt1 of 2 with 3
		// kaizin cards adds 2. Kaizin and parts lists of a row are capped separately.
		var matCount = 0;
		foreach (var curUiData in evolveSelectedCardData._mat1KaizinList)
		{
			if (matCount < evolutionDbData.matCnt1)
			{
				SetCardSfxMaterials(curUiData, materialShader, cardMaterials);
			}
			matCount++;
		}
		matCount = 0;
		foreach (var curUiData in evolveSelectedCardData._mat2KaizinList)
		{
			if (matCount < evolutionDbData.matCnt2)
			{
				SetCardSfxMaterials(curUiData, materialShader, cardMaterials);
			}
			matCount++;
		}
		matCount = 0;
		foreach (var curUiData in evolveSelectedCardData._mat3KaizinList)
		{
			if (matCount < evolutionDbData.matCnt3)
			{
				SetCardSfxMaterials(curUiData, materialShader, cardMaterials);
			}
			matCount++;
		}
		matCount = 0;
		foreach (var curUiData in evolveSelectedCardData._mat1PartsList)
		{
			if (matCount < evolutionDbData.matCnt1)
			{
				SetCardSfxMaterials(curUiData, materialShader, cardMaterials);
			}
			matCount++;
		}
		matCount = 0;
		foreach (var curUiData in evolveSelectedCardData._mat2PartsList)
		{
			if (matCount < evolutionDbData.matCnt2)
			{
				SetCardSfxMaterials(curUiData, materialShader, cardMaterials);
			}
			matCount++;
		}
		matCount = 0;
		foreach (var curUiData in evolveSelectedCardData._mat3PartsList)
		{
			if (matCount < evolutionDbData.matCnt3)
			{
				SetCardSfxMaterials(curUiData, materialShader, cardMaterials);
			}
			matCount++;
		}	
		
		// The skip button stays visible while the effect plays; HandleSfxSkipBt stops the effect
		// and the end callback hides it again.
		_sfxSkipBt.SetActive(true);

		//. 진화 연출.
		_evolvingKaizinCardUi.UpdateAndActivate(resEvolveKaizinCardEventArgs._evolvingKaizinCardDataCv);
		_evolvedKaizinCardUi.UpdateAndActivate(resEvolveKaizinCardEventArgs._evolvedKaizinCardDataCv);

		// EvolveSfxUi_DeactivateCb is passed as the effect's deactivate callback and opens the
		// result popup.
		_evolveSfxUi.UpdateAndActivate("kazinEvolution", "card", frameMaterial, 3, cardMaterials, _evolvingKaizinCardUi.gameObject, 
									   _evolvedKaizinCardUi.gameObject, EvolveSfxUi_DeactivateCb);

		// Runs only after the material loops and effect setup have finished reading the selection
		// data.
		evolveSelectedCardData.Reset();

		//.
		_evolvedKaizinCardDataCv = resEvolveKaizinCardEventArgs._evolvedKaizinCardDataCv;

		//. 진화 후 카드 데이터로 해당 카드 선택해둠.(유저 편의상).
		_uiData._kaizinCardEnhanceSceneUiCtrl.SelectEvolveBaseCard(_evolvedKaizinCardDataCv, () =>
		{
			// The refresh runs in the callback, after the scene controller has selected the
			// evolved card as the new base.
			UpdateUi();
		});
	}

	//. 스킵 버튼 눌럿을 경우.
	public void HandleSfxSkipBt()
	{
		_evolveSfxUi.StopSfx();
	}

	//.
	private void SetCardSfxMaterials(CardCvData cardDataCv, Shader materialShader, List<Material> cardMaterials)
	{
		// A kaizin card contributes its portrait and a parts card its icon; any other card type
		// adds no material.
		if (cardDataCv._cardType == CardType.KaizinCard)
		{
			var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(cardDataCv._id);
			var portraitTexture = RbResources.Instance.Load(kaizinCardDbData.portraitPath, typeof(Texture2D), false) as Texture2D;
			var material = new Material(materialShader);
			material.mainTexture = portraitTexture;
			cardMaterials.Add(material);
		}
		else if (cardDataCv._cardType == CardType.PartsCard)
		{
			var partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(cardDataCv._id);
			var iconTexture = RbResources.Instance.Load(partsCardDataDb.iconPath, typeof(Texture2D), false) as Texture2D;
			var material = new Material(materialShader);
			material.mainTexture = iconTexture;
			cardMaterials.Add(material);
		}
	}

	//. 비활성화 콜백 함수.
	private void EvolveSfxUi_DeactivateCb()
	{
		// The result popup is made active before StartResultSfx fills it with the evolved card.
		_evolvingKaizinCardUi.Deactivate();
		_evolvedKaizinCardUi.Deactivate();
		_sfxSkipBt.SetActive(false);
		_resultUi.gameObject.SetActive(true);

		_resultUi.StartResultSfx(_evolvedKaizinCardDataCv);
	}

	//.
	public override void Deactivate()
	{
		// Unity object checks skip references that are unset or already destroyed.
		if (_evolveSfxUi)
		{
			var evolveSfxUi = _evolveSfxUi.GetComponent<SfxUiCtrl>();
			if (evolveSfxUi)
			{
				evolveSfxUi.Deactivate();
			}
		}

		//.
		if (_evolvedKaizinCardUi)
		{
			// Looks up EnhancedKaizinCardUiCtrl on the evolved card's object and deactivates it
			// only when that component exists there.
			var enhancedKaizinCardUiCtrl = _evolvedKaizinCardUi.GetComponent<EnhancedKaizinCardUiCtrl>();
			if (enhancedKaizinCardUiCtrl)
			{
				enhancedKaizinCardUiCtrl.Deactivate();
			}
		}

		//.
		base.Deactivate();
	}

	public KaizinCardEvolveUiData GetKaizinCardEvolveUiData()
	{
		// Null until the first ActivateAndUpdateAfterMove sets the data.
		return _uiData;
	}

	//.
	private void HandleClickKaizinCardThumbUiEvent(EventArgs eventArgs)
	{
		// A thumbnail click on this screen queues a detail popup for that card in the current
		// scene's UI.
		var clickKaizinCardThumbUiEventArgs = eventArgs as CvEventMgr.ClickKaizinCardThumbUiEventArgs;

		//. 팝업 ui 정보창.
		PopUpUiData popUpUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, clickKaizinCardThumbUiEventArgs._kaizinCardDataCv, null, true, true);
		
		//.
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}

	//. 한꺼번에 사용 버튼 클릭시
	private void HadlceClickUseAllEvolveItemBt2()
	{
		// Ignored until UI data has been set by a move.
		if (_uiData != null)
		{
			// The returned state replaces the flag UpdateUi just stored, so a box unchecked for
			// lack of items is stored as false.
			_uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._isMasterEvolveItem2 = ProcClickUseAllEvolveItemBt(_useAllEvolveItemBt2, _useAllEvolveItemLb2, _useAllEvolveItemBt3);
		}
	}
	//.
	private void HadlceClickUseAllEvolveItemBt3()
	{
		if (_uiData != null)
		{
			_uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._isMasterEvolveItem3 = ProcClickUseAllEvolveItemBt(_useAllEvolveItemBt3, _useAllEvolveItemLb3, _useAllEvolveItemBt2);
		}
	}

	//.
	private bool ProcClickUseAllEvolveItemBt(UICheckbox useAllEvolveItemBt1, UILabel useAllEvolveItemLb1, UICheckbox useAllEvolveItemBt2)
	{
		// Refreshes first, which copies both box states into the selection data, then checks held
		// items for this box.
		UpdateUi();
		//. 진화 원소의 itemId 가져오기.
		var mat1NormItemId = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._masterEvolveItemId;
		//. 보유 진화 원소 수.
		var masterEvolutionItemCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(CommonDefine.NormalItem.MASTER_EVOLVE_ITEM_ID);
		//. 진화 대상의 카이진 카드 조회.
		var kaizinCardDataCv = _uiData._kaizinCardEnhanceSceneUiCtrl._evolveSelectedCardData._evolveBaseCardDataCv;
		//. 카이진 카드 DB 데이터.
		var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
		//. 진화 후 정보.
		var evolutionDbData = EvolutionDbMgr.Instance.GetEvolutionDbData(kaizinCardDbData.evolutionId);
		//. 파워더스트 일괄사용 버튼을 눌렀으나, 이 경우 아이템이 부족할 경우
		if (useAllEvolveItemBt1.isChecked)
		{
			// When the other box is also checked, both need items: with reqNormCnt 3 and 5 held, 5
			// < 6, so this box is unchecked and the shop popup opens.
			if (useAllEvolveItemBt2.isChecked)
			{
				//. evolutionDbData.reqNorm : 필요 원소 카운트
				if (masterEvolutionItemCount < evolutionDbData.reqNormCnt + evolutionDbData.reqNormCnt)
				{
					//. 클릭하지 못하게 겸 파워더스트를 원래대로 돌리고
					useAllEvolveItemBt1.isChecked = false;

					//. 아이템 상점으로 가는 팝업창을 띄운다.
					ClientViewFunc.ActivateNotEnoughAllEvolvePopUpUi(mat1NormItemId, BuyItemCb);

					// Returns false, since the box was just unchecked.
					return useAllEvolveItemBt1.isChecked;
				}
			}
			//. 
			else
			{
				// With only this box checked, one reqNormCnt must be held.
				if (masterEvolutionItemCount < evolutionDbData.reqNormCnt)
				{
					//. 클릭하지 못하게 겸 파워더스트를 원래대로 돌리고
					useAllEvolveItemBt1.isChecked = false;

					//. 아이템 상점으로 이어지게.
					ClientViewFunc.ActivateNotEnoughAllEvolvePopUpUi(mat1NormItemId, BuyItemCb);
					return useAllEvolveItemBt1.isChecked;
				}
			}
			//.
			useAllEvolveItemLb1.text = CapDbMgr.GetCap("use_powder");
		}
		else
		{
			// Unchecking restores the default label.
			useAllEvolveItemLb1.text = CapDbMgr.GetCap("use_all_evolve_item");
		}
		
		return useAllEvolveItemBt1.isChecked;
	}
	//.
	private void BuyItemCb()
	{
		//. 일괄사용 버튼 팝업창에서 [상점 열기] 버튼 클릭시 Callback 함수, 창 갱신
		UpdateUi();
	}

	//======================== InitForTest ========================//
	protected override void InitForTest()
	{
		base.InitForTest();

		// Test setup runs Init before Activate, the order the sub-controllers need.
		Init();

		Activate();
	}
}
