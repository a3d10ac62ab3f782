/*
 * Shows a paged grid of card thumbnails for picking the base card of an evolution, asks for the
 * card list again each time the screen is reached, and sorts cards already at their maximum rarity
 * to the end. Clicking a thumbnail raises an event handled here: it remembers the card and queues
 * a simple-info popup whose select button sends that card out as an event and whose detail button
 * queues a detail popup. The back button and the Escape key both move to the evolve UI through the
 * scene controller from the UI data, which is copied to the back button on every activation.
 */
using System;
using System.Collections.Generic;

//. 7-7. 진화 기초 카드 선택 UI.
internal class EvolveBaseCardSelectUiCtrl : KaizinCardSelectUiCtrl
{
	//.
	private EvolveBaseCardSelectUiData _uiData;

	//. 뒤로가기 버튼.
	public EvolveBaseCardSelectUi_BackBtCtrl _backBtCtrl;

	//.
	private KaizinCardDataCv _clickedKaizinCardDataCv;

	//===============================================================//
	private void Awake()
	{
		AwakeUi(UiId.KaizinCardEnhanceSceneUi_EvolveBaseCardSelectUi);
	}

	//. UI관련 초기화.
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		//. 정렬 종류 설정.
		var kaizinCardSortMethodList = new List<KaizinCardSortMethod>();

		kaizinCardSortMethodList.Add(KaizinCardSortMethod.LvDesOrder);		//. 레벨 순. (내림)
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.LvAscOrder);			//. 레벨 순. (오름)
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.KaizinType);			//. 속성 순.
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.RarityDesOrder);		//. 레어도 순. (내림)
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.RarityAscOrder);		//. 레어도 순. (오름)
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.OffenseDesOrder);    //. 오펜스 순.
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.GutsAscOrder);       //. 가드 순,
		kaizinCardSortMethodList.Add(KaizinCardSortMethod.AcquireTime);		//. 획득 순.
		// The sort options are handed over in the order added; offense is offered only descending
		// and guts only ascending.
		InitSortUi(kaizinCardSortMethodList);
	}

	//.
	protected override void InitEventHandler()
	{
		// After the base handlers, the click slot on CvEventMgr is assigned with =, so it replaces
		// whatever handler that slot held rather than adding to it.
		base.InitEventHandler();

		//. 선택 이비트.
		CvEventMgr.HandleClickEvolveBaseCardSelectEvent = HandleClickEvolveBaseCardSelectEvent;
	}

	//. Ui 이동후 활성화 함수.
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		_uiData = uiData as EvolveBaseCardSelectUiData;

		// The back button has no scene controller of its own; it gets the one in the UI data here,
		// and both its click and the Escape key depend on this having run.
		_backBtCtrl._kaizinCardEnhanceSceneUiCtrl = _uiData._kaizinCardEnhanceSceneUiCtrl;

		//. 카이진 카드 목록 요청 패킷 발송.
		ClCvEventMgr.SendReqKaizinCardListEvent(HandleResKaizinCardListEvent);
	}

	//. 카이진 카드 UI 목록 갱신.
	public override void UpdateKaizinCardThumbUiList(int kaizinCardDataCvCount)
	{
		//. 페이지에서 표시하는 인덱스.
		var startIndex = _maxSlotCount * _curPage;
		// Example: with 8 slots on page 2, the page covers indexes 16 to 23; if only 20 cards
		// exist, endIndex is clamped to 20 below.
		var endIndex = startIndex + _maxSlotCount;

		if (endIndex >= kaizinCardDataCvCount)
		{
			endIndex = kaizinCardDataCvCount;
		}

		var itemIndex = 0;

		// Fills slots from 0 upward, one per card on the page; each slot is reset by Init before
		// it is shown.
		for (; startIndex < endIndex; startIndex++)
		{
			var evolveBaseCardThumbUiCtrl = _kaizinCardItemListUi[itemIndex].GetComponent<EvolveBaseCardThumbUiCtrl>();
			evolveBaseCardThumbUiCtrl.Init();

			if (startIndex < kaizinCardDataCvCount)
			{
				var kaizinCardDataCv = _kaizinCardDataCvList[startIndex];

				evolveBaseCardThumbUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);
			}
			else
			{
				evolveBaseCardThumbUiCtrl.Deactivate();
			}

			itemIndex++;
		}

		// Slots left over after the last card are hidden; in the 20-card example, slots 0 to 3
		// show cards 16 to 19 and slots 4 to 7 are hidden.
		for (; itemIndex < _maxSlotCount; itemIndex++)
		{
			var evolveBaseCardThumbUiCtrl = _kaizinCardItemListUi[itemIndex].GetComponent<EvolveBaseCardThumbUiCtrl>();
			evolveBaseCardThumbUiCtrl.Deactivate();
		}
	}

	//. 초기화.
	public override void Reset()
	{
		// Drops the card remembered from the last click, so the popup callbacks have nothing to
		// act on until the next click.
		base.Reset();

		//.
		_clickedKaizinCardDataCv = null;
	}

	//.
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		// Moves back only when the root controller allows an Escape move at this moment.
		if (GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			_backBtCtrl.MoveKaizinCardEvolvSceneUi();
		}
	}

	//.
	private void HandleClickEvolveBaseCardSelectEvent(EventArgs eventArgs)
	{
		var clickEvolveBaseCardSelectEventArgs = eventArgs as CvEventMgr.ClickEvolveBaseCardSelectEventArgs;

		//.
		_clickedKaizinCardDataCv = clickEvolveBaseCardSelectEventArgs._kaizinCardDataCv;

		//.
		var btDataList = new List<BtData>();
		// Only the first two buttons carry callbacks; close has none.
		btDataList.Add(new BtData("select_base_card", ClickSelectBtCb, true));
		btDataList.Add(new BtData("activate_detail_info", ClickDetailInfoBtCb, true));
		btDataList.Add(new BtData("close"));

		//.
		PopUpUiData popUpUiData = new KaizinCardSimpleInfoUiData(UiId.PopUpUi_KaizinCardSimpleInfoUi, _clickedKaizinCardDataCv, btDataList);

		//.
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}

	//. 정렬.
	public override void Sort(KaizinCardSortMethod kaizinCardSortMethod)
	{
		base.Sort(kaizinCardSortMethod);

		// After the base sort, cards at maximum rarity are moved to the end; each group keeps its
		// sorted order.
		MaxRarityCardBackSort();
	}

	//. Max랭크 카드 뒤로 보내기.
	private void MaxRarityCardBackSort()
	{
		//.
		var tempMaxRarityCardDataCvList = new List<KaizinCardDataCv>();
		var tempExcludeMaxRarityCardDataCvList = new List<KaizinCardDataCv>();

		// Splits by the database rarity of each card's id. Example: A(max), B, C(max), D becomes
		// B, D, A, C.
		foreach (var curKaizinCardDataCv in _kaizinCardDataCvList)
		{
			var kaizinCardDataDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData(curKaizinCardDataCv._id);

			if (kaizinCardDataDb.rarityType == kaizinCardDataDb.maxRarityType)
			{
				tempMaxRarityCardDataCvList.Add(curKaizinCardDataCv);
			}
			else
			{
				tempExcludeMaxRarityCardDataCvList.Add(curKaizinCardDataCv);
			}
		}

		//.
		if (tempMaxRarityCardDataCvList.Count > 0)
		{
            //. 원본 List에 조작을 하면 다른 곳에도 영향이 가서 새로 List를 생성 및 조작 후 List 교체
            var handleBaseCardDataCvList = new List<KaizinCardDataCv>();
			handleBaseCardDataCvList.AddRange(tempExcludeMaxRarityCardDataCvList);

			//.
			handleBaseCardDataCvList.AddRange(tempMaxRarityCardDataCvList);

			// The field is pointed at the new list instead of the old list being changed; when no
			// card is at maximum rarity, the list is left as it was.
			_kaizinCardDataCvList = handleBaseCardDataCvList;
		}
	}

	//.
	private void ClickSelectBtCb()
	{
		// Sends the card remembered from the last thumbnail click as the chosen base card.
		CvEventMgr.SendSelectEvolveBaseCardEvent(new CvEventMgr.SelectEvolveBaseCardEventArgs(_clickedKaizinCardDataCv));
	}

	private void ClickDetailInfoBtCb()
	{
		// Opens the detail popup for the remembered card in the current scene's UI.
		PopUpUiData popUpUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, _clickedKaizinCardDataCv, null, false, true);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}
}

