/*
 * Handles the card-upgrade requests raised by the view: enhancing, evolving, extending level,
 * enhancing skill, training a socket and equipping a part into a socket, plus local searches for
 * evolution and level-extension materials. InitHandler registers each private handler on
 * ClCvEventMgr. Each upgrade handler fills a parameter object, posts it to a player-scoped
 * endpoint through ClientResource.Post, and in the response callback applies the returned changes
 * to the client managers. It then sends the matching response event and a money-use tracking
 * event. The two search handlers read only local managers and database tables, and they reply at
 * once through the response event built from the request's callback.
 */
using System.Collections.Generic;
using JsonFx.Json;
using CSEntity = Entity;

public class KaizinCardEnhanceScene : Scene
{
    public KaizinCardEnhanceScene(ClientLogic clientLogic) : base(clientLogic, SceneId.KaizinCardEnhanceScene)
    {
    }

    public override void Init()
    {
        base.Init();
    }

    public override void InitHandler()
    {
        base.InitHandler();

        // Plain assignment, so each slot holds only this scene's handler until something else
        // assigns it again.
        ClCvEventMgr.HandleReqEnhancedKaizinCardEvent = new EventHandlerWithArgs(HandleReqEnhancedKaizinCardEvent);
        ClCvEventMgr.HandleReqEvolveKaizinCardEvent = new EventHandlerWithArgs(HandleReqEvolveKaizinCardEvent);
        ClCvEventMgr.HandleSearchEvolveMaterialsEvent = new EventHandlerWithArgs(HandleSearchEvolveMaterialsEvent);
        ClCvEventMgr.HandleReqSearchExtendLvMaterialsEvent = new EventHandlerWithArgs(HandleReqSearchExtendLvMaterialsEvent);
        ClCvEventMgr.HandleReqExtendLvKaizinCardEvent = new EventHandlerWithArgs(HandleReqExtendLvKaizinCardEvent);
        ClCvEventMgr.HandleReqEnhanceKaizinSkillEvent = new EventHandlerWithArgs(HandleReqEnhanceKaizinSkillEvent);
        ClCvEventMgr.HandleReqTrainingKaizinCardEvent = new EventHandlerWithArgs(HandleReqTrainingKaizinCardEvent);
        ClCvEventMgr.HandleReqEquipPartsToKaizinSockEvent = new EventHandlerWithArgs(HandleReqEquipPartsToKaizinSockEvent);
    }
    
    /// <summary>
    /// Enhancement request: if the player has enough money, the base card and material numbers are
    /// posted. The reply pairs the card's level from before the request with the card data read
    /// again after the reply is applied.
    /// </summary>
    private void HandleReqEnhancedKaizinCardEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqEnhancedKaizinCardEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqEnhancedKaizinCardEventArgs;

        KaizinCard kaizinCard = _clientLogic._kaizinCardMgr.GetKaizinCard(reqArgs._baseKaizinCardNo);

        // Read before posting so the response can report the level from before the server result
        // is applied.
        int prevCardLv = kaizinCard.GetKaizinCardDataCv().GetLv();

        long ownMoney = _clientLogic._player._money;

        // Strictly greater fails, so equal money passes: with 400 owned, a cost of 500 sends a
        // failure response with null card data and no request, while a cost of 400 proceeds.
        if (reqArgs._requiredMoney > ownMoney)
        {
            ClCvEventMgr.SendResEnhancedKaizinCardEvent(new ClCvEventMgr.ResEnhancedKaizinCardEventArgs(null, prevCardLv, false));

            return;
        }