//.
public class EvolveBaseCardSelectUiData : IUiData
{
	/// <summary>
	/// The scene controller this screen and its back button use to move between UIs.
	/// </summary>
	public KaizinCardEnhanceSceneUiCtrl _kaizinCardEnhanceSceneUiCtrl;

	//.
	public EvolveBaseCardSelectUiData(KaizinCardEnhanceSceneUiCtrl kaizinCardEnhanceSceneUiCtrl)
	{
		_kaizinCardEnhanceSceneUiCtrl = kaizinCardEnhanceSceneUiCtrl;
	}
}

//. 뒤로가기 단순 처리.
public class EvolveBaseCardSelectUi_BackBtCtrl : UiCtrl
{
	public KaizinCardEnhanceSceneUiCtrl _kaizinCardEnhanceSceneUiCtrl;

	//. 버튼 클릭했을 경우.
	private void OnClick()
	{
		MoveKaizinCardEvolvSceneUi();
	}

	//.
	public void MoveKaizinCardEvolvSceneUi()
	{
		// Moves to the evolve UI, passing new UI data that wraps the same scene controller.
		_kaizinCardEnhanceSceneUiCtrl.MoveUi(UiId.KaizinCardEnhanceSceneUi_KaizinCardEvolveUi, new KaizinCardEvolveUiData(_kaizinCardEnhanceSceneUiCtrl));
	}
}