        Entity.EnhanceItemParam p = new Entity.EnhanceItemParam();
        p.baseCard = reqArgs._baseKaizinCardNo;
        p.matCards = reqArgs._materialKaizinCardNoList;

        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/items/enhance", _clientLogic._accountClData._playerId),
            p,
            (Response res) =>
            {
                CSEntity.UnifiedChanged r = JsonReader.Deserialize<CSEntity.UnifiedChanged>(res.recvString);

                // Shared changes are applied first; the consumed material cards are then removed
                // from the card manager.
                _clientLogic.UpdateUnifiedChanged(r);

                _clientLogic._kaizinCardMgr.DeleteKaizinCards(r.removedItems);

                // Looked up again by number after the updates, so the view gets the card's state
                // after the server reply.
                KaizinCardDataCv changedBaseCardDataCv = _clientLogic._kaizinCardMgr.GetKaizinCardDataCv(reqArgs._baseKaizinCardNo);

                ClCvEventMgr.SendResEnhancedKaizinCardEvent(new ClCvEventMgr.ResEnhancedKaizinCardEventArgs(changedBaseCardDataCv, prevCardLv, true));

                CommonFunc.SendAdStoreAppTrackingUseMoneyEvent();
            }
        );
    }

    /// <summary>
    /// Evolution request: the money check happens before anything is built. On success it posts the
    /// base card and three material slots, each capped by the recipe's count for that slot. Without
    /// enough money it shows an error popup instead.
    /// </summary>
    private void HandleReqEvolveKaizinCardEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqEvolveKaizinCardEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqEvolveKaizinCardEventArgs;

        long needMoney = reqArgs._reqMoney;

        // Money equal to the cost is enough; for example, 1000 owned against a cost of 1000
        // proceeds.
        bool isValidMove = (_clientLogic._player._money >= needMoney) ? true : false;

        if (isValidMove == true)
        {
            EvolveSelectedCardData EvolveSelectedCardData = reqArgs._evolveSelectedCardData;

            KaizinCardDataCv evolvingBaseCardDataCv = EvolveSelectedCardData._evolveBaseCardDataCv;

            // The recipe is found through the base card's evolutionId in the card table, then
            // looked up in the evolution table.
            KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(evolvingBaseCardDataCv._id);

            EvolutionDbData evolutionDbData = EvolutionDbMgr.Instance.GetEvolutionDbData(kaizinCardDbData.evolutionId);

            CSEntity.EvolveItemParam2 p = new CSEntity.EvolveItemParam2();
            p.txNo = _clientLogic._txNo;
            p.baseCard = EvolveSelectedCardData._evolveBaseCardDataCv._no;
            p.mat1Cards = new List<long>();
            p.mat2Cards = new List<long>();
            p.mat3Cards = new List<long>();

            // Slot 1 takes kaizin cards first and then parts cards, stopping at matCnt1. With
            // matCnt1 = 3, two kaizin cards and two parts give both kaizin cards and the first
            // part, and the second part is dropped.
            foreach (KaizinCardDataCv kaizinCardDataCv in EvolveSelectedCardData._mat1KaizinList)
            {
                if (p.mat1Cards.Count < evolutionDbData.matCnt1)
                {
                    p.mat1Cards.Add(kaizinCardDataCv._no);
                }
            }

            foreach (PartsCardDataCv partsCardDataCv in EvolveSelectedCardData._mat1PartsList)
            {
                if (p.mat1Cards.Count < evolutionDbData.matCnt1)
                {
                    p.mat1Cards.Add(partsCardDataCv._no);
                }
            }

            // With the master evolve item flag set, slot 2 carries only the recipe's reqNormId.
            // The selected slot-2 lists and matCnt2 are not used in that case.
            if (EvolveSelectedCardData._isMasterEvolveItem2 == true)
            {
                p.mat2Cards.Add(evolutionDbData.reqNormId);
            }
            else
            {
                // Same kaizin-then-parts filling as slot 1, capped at matCnt2.
                foreach (KaizinCardDataCv kaizinCardDataCv in EvolveSelectedCardData._mat2KaizinList)
                {
                    if (p.mat2Cards.Count < evolutionDbData.matCnt2)
                    {
                        p.mat2Cards.Add(kaizinCardDataCv._no);
                    }
                }

                foreach (PartsCardDataCv partsCardDataCv in EvolveSelectedCardData._mat2PartsList)
                {
                    if (p.mat2Cards.Count < evolutionDbData.matCnt2)
                    {
                        p.mat2Cards.Add(partsCardDataCv._no);
                    }
                }
            }

            // Same rule as slot 2: with the flag set, slot 3 holds reqNormId instead of the
            // selected cards.
            if (EvolveSelectedCardData._isMasterEvolveItem3 == true)
            {
                p.mat3Cards.Add(evolutionDbData.reqNormId);
            }
            else
            {
                foreach (KaizinCardDataCv kaizinCardDataCv in EvolveSelectedCardData._mat3KaizinList)
                {
                    if (p.mat3Cards.Count < evolutionDbData.matCnt3)
                    {
                        p.mat3Cards.Add(kaizinCardDataCv._no);
                    }
                }

                foreach (PartsCardDataCv partsCardDataCv in EvolveSelectedCardData._mat3PartsList)
                {
                    if (p.mat3Cards.Count < evolutionDbData.matCnt3)
                    {
                        p.mat3Cards.Add(partsCardDataCv._no);
                    }
                }
            }

            ClientResource.Post(
                ClientResource.GetUri("/players/{0}/items/evolve2", _clientLogic._accountClData._playerId),
                p,
                (Response res) =>
                {
                    // On an error reply nothing is applied and no response event is sent to the
                    // view.
                    if (res.HasError() == false)
                    {
                        CSEntity.UnifiedChanged r = JsonReader.Deserialize<CSEntity.UnifiedChanged>(res.recvString);

                        // Money and card album are set directly from the reply here rather than
                        // through UpdateUnifiedChanged.
                        _clientLogic._player._money = r.money.now;
                        _clientLogic._cardAlbumMgr.UpdateUnifiedChanged(r.cardAlbum);

                        // Ends up as the data of the last modified card in the reply, or null when
                        // the reply lists none.
                        KaizinCardDataCv appliedKaizinCardDataCv = null;
                        if (r.modifiedItems.kaizinCards != null)
                        {
                            foreach (Entity.KaizinCard kaizinCard in r.modifiedItems.kaizinCards)
                            {
                                // Each modified card is fetched by its number and overwritten in
                                // place with the server's entity before its data is read.
                                KaizinCard baseKaizinCard = _clientLogic._kaizinCardMgr.GetKaizinCard(kaizinCard.itemNo);
                                baseKaizinCard.ModifiedEntityKaizinCard(kaizinCard);
                                appliedKaizinCardDataCv = baseKaizinCard.GetKaizinCardDataCv();
                            }
                        }

                        if (r.removedItems != null)
                        {
                            // A removed number may belong to either a kaizin card or a parts card,
                            // because the material slots mix both. Each number is therefore
                            // checked against both managers and deleted wherever it is found.
                            foreach (long kaizinCardNo in r.removedItems)
                            {
                                if (_clientLogic._kaizinCardMgr.Contains(kaizinCardNo) == true)
                                {
                                    _clientLogic._kaizinCardMgr.DeleteKaizinCard(kaizinCardNo);
                                }

                                if (_clientLogic._partsCardMgr.Contains(kaizinCardNo) == true)
                                {
                                    _clientLogic._partsCardMgr.DeletePartsCard(kaizinCardNo);
                                }
                            }
                        }

                        if (r.normalItemStacks != null)
                        {
                            // Normal item stacks are refreshed together with their activity status
                            // only when the reply includes stacks.
                            _clientLogic._normalItemMgr.UpdateNormalItems(r.normalItemStacks, r.itemActivityStatus);
                        }

                        // Sends the base card data captured before posting along with the applied
                        // data, so the view can compare before and after.
                        ClCvEventMgr.SendResEvolveKaizinCardEvent(new ClCvEventMgr.ResEvolveKaizinCardEventArgs(evolvingBaseCardDataCv, appliedKaizinCardDataCv));

                        CommonFunc.SendAdStoreAppTrackingUseMoneyEvent();
                    }
                }
            );
        }
        else
        {
            // No request is sent when money is short.
            ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.NotEnoughMoney);
        }
    }

    /// <summary>
    /// Answers a material search for evolution from local data. An evolutionId of -1 means no
    /// recipe, so _hasNoRecipe is set and the material lists stay as the response was created.
    /// Otherwise each of the three slots is filled through GetEvolveMaterials.
    /// </summary>
    private void HandleSearchEvolveMaterialsEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.SearchEvolveMaterialsEventArgs searchArgs = eventArgs as ClCvEventMgr.SearchEvolveMaterialsEventArgs;

        int baseKaizinCardId = searchArgs._baseCardId;

        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(baseKaizinCardId);

        EvolutionDbData evolutionDbData = null;

        if(kaizinCardDbData.evolutionId != -1)
        {
            evolutionDbData = EvolutionDbMgr.Instance.GetEvolutionDbData(kaizinCardDbData.evolutionId);
        }

        // The request's callback travels in the response so the reply reaches the caller that
        // asked.
        ClCvEventMgr.ResSearchEvolveMaterialsEventArgs rewq = new ClCvEventMgr.ResSearchEvolveMaterialsEventArgs(searchArgs._cb);

        if (evolutionDbData != null)
        {
            int baseCardId = searchArgs._baseCardId;
            long baseCardNo = searchArgs._baseCardNo;
            int materialId = evolutionDbData.matId1;
            
            // Each call fills that slot's kaizin and parts lists, may set the slot's normal-item
            // id through ref, and returns the slot's availability status.
            rewq._mat1_AllEquippedOrLinkedOrLock = GetEvolveMaterials(baseCardId, baseCardNo, materialId, rewq._mat1KaizinList, rewq._mat1PartsList, ref rewq._mat1NormItemId);

            materialId = evolutionDbData.matId2;
            rewq._mat2_AllEquippedOrLinkedOrLock = GetEvolveMaterials(baseCardId, baseCardNo, materialId, rewq._mat2KaizinList, rewq._mat2PartsList, ref rewq._mat2NormItemId);


            materialId = evolutionDbData.matId3;
            rewq._mat3_AllEquippedOrLinkedOrLock = GetEvolveMaterials(baseCardId, baseCardNo, materialId, rewq._mat3KaizinList, rewq._mat3PartsList, ref rewq._mat3NormItemId);

            rewq._masterEvolveItemId = evolutionDbData.reqNormId;

            // The owned count of the master evolve item is only fetched when the recipe names one;
            // otherwise the field keeps the response's default.
            if (evolutionDbData.reqNormId != -1)
            {
                rewq._curMasterEvolveItemCount = _clientLogic._normalItemMgr.GetItemCount(evolutionDbData.reqNormId);
            }

            rewq._hasNoRecipe = false;
        }
        else
        {
            rewq._hasNoRecipe = true;
        }

        ClCvEventMgr.SendResSearchEvolveMaterialsEvent(rewq);
    }

    /// <summary>
    /// Sorts the player's copies of one material into the output lists and reports why a slot may
    /// have nothing usable. A materialId of -1 stands for the base card's own id. The item category
    /// of the id picks the branch: a normal item only sets matNormItemId. Kaizin and parts cards
    /// add every usable copy to the matching output list. Any other category returns CanEvolve and
    /// touches nothing.
    /// </summary>
    MatCardStatus GetEvolveMaterials(int baseCardId, long baseCardNo, int materialId, List<KaizinCardDataCv> matKaizinCardDataCvList, List<PartsCardDataCv> matPartsCardDataCvList, ref int matNormItemId)
    {
        // These lists exist only to choose the status returned when no copy is usable.
        List<KaizinCardDataCv> lockedMatchedKaizinCardDataCvList = new List<KaizinCardDataCv>();
        List<KaizinCardDataCv> notLockedMatchedKaizinCardDataCvList = new List<KaizinCardDataCv>();
        List<PartsCardDataCv> equippedMatchedPartsCardDataCvList = new List<PartsCardDataCv>();

        if (materialId == -1)
        {
            materialId = baseCardId;
        }

        if (ClientCommonFunc.GetItemCategoryType(materialId) == CommonDefine.ItemCategoryType.NormalItem)
        {
            matNormItemId = materialId;
        }
        else if (ClientCommonFunc.GetItemCategoryType(materialId) == CommonDefine.ItemCategoryType.KaizinCard)
        {
            // All copies of the material id are gathered, then split into usable, locked and
            // otherwise blocked.
            List<KaizinCardDataCv> validMatchedKaizinCardDataCvList = new List<KaizinCardDataCv>();
            _clientLogic._kaizinCardMgr.GetKaizinCardList(materialId, validMatchedKaizinCardDataCvList);

            foreach (KaizinCardDataCv kaizinCardDataCv in validMatchedKaizinCardDataCvList)     // 해당 하는 카드 유형중에(베이스 id 는 같아도 강화로 인하여 값들을 다르다.)
            {
                if (kaizinCardDataCv._no == baseCardNo)     // 본인은 제외한다.
                {
                    continue;
                }
                else if ((kaizinCardDataCv._isEquipped == false) && (kaizinCardDataCv._isLinkedByDeck == false) && (kaizinCardDataCv._isLock == false) && (kaizinCardDataCv._supporterType == SupporterType.None) && (kaizinCardDataCv._lockType == KaizinCardLockType.None))
                {
                    matKaizinCardDataCvList.Add(kaizinCardDataCv);
                }
                else if(kaizinCardDataCv._isLock == true)
                {
                    lockedMatchedKaizinCardDataCvList.Add(kaizinCardDataCv);
                }
                else    // 그 외에 이유 (장착,덱,)
                {
                    // Holds copies blocked only by equipping, deck linking, supporter type or lock
                    // type while _isLock is false.
                    notLockedMatchedKaizinCardDataCvList.Add(kaizinCardDataCv);
                }

                // Runs after each candidate, so the usable list stays in ascending _accCal order;
                // copies with equal _accCal keep no guaranteed order.
                matKaizinCardDataCvList.Sort(delegate (KaizinCardDataCv left, KaizinCardDataCv right)
                {
                    if (left._accCal < right._accCal)
                    {
                        return -1;
                    }
                    else if (left._accCal > right._accCal)
                    {
                        return 1;
                    }

                    return 0;
                });
            }

            MatCardStatus matCardStatus = MatCardStatus.CanEvolve;
            
            if (matKaizinCardDataCvList.Count == 0) // 출력가능한 재료가 0개라면
            {
                // Blocked-but-unlocked copies take priority. For example, zero usable, one
                // equipped and two locked copies give EquipedOrLinked rather than Locked.
                if(notLockedMatchedKaizinCardDataCvList.Count>0)
                {
                    matCardStatus = MatCardStatus.EquipedOrLinked;
                }
                else if(lockedMatchedKaizinCardDataCvList.Count>0)  // 잠기것들이라면
                {
                    matCardStatus = MatCardStatus.Locked;
                }
                else
                {
                    // Reached when the player owns no copy other than the base card, so an empty
                    // list still reports CanEvolve.
                    matCardStatus = MatCardStatus.CanEvolve;
                }
            }

            return matCardStatus;
        }
        else if (ClientCommonFunc.GetItemCategoryType(materialId) == CommonDefine.ItemCategoryType.PartsCard)
        {
            List<PartsCardDataCv> validMatchedPartsCardDataCvList = new List<PartsCardDataCv>();
            _clientLogic._partsCardMgr.GetPartsCardList(materialId, validMatchedPartsCardDataCvList);

            foreach (PartsCardDataCv partsCardDataCv in validMatchedPartsCardDataCvList)
            {
                // For parts only the equipped flag matters; every unequipped copy is usable.
                if (partsCardDataCv._isEquipped == false)
                {
                    matPartsCardDataCvList.Add(partsCardDataCv);
                }
                else
                {
                    equippedMatchedPartsCardDataCvList.Add(partsCardDataCv);
                }
            }

            MatCardStatus matCardStatus = MatCardStatus.CanEvolve;

            // EquipedOrLinked only when every copy is equipped. Two equipped and none free gives
            // EquipedOrLinked, while two equipped and one free gives CanEvolve.
            if (equippedMatchedPartsCardDataCvList.Count > 0)
            {
                if(matPartsCardDataCvList.Count == 0)
                    matCardStatus = MatCardStatus.EquipedOrLinked;
                else
                    matCardStatus = MatCardStatus.CanEvolve;
            }
            else
            {
                matCardStatus = MatCardStatus.CanEvolve;
            }

            return matCardStatus;
        }

        // Reached for any category that is not a normal item, kaizin card or parts card.
        return MatCardStatus.CanEvolve;
    }

    /// <summary>
    /// Answers the level-extension material search with at most one usable copy of the base card.
    /// It uses the same usability test as evolution and excludes the base card itself.
    /// </summary>
    private void HandleReqSearchExtendLvMaterialsEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqSearchExtendLvMaterialsEventArgs searchExtendLv = eventArgs as ClCvEventMgr.ReqSearchExtendLvMaterialsEventArgs;

        ClCvEventMgr.ResSearchExtendLvMaterialsEventArgs resExtendLv = new ClCvEventMgr.ResSearchExtendLvMaterialsEventArgs(searchExtendLv._cb);

        long baseCardId = searchExtendLv._baseCardId;
        long baseCardNo = searchExtendLv._baseCardNo;

        List<KaizinCardDataCv> cardList = new List<KaizinCardDataCv>();
        // The id arrives as a long and is narrowed to int for the manager lookup.
        _clientLogic._kaizinCardMgr.GetKaizinCardList((int)baseCardId, cardList);

        // Picks at most one material: the first other copy of the same card id that is free to
        // use.
        foreach (KaizinCardDataCv card in cardList)
        {
            if (card._no != baseCardNo)     // 본인 카드 번호 다르면
            {
                // Same usability test as evolution materials: not equipped, not deck-linked, not
                // locked, no supporter type and no lock type.
                if (card._isEquipped == false && card._isLinkedByDeck == false && card._isLock == false && (card._supporterType == SupporterType.None) && (card._lockType == KaizinCardLockType.None))
                {
                    resExtendLv._materialKaizinList1.Add(card);

                    break;
                }
            }
        }

        // Required count and recipe flag are set the same way whether or not a copy was found, so
        // the list may be empty.
        resExtendLv._materialReqCount1 = 1;
        resExtendLv._hasNoRecipe = false;

        ClCvEventMgr.SendResSearchExtendLvMaterialsEvent(resExtendLv);
    }

    /// <summary>
    /// Level extension: after the same money check as evolution, it posts the base card and every
    /// selected material number with no cap. On a successful reply it applies the changes, removes
    /// consumed cards and sends before-and-after data.
    /// </summary>
    private void HandleReqExtendLvKaizinCardEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqExtendLvKaizinCardEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqExtendLvKaizinCardEventArgs;

        long needMoney = reqArgs._reqMoney;

        bool isValidMove = (_clientLogic._player._money >= needMoney) ? true : false;

        if(isValidMove == true)
        {
            ExtendLvSelectedCardData selectedCardData = reqArgs._selectedCardData;

            KaizinCardDataCv extendingBaseCardDataCv = selectedCardData._baseCardDataCv;

            CSEntity.EnhanceItemParam p = new CSEntity.EnhanceItemParam();
            p.baseCard = selectedCardData._baseCardDataCv._no;
            p.matCards = new List<long>();
            foreach (KaizinCardDataCv kaizinCardDataCv in selectedCardData._materialKaizinList)
            {
                p.matCards.Add(kaizinCardDataCv._no);
            }

            ClientResource.Post(
                ClientResource.GetUri("/players/{0}/items/extendLevel", _clientLogic._accountClData._playerId),
                p,
                (Response res) =>
                {
                    if (res.HasError() == false)
                    {
                        ////////////////////////////////////////////////////////////
                        // UpdateUnifieldCharged

                        CSEntity.UnifiedChanged r = JsonReader.Deserialize<CSEntity.UnifiedChanged>(res.recvString);
                        
                        // Shared changes are applied before the removed cards are deleted and the
                        // modified cards are refreshed.
                        _clientLogic.UpdateUnifiedChanged(r);

                        _clientLogic._kaizinCardMgr.DeleteKaizinCards(r.removedItems);

                        // Ends up as the last modified card's data, or null if the reply modifies
                        // none.
                        KaizinCardDataCv appliedKaizinCardDataCv = null;
                        if (r.modifiedItems.kaizinCards != null)
                        {
                            foreach (Entity.KaizinCard kaizinCard in r.modifiedItems.kaizinCards)
                            {
                                KaizinCard baseKaizinCard = _clientLogic._kaizinCardMgr.GetKaizinCard(kaizinCard.itemNo);
                                // The local card is overwritten with the server's entity before
                                // its data is read for the response.
                                baseKaizinCard.ModifiedEntityKaizinCard(kaizinCard);
                                appliedKaizinCardDataCv = baseKaizinCard.GetKaizinCardDataCv();
                            }
                        }

                        // The pre-request base data captured before posting is sent along with the
                        // applied data.
                        ClCvEventMgr.SendResExtendLvKaizinCardEvent(new ClCvEventMgr.ResExtendLvKaizinCardEventArgs(extendingBaseCardDataCv, appliedKaizinCardDataCv));

                        CommonFunc.SendAdStoreAppTrackingUseMoneyEvent();
                    }
                }
            );
        }
        else
        {
            ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.NotEnoughMoney);
        }
    }

    /// <summary>
    /// Skill enhancement has no local money check. It posts the base card and the stat-protector
    /// choice as useMemoryItem, and the reply wraps the shared changes with a success type.
    /// </summary>
    private void HandleReqEnhanceKaizinSkillEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqEnhanceKaizinSkillEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqEnhanceKaizinSkillEventArgs;

        KaizinCardDataCv baseCardDataCv = reqArgs._baseCardDataCv;
        
        CSEntity.EnhanceSkillParam p = new CSEntity.EnhanceSkillParam();
        p.baseCard = baseCardDataCv._no;
        p.useMemoryItem = reqArgs._useStatProtector;

        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/items/enhanceSkill", _clientLogic._accountClData._playerId),
            p,
            (Response res) =>
            {
                CSEntity.EnhanceSkillResult r = JsonReader.Deserialize<CSEntity.EnhanceSkillResult>(res.recvString);

                ////////////////////////////////////////////////////////////
                // UpdateUnifieldCharged

                _clientLogic.UpdateUnifiedChanged(r.uc);

                KaizinCardDataCv appliedKaizinCardDataCv = null;
                // When the reply carries no modified cards, the base data captured before the
                // request is sent as the applied data too.
                if (r.uc.modifiedItems != null && r.uc.modifiedItems.kaizinCards != null)
                {
                    foreach (Entity.KaizinCard kaizinCard in r.uc.modifiedItems.kaizinCards)
                    {
                        // Looked up after the shared update; with several modified cards, the last
                        // one wins.
                        appliedKaizinCardDataCv = _clientLogic._kaizinCardMgr.GetKaizinCardDataCv(kaizinCard.itemNo);
                    }
                }
                else
                {
                    appliedKaizinCardDataCv = baseCardDataCv;
                }

                // The success type from the reply is passed through so the view can tell the
                // outcomes apart.
                ClCvEventMgr.SendResEnhanceKaizinSkillEvent(new ClCvEventMgr.ResEnhanceKaizinSkillEventArgs(r.successType, baseCardDataCv, appliedKaizinCardDataCv));

                CommonFunc.SendAdStoreAppTrackingUseMoneyEvent();
            }
        );
    }

    /// <summary>
    /// Socket training posts the base card, the parts cards spent and the slot index. Removed items
    /// are deleted only from the parts manager, then the base card is read back for the response.
    /// </summary>
    private void HandleReqTrainingKaizinCardEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqTrainingKaizinCardEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqTrainingKaizinCardEventArgs;

        Entity.TrainSocketParam p = new Entity.TrainSocketParam();
        p.baseCard = reqArgs._baseKaizinCardNo;
        p.matCards = reqArgs._matPartsCardNoList;
        p.slot = reqArgs._slotIndex;

        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/items/trainSocket", _clientLogic._accountClData._playerId),
            p,
            (Response res) =>
            {
                CSEntity.UnifiedChanged r = JsonReader.Deserialize<CSEntity.UnifiedChanged>(res.recvString);

                ////////////////////////////////////////////////////////////
                // UpdateUnifieldCharged

                _clientLogic.UpdateUnifiedChanged(r);

                // Only parts cards are consumed here, so removed numbers are deleted from the
                // parts manager alone.
                _clientLogic._partsCardMgr.DeletePartsCards(r.removedItems);

                // Read after the shared update so the view gets the trained state.
                KaizinCardDataCv trainedKaizinCardDataCv = _clientLogic._kaizinCardMgr.GetKaizinCardDataCv(reqArgs._baseKaizinCardNo);

                ClCvEventMgr.SendResTrainingKaizinCardEvent(new ClCvEventMgr.ResTrainingKaizinCardEventArgs(trainedKaizinCardDataCv));

                CommonFunc.SendAdStoreAppTrackingUseMoneyEvent();
            }
        );
    }

    /// <summary>
    /// Equips one part into a socket slot of the base card. The request carries the DNA-code option
    /// and the exp-recoder choice, sent as useMemoryItem.
    /// </summary>
    private void HandleReqEquipPartsToKaizinSockEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ReqEquipPartsToKaizinSockEventArgs reqArgs = eventArgs as ClCvEventMgr.ReqEquipPartsToKaizinSockEventArgs;

        Entity.EquipSocketParam p = new Entity.EquipSocketParam();
        p.baseCard = reqArgs._baseKaizinCardNo;
        p.partsCard = reqArgs._matPartsCardNo;
        p.slot = reqArgs._slotIndex;
        p.useDnaCode = reqArgs._useDnaCode;
        p.useMemoryItem = reqArgs._useExpRecoder;

        ClientResource.Post(
            ClientResource.GetUri("/players/{0}/items/equipSocket", _clientLogic._accountClData._playerId),
            p,
            (Response res) =>
            {
                CSEntity.UnifiedChanged r = JsonReader.Deserialize<CSEntity.UnifiedChanged>(res.recvString);

                ////////////////////////////////////////////////////////////
                // UpdateUnifieldCharged

                _clientLogic.UpdateUnifiedChanged(r);

                // Removed numbers are deleted from the parts manager after the shared update.
                _clientLogic._partsCardMgr.DeletePartsCards(r.removedItems);

                // The base card is read again after the update so the view sees the equipped
                // socket.
                KaizinCardDataCv equippedOnKaizinCardDataCv = _clientLogic._kaizinCardMgr.GetKaizinCardDataCv(reqArgs._baseKaizinCardNo);

                ClCvEventMgr.SendResEquipPartsToKaizinSockEvent(new ClCvEventMgr.ResEquipPartsToKaizinSockEventArgs(equippedOnKaizinCardDataCv));

                CommonFunc.SendAdStoreAppTrackingUseMoneyEvent();
            }
        );
    }
}
