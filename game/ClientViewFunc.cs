/*
 * Static helpers for the client view layer, in three groups. The first group is comparison
 * functions that order kaizin cards, parts cards, costumes, agits, normal items, messages and
 * collection entries for list sorting. The second builds caption-based pop-ups from server and
 * client error codes and dispatches them through CvEventMgr. The third is small conversions: rank
 * and server names, reward icons and names, UI id mapping, a custom-base player-id code, and a
 * purchase-window check. Every comparator returns only -1, 0 or 1, and each paired Asc/Des
 * comparator is simply the negation of its partner. Pop-ups are shown either at once through
 * SendActivatePopUpEvent or through SendActivateQueuedPopUpUiEvent. Some helpers first request
 * server data through ClCvEventMgr and build the pop-up or scene move inside the response
 * callback.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using static Entity;

public class ClientViewFunc
{
	private static CallbackType _callRetryRailConnect = null;
	private static EventHandlerWithArgs _cbReturnRetryUi = null;

	private static CallbackType _callConnectRailForwarding = null;
	private static CallbackType _callConnectRailForwardingReturnCurSceneUi = null;

	/// <summary>
	/// Puts the newest acquisitions first, because a smaller _acquiredTime on the left returns 1
	/// and moves left later. For example, left 200 against right 100 falls to the final else,
	/// returns -1 and places left first. Cards with equal times are ordered by _no, so a batch
	/// acquired together still sorts in a fixed order.
	/// </summary>
	public static int CompareKaizinCardByAcquireTime(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		int ret = 0;

		if(left._acquiredTime < right._acquiredTime)
		{
			ret = 1;
		}
		else if(left._acquiredTime
				==
				right._acquiredTime)
		{
			// For equal times the lower _no goes first: _no 3 against 5 returns -1.
			if(left._no > right._no)
			{
				ret = 1;
			}
			else if(left._no == right._no)
			{
				ret = 0;
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}

		return ret;
	}

	/// <summary>
	/// Orders by the kaizinType of each card's DB record, ascending. Ties go to _id ascending and
	/// then _no ascending. Each comparison makes two KaizinCardDbMgr lookups, so a sort of n cards
	/// costs roughly 2·n·log n lookups.
	/// </summary>
	public static int CompareKaizinCardByKaizinType(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		KaizinCardDbData leftDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(left._id);
		KaizinCardDbData rightDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(right._id);
		
		int ret = 0;
		
		// The int casts compare the enum's underlying values, so the order follows the numeric
		// enum values and not the order in which the members are declared.
		if((int)leftDbData.kaizinType > (int)rightDbData.kaizinType)
		{
			ret = 1;
		}
		else if(leftDbData.kaizinType == rightDbData.kaizinType)
		{
			if(left._id > right._id)
			{
				ret = 1;
			}
			else if(left._id == right._id)
			{
				if(left._no > right._no)
				{
					ret = 1;
				}
				else if(left._no < right._no)
				{
					ret = -1;
				}
				else
				{
					
					ret = 0;
				}
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Negating the ascending result reverses every key, the _id and _no tie-breakers included. Two
	/// cards with equal _accCal therefore come out with the higher _id first.
	/// </summary>
	public static int CompareKaizinCardByLvDesOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		return CompareKaizinCardByLvAscOrder(left, right) * -1;
	}
	
	/// <summary>
	/// Orders by _accCal ascending, then _id, then _no. For example, _accCal 10 against 40 returns
	/// -1, so the lower value comes first. With equal _accCal, _id 7 against 3 returns 1.
	/// </summary>
	public static int CompareKaizinCardByLvAscOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		int ret = 0;
		
		if(left._accCal > right._accCal)
		{
			ret = 1;
		}
		else if(left._accCal == right._accCal)
		{
			if(left._id > right._id)
			{
				ret = 1;
			}
			else if(left._id == right._id)
			{
				if(left._no > right._no)
				{
					ret = 1;
				}
				else if(left._no < right._no)
				{
					ret = -1;
				}
				else
				{
					ret = 0;
				}
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Reverses the rarity order, so the highest rarityType comes first and the tie-breakers also
	/// run descending.
	/// </summary>
	public static int CompareKaizinCardByRarityDesOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		return CompareKaizinCardByRarityAscOrder(left, right) * -1;
	}
	
	/// <summary>
	/// Orders by the rarityType of each card's DB record, ascending, with the same _id-then-_no
	/// tie-break as the level comparator. Both DB lookups happen on every call, even when the ids
	/// are equal.
	/// </summary>
	public static int CompareKaizinCardByRarityAscOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		KaizinCardDbData leftData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(left._id);
		KaizinCardDbData rightData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(right._id);
		
		int ret = 0;
		
		if(leftData.rarityType > rightData.rarityType)
		{
			ret = 1;
		}
		else if(leftData.rarityType == rightData.rarityType)
		{
			if(left._id > right._id)
			{
				ret = 1;
			}
			else if(left._id == right._id)
			{
				if(left._no > right._no)
				{
					ret = 1;
				}
				else if(left._no < right._no)
				{
					ret = -1;
				}
				else
				{
					ret = 0;
				}
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Negation of the offense comparator below: the strongest combined attack comes first, and
	/// ties fall to the higher _id and _no.
	/// </summary>
	public static int CompareKaizinCardByOffenseDesOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		return CompareKaizinCardByOffenseAscOrder(left, right) * -1;
	}
	
	/// <summary>
	/// Offense is the card's own attack plus its equipped parts' attack. For example, 120 + 30 =
	/// 150 against 140 + 0 = 140 returns 1, so the 140 card sorts first. Equal totals fall back to
	/// _id and then _no, both ascending.
	/// </summary>
	public static int CompareKaizinCardByOffenseAscOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		int ret = 0;
		
		int leftOffense = left.GetAttackPower() + left.GetEquipPartsAtk();
		int rightOffense = right.GetAttackPower() + right.GetEquipPartsAtk();
		
		if(leftOffense > rightOffense)
		{
			ret = 1;
		}
		else if(leftOffense == rightOffense)
		{
			if(left._id > right._id)
			{
				ret = 1;
			}
			else if(left._id == right._id)
			{
				if(left._no > right._no)
				{
					ret = 1;
				}
				else if(left._no < right._no)
				{
					ret = -1;
				}
				else
				{
					ret = 0;
				}
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Negates the guts comparator below, which puts the larger combined guts first.
	/// </summary>
	public static int CompareKaizinCardByGutsAscOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		return CompareKaizinCardByGutsDesOrder(left, right) * -1;
	}
	
	/// <summary>
	/// Compares own guts plus equipped parts' guts, and a larger left total returns 1. Guts 80
	/// against 60 therefore puts the 60 card first, so the resulting order is ascending. The local
	/// names say offense but hold these guts totals. Ties use _id and then _no, ascending.
	/// </summary>
	public static int CompareKaizinCardByGutsDesOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		int ret = 0;
		
		int leftOffense = left.GetGuts() + left.GetEquipPartsGuts();
		int rightOffense = right.GetGuts() + right.GetEquipPartsGuts();
		
		if(leftOffense > rightOffense)
		{
			ret = 1;
		}
		else if(leftOffense == rightOffense)
		{
			if(left._id > right._id)
			{
				ret = 1;
			}
			else if(left._id == right._id)
			{
				if(left._no > right._no)
				{
					ret = 1;
				}
				else if(left._no < right._no)
				{
					ret = -1;
				}
				else
				{
					ret = 0;
				}
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Negation of the cost comparator below: the cheapest cards come first, and equal costs are
	/// ordered by descending _id and _no.
	/// </summary>
	public static int CompareKaizinCardByCostDesOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		return CompareKaizinCardByCostAscOrder(left, right) * -1;
	}
	
	/// <summary>
	/// A higher _cost on the left returns -1, so expensive cards lead. For example, cost 12 against
	/// 8 puts the 12 first. Only equal costs reach the ascending _id and _no tie-break.
	/// </summary>
	public static int CompareKaizinCardByCostAscOrder(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		int ret = 0;
		
		if(left._cost > right._cost)
		{
			ret = -1;
		}
		else if(left._cost == right._cost)
		{
			if(left._id > right._id)
			{
				ret = 1;
			}
			else if(left._id == right._id)
			{
				if(left._no > right._no)
				{
					ret = 1;
				}
				else if(left._no < right._no)
				{
					ret = -1;
				}
				else
				{
					ret = 0;
				}
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = 1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Orders by GetTotalAtkGuts as floats, highest first: 95.5 against 80 returns -1. Equal totals
	/// need exact float equality, and only then does the ascending _no decide.
	/// </summary>
	public static int CompareKaizinCardByTotalAtkGuts(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		int ret = 0;
		
		float leftTotalAtkGuts = left.GetTotalAtkGuts();
		float rightTotalAtkGuts = right.GetTotalAtkGuts();
		
		if(leftTotalAtkGuts > rightTotalAtkGuts)
		{
			ret = -1;
		}
		else if(leftTotalAtkGuts == rightTotalAtkGuts)
		{
			if(left._no > right._no)
			{
				ret = 1;
			}
			else if(left._no == right._no)
			{
				ret = 0;
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = 1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Locked cards come ahead of unlocked ones. Cards in the same lock state are ordered by
	/// ascending _no, so a locked _no 9 still precedes an unlocked _no 1.
	/// </summary>
	public static int CompareKaizinCardByLock(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		int ret = 0;
		
		if(left._isLock
		   &&
		   !right._isLock)
		{
			ret = -1;
		}
		else if(!left._isLock
		   		&&
		   		right._isLock)
		{
			ret = 1;
		}
		else if(left._isLock == right._isLock)
		{
			if(left._no > right._no)
			{
				ret = 1;
			}
			else if(left._no == right._no)
			{
				ret = 0;
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Sorts by buffActionType of the DB record, ascending. Equal buff types are handed to
	/// CompareKaizinCardByKaizinType, so the full key chain is buffActionType, kaizinType, _id,
	/// _no. An equal-buff comparison therefore performs four DB lookups.
	/// </summary>
	public static int CompareKaizinCardByBuffActionType(KaizinCardDataCv left, KaizinCardDataCv right)
	{
		KaizinCardDbData leftDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(left._id);
		KaizinCardDbData rightDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(right._id);
		
		int ret = 0;
		
		if((int)leftDbData.buffActionType > (int)rightDbData.buffActionType)
		{
			ret = 1;
		}
		else if(leftDbData.buffActionType == rightDbData.buffActionType)
		{
			ret = CompareKaizinCardByKaizinType(left, right);
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}

	/// <summary>
	/// Moves entries whose state is CollectedNotReceivedReward to the front, and orders both groups
	/// internally by ascending _collectionDbId. For example, a NotCollected entry with id 1 still
	/// sorts after a CollectedNotReceivedReward entry with id 9. The four branches cover every pair
	/// of states, so ret stays 0 only for equal ids within a group.
	/// </summary>
	public static int CompareKaizinCardCollectionByRewardTarget(CollectionListItemUiData left,
                                                                CollectionListItemUiData right)
	{
        int ret = 0;

        if (left._kaizinCardCollectionState == KaizinCardCollectionState.CollectedNotReceivedReward
            &&
            right._kaizinCardCollectionState != KaizinCardCollectionState.CollectedNotReceivedReward)
        {
            ret = -1;
        }
        else if(left._kaizinCardCollectionState != KaizinCardCollectionState.CollectedNotReceivedReward
                &&
                right._kaizinCardCollectionState == KaizinCardCollectionState.CollectedNotReceivedReward)
        {
            ret = 1;
        }
        else if(left._kaizinCardCollectionState == KaizinCardCollectionState.CollectedNotReceivedReward
                &&
                right._kaizinCardCollectionState == KaizinCardCollectionState.CollectedNotReceivedReward)
		{
			// Both entries are in the front group, so only the DB id separates them.
			if(left._collectionDbId < right._collectionDbId)
			{
                ret = -1;
			}
			else if(left._collectionDbId > right._collectionDbId)
			{
                ret = 1;
            }
            else
            {
                ret = 0;
            }
        }
        else if (left._kaizinCardCollectionState != KaizinCardCollectionState.CollectedNotReceivedReward
                 &&
                 right._kaizinCardCollectionState != KaizinCardCollectionState.CollectedNotReceivedReward)
        {
            if (left._collectionDbId < right._collectionDbId)
            {
                ret = -1;
            }
            else if (left._collectionDbId > right._collectionDbId)
            {
                ret = 1;
            }
            else
            {
                ret = 0;
            }
        }

        return ret;
	}

    /// <summary>
    /// Uses the same two-group scheme as the reward-target comparator, but the front group is
    /// CollectedAlreadyReceivedReward. Every other state, whether collected or not, shares the back
    /// group ordered by _collectionDbId.
    /// </summary>
    public static int CompareKaizinCardCollectionByRewardReceived(CollectionListItemUiData left,
                                                                CollectionListItemUiData right)
    {
        int ret = 0;

        if (left._kaizinCardCollectionState == KaizinCardCollectionState.CollectedAlreadyReceivedReward
            &&
            right._kaizinCardCollectionState != KaizinCardCollectionState.CollectedAlreadyReceivedReward)
        {
            ret = -1;
        }
        else if (left._kaizinCardCollectionState != KaizinCardCollectionState.CollectedAlreadyReceivedReward
                &&
                right._kaizinCardCollectionState == KaizinCardCollectionState.CollectedAlreadyReceivedReward)
        {
            ret = 1;
        }
        else if (left._kaizinCardCollectionState == KaizinCardCollectionState.CollectedAlreadyReceivedReward
                &&
                right._kaizinCardCollectionState == KaizinCardCollectionState.CollectedAlreadyReceivedReward)
        {
            if (left._collectionDbId < right._collectionDbId)
            {
                ret = -1;
            }
            else if (left._collectionDbId > right._collectionDbId)
            {
                ret = 1;
            }
            else
            {
                ret = 0;
            }
        }
        else if (left._kaizinCardCollectionState != KaizinCardCollectionState.CollectedAlreadyReceivedReward
                 &&
                 right._kaizinCardCollectionState != KaizinCardCollectionState.CollectedAlreadyReceivedReward)
        {
            if (left._collectionDbId < right._collectionDbId)
            {
                ret = -1;
            }
            else if (left._collectionDbId > right._collectionDbId)
            {
                ret = 1;
            }
            else
            {
                ret = 0;
            }
        }

        return ret;
    }

    /// <summary>
    /// Uses the same scheme with NotCollected entries first. Both collected states fall into the
    /// second group and are ordered only by _collectionDbId, never by reward status.
    /// </summary>
    public static int CompareKaizinCardCollectionByNotComplete(CollectionListItemUiData left,
                                                                CollectionListItemUiData right)
    {
        int ret = 0;

        if (left._kaizinCardCollectionState == KaizinCardCollectionState.NotCollected
            &&
            right._kaizinCardCollectionState != KaizinCardCollectionState.NotCollected)
        {
            ret = -1;
        }
        else if (left._kaizinCardCollectionState != KaizinCardCollectionState.NotCollected
                &&
                right._kaizinCardCollectionState == KaizinCardCollectionState.NotCollected)
        {
            ret = 1;
        }
        else if (left._kaizinCardCollectionState == KaizinCardCollectionState.NotCollected
                &&
                right._kaizinCardCollectionState == KaizinCardCollectionState.NotCollected)
        {
            if (left._collectionDbId < right._collectionDbId)
            {
                ret = -1;
            }
            else if (left._collectionDbId > right._collectionDbId)
            {
                ret = 1;
            }
            else
            {
                ret = 0;
            }
        }
        else if (left._kaizinCardCollectionState != KaizinCardCollectionState.NotCollected
                 &&
                 right._kaizinCardCollectionState != KaizinCardCollectionState.NotCollected)
        {
            if (left._collectionDbId < right._collectionDbId)
            {
                ret = -1;
            }
            else if (left._collectionDbId > right._collectionDbId)
            {
                ret = 1;
            }
            else
            {
                ret = 0;
            }
        }

        return ret;
    }
    
    /// <summary>
    /// Parts cards are ordered newest acquisition first, with ties broken by ascending _no,
    /// mirroring the kaizin-card version.
    /// </summary>
    public static int ComparePartsCardByAcquireTime(PartsCardDataCv left, PartsCardDataCv right)
	{
		int ret = 0;
		
		if(left._acquiredTime < right._acquiredTime)
		{
			ret = 1;
		}
		else if(left._acquiredTime
				==
				right._acquiredTime)
		{
			if(left._no > right._no)
			{
				ret = 1;
			}
			else if(left._no == right._no)
			{
				ret = 0;
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Groups cards by GetPartsCategory in ascending order. Within one category the higher
	/// GetPartsCardAbility comes first: ability 50 against 30 in the same category returns -1.
	/// Across categories, ability is ignored.
	/// </summary>
	public static int ComparePartsCardByCategory(PartsCardDataCv left, PartsCardDataCv right)
	{
		int ret = 0;
		
		if(left.GetPartsCategory() == right.GetPartsCategory())
		{
			if(left.GetPartsCardAbility() > right.GetPartsCardAbility())
			{
				ret = -1;
			}
			else if(left.GetPartsCardAbility()
					<
					right.GetPartsCardAbility())
			{
				ret = 1;
			}
			else
			{
				ret = 0;
			}
		}
		else if(left.GetPartsCategory()
				<
				right.GetPartsCategory())
		{
			ret = -1;
		}
		else if(left.GetPartsCategory()
				>
				right.GetPartsCategory())
		{
			ret = 1;
		}
		else
		{
			ret = 0;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Produces exactly the same ordering as ComparePartsCardByCategory: categories ascending, and
	/// higher ability first within a category.
	/// </summary>
	public static int ComparePartsCardByOffenseFirst(PartsCardDataCv left, PartsCardDataCv right)
	{
		int ret = 0;
		
		if(left.GetPartsCategory() == right.GetPartsCategory())
		{
			if(left.GetPartsCardAbility() > right.GetPartsCardAbility())
			{
				ret = -1;
			}
			else if(left.GetPartsCardAbility()
					<
					right.GetPartsCardAbility())
			{
				ret = 1;
			}
			else
			{
				ret = 0;
			}
		}
		else if(left.GetPartsCategory()
				<
				right.GetPartsCategory())
		{
			ret = -1;
		}
		else if(left.GetPartsCategory()
				>
				right.GetPartsCategory())
		{
			ret = 1;
		}
		else
		{
			ret = 0;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Within a category the higher ability comes first. Across categories, an Armor card always
	/// precedes a non-Armor card, so Armor at ability 10 beats a non-Armor card at 90. Two
	/// different non-Armor categories are ranked by ability alone, higher first, so those
	/// categories interleave.
	/// </summary>
	public static int ComparePartsCardByDefenseFirst(PartsCardDataCv left, PartsCardDataCv right)
	{
		int ret = 0;
		
		if(left.GetPartsCategory() == right.GetPartsCategory())
		{
			if(left.GetPartsCardAbility() > right.GetPartsCardAbility()) 
			{
				ret = -1;
			}
			else if(left.GetPartsCardAbility()
					<
					right.GetPartsCardAbility())
			{
				ret = 1;
			}
			else
			{
				ret = 0;
			}
		}
		else if(left.GetPartsCategory() == PartsCategory.Armor)
		{
			ret = -1;
		}
		else if(right.GetPartsCategory() == PartsCategory.Armor)
		{
			ret = 1;
		}
		else if(left.GetPartsCardAbility() > right.GetPartsCardAbility()) 
		{
			ret = -1;
		}
		else if(left.GetPartsCardAbility()
				<
				right.GetPartsCardAbility())
		{
			ret = 1;
		}
		else
		{
			ret = 0;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Reverses the category order of ComparePartsCardByCategory, putting higher category values
	/// first, while keeping higher ability first inside each category.
	/// </summary>
	public static int ComparePartsCardByCategoryFirst(PartsCardDataCv left, PartsCardDataCv right)
	{
		int ret = 0;
		
		if(left.GetPartsCategory() == right.GetPartsCategory())
		{
			if(left.GetPartsCardAbility() > right.GetPartsCardAbility()) 
			{
				ret = -1;
			}
			else if(left.GetPartsCardAbility()
					<
					right.GetPartsCardAbility())
			{
				ret = 1;
			}
			else
			{
				ret = 0;
			}
		}
		else if(left.GetPartsCategory()
				<
				right.GetPartsCategory())
		{
			ret = 1;
		}
		else if(left.GetPartsCategory()
				>
				right.GetPartsCategory())
		{
			ret = -1;
		}
		else
		{
			ret = 0;
		}
		
		return ret;
	}

	/// <summary>
	/// Costumes are ordered newest acquisition first. Equal times are ordered by _id ascending,
	/// because costumes have no _no serial here.
	/// </summary>
	public static int CompareCostumeByAcquireTime(CostumeDataCv left, CostumeDataCv right)
	{
		int ret = 0;
		
		if(left._acquiredTime < right._acquiredTime)
		{
			ret = 1;
		}
		else if(left._acquiredTime
				==
				right._acquiredTime)
		{
			if(left._id > right._id)
			{
				ret = 1;
			}
			else if(left._id == right._id)
			{
				ret = 0;
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Agits use the same newest-first rule as costumes, with ties broken by ascending _id.
	/// </summary>
	public static int CompareAgitByAcquireTime(AgitDataCv left, AgitDataCv right)
	{
		int ret = 0;
		
		if(left._acquiredTime < right._acquiredTime)
		{
			ret = 1;
		}
		else if(left._acquiredTime
				==
				right._acquiredTime)
		{
			if(left._id > right._id)
			{
				ret = 1;
			}
			else if(left._id == right._id)
			{
				ret = 0;
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Runs the opposite direction to the other acquire-time comparators: a larger left time
	/// returns 1, so older items come first. For example, times 100 against 200 return -1 and put
	/// the 100 item first. Ties are broken by ascending _id.
	/// </summary>
	public static int CompareNormalItemByAcquireTime(NormalItemCvData left, NormalItemCvData right)
	{
		int ret = 0;
		
		if(left._acquiredTime > right._acquiredTime)
		{
			ret = 1;
		}
		else if(left._acquiredTime
				==
				right._acquiredTime)
		{
			if(left._id > right._id)
			{
				ret = 1;
			}
			else if(left._id == right._id)
			{
				ret = 0;
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Newest message first by _sentDateTime. Messages sent at the same moment are ordered by
	/// ascending _msgId.
	/// </summary>
	public static int CompareMsgByReceiveTime(MsgCvData left, MsgCvData right)
	{
		int ret = 0;
		
		if(left._sentDateTime < right._sentDateTime)
		{
			ret = 1;
		}
		else if(left._sentDateTime
				==
				right._sentDateTime)
		{
			if(left._msgId > right._msgId)
			{
				ret = 1;
			}
			else if(left._msgId == right._msgId)
			{
				ret = 0;
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Orders by _msgType ascending, and newest first within one type. Equal send times return 0
	/// without consulting _msgId, so such messages keep whatever relative order the sort gives
	/// them.
	/// </summary>
	public static int CompareMsgByMsgType(MsgCvData left, MsgCvData right)
	{
		int ret = 0;
		
		if(left._msgType > right._msgType)
		{
			ret = 1;
		}
		else if(left._msgType
				==
				right._msgType)
		{
			if(left._sentDateTime < right._sentDateTime)
			{
				ret = 1;
			}
			else if(left._sentDateTime
					==
					right._sentDateTime)
			{
				ret = 0;
			}
			else
			{
				ret = -1;
			}
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}

	/// <summary>
	/// Comment messages lead and all other types follow. Within each of these two groups the order
	/// is newest _sentDateTime first, regardless of type.
	/// </summary>
	public static int CompareMsgByGreetingFirst(MsgCvData left, MsgCvData right)
	{
		int ret = 0;

		if (left._msgType == MsgType.Comment
			&&		
			right._msgType != MsgType.Comment)
		{
			ret = -1;
		}
        else if (left._msgType != MsgType.Comment
            &&
            right._msgType == MsgType.Comment)
        {
            ret = 1;
        }
        else if(left._sentDateTime > right._sentDateTime)
        {
            ret = -1;
        }
        else if (left._sentDateTime < right._sentDateTime)
        {
            ret = 1;
        }
        else
        {
            ret = 0;
        }

        return ret;
	}
	
	/// <summary>
	/// Equal types return 0 immediately, whatever their send times, so this comparator only lifts
	/// ReqFriend messages ahead. Only pairs of differing types reach the else branch, and there
	/// CompareMsgByMsgType reduces to ascending type order.
	/// </summary>
	public static int CompareMsgByReqFrientFirst(MsgCvData left, MsgCvData right)
	{
		int ret = 0;

        if (left._msgType == right._msgType)
        {
            ret = 0;
        }
		else if(left._msgType == MsgType.ReqFriend)
		{
			ret = -1;
		}
		else if(right._msgType == MsgType.ReqFriend)
		{
			ret = 1;
		}
		else
		{
			ret = CompareMsgByMsgType(left, right);
		}
		
		return ret;
	}
	
	/// <summary>
	/// Same pattern as the friend-request comparator, with BattleResult messages pulled to the
	/// front and other differing types ordered by ascending type.
	/// </summary>
	public static int CompareMsgByBattleResultFirst(MsgCvData left, MsgCvData right)
	{
		int ret = 0;

        if (left._msgType == right._msgType)
        {
            ret = 0;
        }
        else if (left._msgType == MsgType.BattleResult)
		{
			ret = -1;
		}
		else if(right._msgType == MsgType.BattleResult)
		{
			ret = 1;
		}
		else
		{
			ret = CompareMsgByMsgType(left, right);
		}
		
		return ret;
	}
	
	/// <summary>
	/// Both arguments must really be FriendCvData: `as` yields null for any other MsgCvData, and
	/// reading _lv would then throw NullReferenceException. The higher level sorts first, and equal
	/// levels return 0 with no tie-break.
	/// </summary>
	public static int CompareMsgByLv(MsgCvData left, MsgCvData right)
	{
		FriendCvData leftFriendData = left as FriendCvData;
		FriendCvData rightFriendData = right as FriendCvData;
		
		int ret = 0;
		
		if(leftFriendData._lv < rightFriendData._lv)
		{
			ret = 1;
		}
		else if(leftFriendData._lv == rightFriendData._lv)
		{
			ret = 0;
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}
	
	public static int CompareMsgByName(MsgCvData left, MsgCvData right)
	{
		FriendCvData leftFriendData = left as FriendCvData;
		FriendCvData rightFriendData = right as FriendCvData;
		
		int ret = 0;
		
		// string.CompareTo is a culture-sensitive comparison under the current culture, and its
		// arbitrary-magnitude result is clamped to -1, 0 or 1 below. Names therefore sort
		// ascending in that culture's order.
		int compareVal = leftFriendData._leaderName.CompareTo(rightFriendData._leaderName);
		
		if(compareVal > 0)
		{
			ret = 1;
		}
		else if(compareVal == 0)
		{
			ret = 0;
		}
		else
		{
			ret = -1;
		}
		
		return ret;
	}

    /// <summary>
    /// A _code of -1 selects the network_error caption with status formatted into it. Any other
    /// code uses _capId, taken from CoreCapDbMgr when _isCoreCap is set and from CapDbMgr
    /// otherwise. The text is then shown at once as a close-by-touch message pop-up with no
    /// callback.
    /// </summary>
    public static void ActivateErrorPopUpUi(ErrorDefine.ServerError serverError, int status = 0)
    {
        string msg = string.Empty;

        if (serverError._code == -1)
        {
            msg = CapDbMgr.GetCap("network_error", status);
        }
        else
        {
            if (serverError._isCoreCap == false)
            {
                msg = CapDbMgr.GetCap(serverError._capId);
            }
            else
            {
                msg = CoreCapDbMgr.GetCap(serverError._capId);
            }
        }

        ActivateMsgPopUpUi(msg);
    }

    /// <summary>
    /// Both server timestamps go through the same steps: conversion to DateTime, a shift to the
    /// configured country's time through TimeMgr, then reduction to a short time string in the
    /// current culture's format. The two strings fill the error caption's two arguments, and the
    /// two-string overload shows the pop-up.
    /// </summary>
    public static void ActivateServerDownErrorPopUpUi(
										long serverDownBeginTime, 
										long serverDownEndTime,
										bool isCoreCap,
										string serverErrorCapId,
										string serverDownUrl)
	{
		string errorCap = string.Empty;

        DateTime serverDownBeginDate = CommonFunc.ConvertServerTimeStampToDateTime(serverDownBeginTime);
        serverDownBeginDate = TimeMgr.GetNationDateTimeByLangType(serverDownBeginDate, ClientViewConst._setupData._country);
        string serverDownBeginTime2 = serverDownBeginDate.ToShortTimeString();

        DateTime serverDownEndDate = CommonFunc.ConvertServerTimeStampToDateTime(serverDownEndTime);
        serverDownEndDate = TimeMgr.GetNationDateTimeByLangType(serverDownEndDate, ClientViewConst._setupData._country);
        string serverDownEndTime2 = serverDownEndDate.ToShortTimeString();

        // Only the Eng and Ger settings wrap each time string in the global_time core caption.
        // Every other country passes the bare short time into the error caption.
        if (ClientViewConst._setupData._country == CommonDefine.LangType.Eng
            ||
            ClientViewConst._setupData._country == CommonDefine.LangType.Ger)
        {
            serverDownBeginTime2 = CoreCapDbMgr.GetCap("global_time", serverDownBeginTime2);
            serverDownEndTime2 = CoreCapDbMgr.GetCap("global_time", serverDownEndTime2);
        }

		// The same capId is resolved against either the client caption table or the core caption
		// table, so the caller must pass the isCoreCap value that matches where the id lives.
		if(isCoreCap == false)
		{
            errorCap = CapDbMgr.GetCap(serverErrorCapId, serverDownBeginTime2, serverDownEndTime2);
		}
		else
		{
            errorCap = CoreCapDbMgr.GetCap(serverErrorCapId, serverDownBeginTime2, serverDownEndTime2);
		}

		ActivateServerDownErrorPopUpUi(errorCap, serverDownUrl);
    }

	/// <summary>
	/// Builds a single "web" button that opens the URL, after GameWebLauncher has processed it, in
	/// the system handler and then exits the game. The pop-up is sent immediately, not queued.
	/// </summary>
	public static void ActivateServerDownErrorPopUpUi(
		string errorCap,
		string serverDownUrl)
	{
		List<BtData> btDatas = new List<BtData>();
		
		btDatas.Add (new BtData ("web", delegate()
		{
			string processedUrl = GameWebLauncher.Instance.GetProcessedUrl(serverDownUrl);
			UnityEngine.Application.OpenURL(processedUrl);
			ClientCommonFunc.GameExit();
		}, true, true));
		
		PopUpUiData mPopUpUiDataError = new MsgPopUpUiData(
			UiId.PopUpUi_ServerDownMsg,
			errorCap,
			btDatas,
			MsgPopUpUiType.CloseByTouch,
			null);
		
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(mPopUpUiDataError));
	}

    /// <summary>
    /// This overload has no buttons and goes through the queued pop-up event, unlike the URL
    /// overload above, which shows at once.
    /// </summary>
    public static void ActivateServerDownErrorPopUpUi(string errorMsg)
    {
        PopUpUiData mPopUpUiDataError = new MsgPopUpUiData(
                     UiId.PopUpUi_ServerDownMsg,
                     errorMsg,
                     null,
                     MsgPopUpUiType.CloseByTouch,
                     null);

        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(mPopUpUiDataError));
    }

    /// <summary>
    /// SaveMgr.AccountClear runs before the pop-up is even built, so the saved account is cleared
    /// whether or not the player presses confirm.
    /// </summary>
    public static void ActivateNotUseServerErrorPopUpUi()
    {
        ClientErrorCode clientErrorCode = ClientErrorCode.NotUse;
        
        //all clear
        SaveMgr.AccountClear();
        
        string capIdUnableServerMsg = string.Empty;
        
        // A code missing from the dictionary leaves the caption id empty, and the pop-up is still
        // shown with whatever CapDbMgr returns for it.
        if(ErrorDefine._clientError._dic.ContainsKey(clientErrorCode))
        {
            capIdUnableServerMsg = ErrorDefine._clientError._dic[clientErrorCode];
        }
        else
        {
        }
        
        string msg = CapDbMgr.GetCap(capIdUnableServerMsg);
        
        List<BtData> btDatas = new List<BtData>();
        
        // Confirm sets the nation type to Global in ClientConstDataMgr and saves it, then sends
        // the game server change request, and finally moves to TitleSceneUi, in that order.
        btDatas.Add (new BtData ("confirm", delegate()
                                 {
                                    ClientConstDataMgr.Instance._curNationType = CommonDefine.NationType.Global;
           							SaveMgr.SaveNationType(ClientConstDataMgr.Instance._curNationType);
                                    //서버데이터 정보를 기본값으로 update
                                    ClCvEventMgr.SendReqChangGameServerEvent();
                                    
                                    CvEventMgr.SendMoveUiEvent(null, new CvEventMgr.MoveUiEventArgs(
                        					UiId.TitleSceneUi,
                        					null,
                        					null));
						}, true, false));
        
        PopUpUiData mPopUpUiDataError = new MsgPopUpUiData(
            UiId.PopUpUi_Msg,
            msg,
            btDatas,
            MsgPopUpUiType.CloseByTouch,
            null);
        
        CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(mPopUpUiDataError));
    }
    
    /// <summary>
    /// Maps a client error code to a caption id through ErrorDefine._clientError._dic. An unknown
    /// code leaves the id empty but still opens the close-by-touch pop-up.
    /// </summary>
    public static void ActivateErrorPopUpUi(ClientErrorCode errorCode)
	{
		string capId = string.Empty;
		
		if(ErrorDefine._clientError._dic.ContainsKey(errorCode))
		{
			capId = ErrorDefine._clientError._dic[errorCode];
		}
		else
		{
		}
		
		string msg = CapDbMgr.GetCap(capId);
		
        ActivateMsgPopUpUi(msg, MsgPopUpUiType.CloseByTouch);
	}
	
	/// <summary>
	/// Shared message pop-up used by the error helpers above. It uses UiId.PopUpUi_Msg with no
	/// buttons, forwards cb and the close type, and is shown immediately rather than queued.
	/// </summary>
	public static void ActivateMsgPopUpUi(string msg,
											MsgPopUpUiType msgPopUpUiType = MsgPopUpUiType.CloseByTouch,
                                            CallbackType cb=null)
	{
		PopUpUiData mPopUpUiDataError = new MsgPopUpUiData(
			UiId.PopUpUi_Msg,
			msg,
			null,
			msgPopUpUiType,
            cb);
		
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(mPopUpUiDataError));
	}
	
	/// <summary>
	/// Wraps any prebuilt PopUpUiData in event args and sends it for immediate display.
	/// </summary>
	public static void ActivatePopUpEvent(PopUpUiData uiData)
	{
		CvEventMgr.ActivatePopUpEventArgs activatePopUpEventArgs = new CvEventMgr.ActivatePopUpEventArgs(uiData);
		CvEventMgr.SendActivatePopUpEvent(activatePopUpEventArgs);
	}
	
	/// <summary>
	/// Queued counterpart of ActivateMsgPopUpUi. The close type is fixed to CloseByTouch, and the
	/// disableEscapeKey flag is forwarded to the pop-up data.
	/// </summary>
	public static void ActivateQueuedSimpleMsgPopUpUi(string msg, CallbackType cb = null,bool disableEscapeKey =false)
	{
		PopUpUiData mPopUpUiDataError = new MsgPopUpUiData(
			UiId.PopUpUi_Msg,
			msg,
			null,
			MsgPopUpUiType.CloseByTouch,
			cb,
			disableEscapeKey);
		
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(
			mPopUpUiDataError));
	}
	
	/// <summary>
	/// Maps the server's friend-request error numbers: 1 to requesting oneself, 2 to a request
	/// already sent, 3 to an invalid target. Any other number leaves NoError, and a pop-up is still
	/// shown with NoError's caption id.
	/// </summary>
	public static void ActivateRequestFriendErrorPopUp(int error)
	{
		ClientErrorCode err = ClientErrorCode.NoError;
		
		if(error == 1)
		{
			err  = ClientErrorCode.CannotRequestFriendToSelf;
		}
		else if(error == 2)
		{
			err = ClientErrorCode.SentRequestFriendAlready;
		}
		else if(error == 3)
		{
			err = ClientErrorCode.InvalidRequestFriendTarget;
		}
		
		ActivateErrorPopUpUi(err);
	}
	
	/// <summary>
	/// Maps login error numbers 1 through 7 to client codes, for example 4 to InvalidClientVersion
	/// and 6 to DeviceNotMatch. Unmatched numbers fall through as NoError and still show a pop-up.
	/// </summary>
	public static void ActivateLoginErrorPopUp(int error)
	{
		ClientErrorCode err = ClientErrorCode.NoError;
		
		if(error == 1)
		{
			err  = ClientErrorCode.AccountNotFound;
		}
		else if(error == 2)
		{
			err = ClientErrorCode.BlockedAccount;
		}
		else if(error == 3)
		{
			err = ClientErrorCode.OldAccount;
		}
		else if(error == 4)
		{
			err = ClientErrorCode.InvalidClientVersion;
		}
		else if(error == 5)
		{
			err = ClientErrorCode.InvalidPasswd;
		}
        else if (error == 6)
        {
            err = ClientErrorCode.DeviceNotMatch;
        }
        else if (error == 7)
        {
            err = ClientErrorCode.MigratedAccount;
        }
		ActivateErrorPopUpUi(err);
	}
	
	/// <summary>
	/// Maps account-creation error numbers 1 through 4, for example 4 to LockedUUID. Any other
	/// value shows the NoError caption.
	/// </summary>
	public static void ActivateCreationErrorPopUp(int error)
	{
		ClientErrorCode err = ClientErrorCode.NoError;
		
		if(error == 1)
		{
			err  = ClientErrorCode.AlreadyExists;
		}
		else if(error == 2)
		{
			err = ClientErrorCode.InvalidAccountIdFormat;
		}
		else if(error == 3)
		{
			err = ClientErrorCode.CannotCreateAccount;
		}
        else if (error == 4)
        {
            err = ClientErrorCode.LockedUUID;
        }
		
		ActivateErrorPopUpUi(err);
	}

	/// <summary>
	/// The count held of item id 0 decides the branch. When none is held, a buy-item pop-up of use
	/// type BattlePotion is shown, with isEcShopMove forwarded. When some is held, a use-item
	/// pop-up receives the id, the count, contentType and useItemCb, which are used only in that
	/// branch.
	/// </summary>
	public static void ActivateNotEnoughBePopUpUi(ContentType contentType, CallbackType useItemCb, bool isEcShopMove = false)
	{
		int itemId = 0;
		int curCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(itemId);
		string msg;

		// A count of zero or below means nothing can be used, so the player is offered a purchase
		// instead.
		if(curCount <= 0)
		{
			msg = CapDbMgr.GetCap("not_enough_battle_cost_and_buy_item");

			NotEnoughAndBuyItemPopUpUiData popUpUiData = new NotEnoughAndBuyItemPopUpUiData(
				msg,
				ItemUseType.BattlePotion, null, isEcShopMove);
			CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
		}
		else
		{
			msg = CapDbMgr.GetCap("not_enough_battle_cost_and_use_item");
			
			NotEnoughNormalItemPopUpUiData popUpUiData = new NotEnoughNormalItemPopUpUiData(
				msg,
				itemId,
				curCount,
				contentType,
				useItemCb);
			CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
		}
	}
	
	/// <summary>
	/// Always offers a purchase of the StatProtector use type. contentType is accepted but not
	/// used, and cb goes to the buy pop-up.
	/// </summary>
	public static void ActivateNotEnoughStatProtectorPopUpUi(ContentType contentType, CallbackType cb=null)
	{
        string msg = CapDbMgr.GetCap("not_enough_stat_protector_and_buy_item");

        NotEnoughAndBuyItemPopUpUiData popUpUiData = new NotEnoughAndBuyItemPopUpUiData(
				msg,
				ItemUseType.StatProtector, cb);
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
	}

    /// <summary>
    /// The item's display name comes from its DB row's nameCapId and is formatted into the message.
    /// The use type is fixed at AllEvolveMaterial whatever itemId names.
    /// </summary>
    public static void ActivateNotEnoughAllEvolvePopUpUi(int itemId, CallbackType cb=null)
	{
		NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(itemId);
		string capName = CapDbMgr.Instance.GetCaption(normalItemDbData.nameCapId);
		string msg = CapDbMgr.GetCap("not_enough_all_evolve_and_buy_item", capName);
        NotEnoughAndBuyItemPopUpUiData popUpUiData = new NotEnoughAndBuyItemPopUpUiData(
				msg,
				ItemUseType.AllEvolveMaterial, cb);
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
	}

    /// <summary>
    /// Generic form of the helper above: the buy pop-up's use type comes from the item's own DB
    /// row, so it fits any normal item.
    /// </summary>
    public static void ActivateNotEnoughDrinkPopUpUi(int itemId, CallbackType cb = null)
    {
        NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(itemId);
        string capName = CapDbMgr.Instance.GetCaption(normalItemDbData.nameCapId);
        string msg = CapDbMgr.GetCap("not_enough_and_buy_item", capName);
        NotEnoughAndBuyItemPopUpUiData popUpUiData = new NotEnoughAndBuyItemPopUpUiData(
                msg,
                normalItemDbData.useType, cb);
        CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
    }

	/// <summary>
	/// Asynchronous: this only sends the message-data request, and the scene change happens inside
	/// the response callback. The response must be ResMsgDataEventArgs; otherwise `as` yields null
	/// and reading _msgCvDataList throws.
	/// </summary>
	public static void MoveToCommunitySceneUi()
	{
		ClCvEventMgr.SendReqMsgDataEvent(null, delegate(System.EventArgs eventArgs)
		{
			ClCvEventMgr.ResMsgDataEventArgs resMsgDataEventArgs
				= eventArgs as ClCvEventMgr.ResMsgDataEventArgs;
				CvEventMgr.SendMoveUiEvent(null, new CvEventMgr.MoveUiEventArgs(
						UiId.CommunitySceneUi,
						new CommunitySceneUiData(
							resMsgDataEventArgs._msgCvDataList.Count,
							resMsgDataEventArgs._msgCvDataList),
						null));
		});
	}
	
	/// <summary>
	/// Queued warning for a deck over its cost limit. Its deck_edit button moves straight to
	/// DeckManageSceneUi with no scene data.
	/// </summary>
	public static void ActivateQueuedMsgPopUpUiByExceedDeckCost()
	{
		List<BtData> btDatas = new List<BtData>();
		
		btDatas.Add (new BtData ("deck_edit", delegate()
		                         {
			CvEventMgr.SendMoveUiEvent(null, new CvEventMgr.MoveUiEventArgs(
                UiId.DeckManageSceneUi,
                null,
                null));
		}, true, false));
		
		MsgPopUpUiData mPopUpUiDataMsg = new MsgPopUpUiData(
			UiId.PopUpUi_Msg,
			CapDbMgr.GetCap("deck_cost_is_higher_than_max_cost"),//Deck Cost is higher than max Cost,
			btDatas,
			MsgPopUpUiType.CloseByTouch,
			null);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(mPopUpUiDataMsg));
	}
	
	/// <summary>
	/// Queued warning for holding too many kaizin cards. Its button sends the player to
	/// InventorySceneUi.
	/// </summary>
	public static void ActivateQueuedMsgPopUpUiByExceedKaizinCardCount()
	{
		List<BtData> btDatas = new List<BtData>();
		
		btDatas.Add (new BtData ("menu_pop_up_ui_inventory", delegate()
			{
				CvEventMgr.SendMoveUiEvent(null, new CvEventMgr.MoveUiEventArgs(
					UiId.InventorySceneUi,
					null,
					null));
		}, true, false));
		
		MsgPopUpUiData mPopUpUiDataMsg = new MsgPopUpUiData(
			UiId.PopUpUi_Msg,
			CapDbMgr.GetCap("kaizincard_count_is_higher_than_max_count"),
				btDatas,
			MsgPopUpUiType.CloseByTouch,
			null);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(mPopUpUiDataMsg));
	}
	
	/// <summary>
	/// A rank of zero or below shows the rank_nothing caption. A positive rank is formatted into
	/// the rank caption, so 15 becomes the rank text with 15 filled in.
	/// </summary>
	public static string GetRankStr(long rank)
	{
		string strRank = null;
		
		if(rank <= 0L)
		{
			strRank = CapDbMgr.GetCap("rank_nothing");
		}
		else
		{
			strRank = CapDbMgr.GetCap("rank", rank);
		}
		
		return strRank;
	}
	
	/// <summary>
	/// Switches on the int constants of CommonDefine.NationType. Any nationType outside the four
	/// listed cases returns an empty string.
	/// </summary>
	public static string GetGameServerStr(int nationType)
	{
		string serverName = string.Empty;

		switch(nationType)
		{
			case CommonDefine.NationType.Global:
			{
				serverName = CapDbMgr.GetCap("english_name");
			}
				break;
			case CommonDefine.NationType.Kor:
			{
				serverName = CapDbMgr.GetCap("korea_name");
			}
				break;
			case CommonDefine.NationType.Jpn:
			{
				serverName = CapDbMgr.GetCap("japan_name");
			}
				break;
			case CommonDefine.NationType.Tcn:
			{
				serverName = CapDbMgr.GetCap("tcn_name");
			}
				break;
		}

		return serverName;
	}
	
	/// <summary>
	/// The result is the DB initCal plus the card's _accCal. The zero branch yields the same value
	/// as the sum: initCal 100 with _accCal 0 gives 100, and with _accCal 250 gives 350.
	/// </summary>
	public static int GetAcquiredCalByEnhance(KaizinCardDataCv kaizinCardDataCv)
	{
		int ret = 0;
		
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);

		if(kaizinCardDataCv._accCal == 0)
		{
			ret = kaizinCardDbData.initCal;
		}
		else
		{
			ret = kaizinCardDbData.initCal + kaizinCardDataCv._accCal;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Requests the friend's detail info for playerId and builds a queued leader-info pop-up in the
	/// response. msgId and msgType default to 0 and InvalidType and are passed through unchanged,
	/// tying the pop-up to the message that opened it.
	/// </summary>
	public static void ActivateFriendInfoPopUpUiByMsg(long playerId,
        long msgId = 0,
        MsgType msgType = MsgType.InvalidType)
	{
		ClCvEventMgr.SendReqFriendDataEvent(new ClCvEventMgr.ReqFriendDataEventArgs(playerId),
												delegate(System.EventArgs eventArgs)
												{
														ClCvEventMgr.ResFriendDataEventArgs resFriendDataEventArgs
															= eventArgs as ClCvEventMgr.ResFriendDataEventArgs;
	
													// Copies the leaderCards array into a new list
													// before passing it to the pop-up data.
													List<int> leaderCards
													= new List<int>(resFriendDataEventArgs._friendDetailInfo.leaderCards);

													List<string> leaderCardsStr = new List<string>();

													// Result code 0 maps to attack_success, 1 to
													// attack_fail, 2 to defense_success and 3 to
													// defense_fail. Any other code leaves the result
													// text empty. The opponent name is read at the same
													// index from recentStrikeOppy, so that array must be
													// at least as long as recentStrikeResult.
													for(int i=0; i<resFriendDataEventArgs._friendDetailInfo.recentStrikeResult.Length; i++)
													{
														string resultStr = string.Empty;

														int result = resFriendDataEventArgs._friendDetailInfo.recentStrikeResult[i];

														switch(result)
														{
															case 0:
															{
																resultStr = CapDbMgr.GetCap("attack_success");
															}
																break;
															case 1:
															{
																resultStr = CapDbMgr.GetCap("attack_fail");
															}
																break;
															case 2:
															{
																resultStr = CapDbMgr.GetCap("defense_success");
															}
																break;
															case 3:
															{
																resultStr = CapDbMgr.GetCap("defense_fail");
															}
																break;
															default:
															{
															}
																break;
														}

														string enermyUserName = resFriendDataEventArgs._friendDetailInfo.recentStrikeOppy[i];

														// Each strike-record caption combines the opponent
														// name and the result text, and the records are
														// collected in leaderCardsStr in server order.
														string record = CapDbMgr.GetCap("strike_record", enermyUserName, resultStr);

														leaderCardsStr.Add(record);
													}

                                                    List<string> recentRaidStrs = new List<string>();

                                                    // Each recent raid id is turned, in order, into its
                                                    // raid-type string through RaidDbMgr, giving one
                                                    // entry per id.
                                                    for (int i = 0; i < resFriendDataEventArgs._friendDetailInfo.recentRaid.Length; i++)
                                                    {
                                                        int raidId = resFriendDataEventArgs._friendDetailInfo.recentRaid[i];
                                                        RaidDbData raidDbData = RaidDbMgr.Instance.GetRaidDbData(raidId);
                                                        string raidTypeStr = RaidDbMgr.GetRaidTypeStr(raidDbData._raidType);
                                                        recentRaidStrs.Add(raidTypeStr);
                                                    }

													// Arguments are positional, so their order must
													// match the LeaderInfoPopUpUiData constructor
													// exactly. string.Empty fills the slot after
													// strikeLoses.
													LeaderInfoPopUpUiData uiData
														= new LeaderInfoPopUpUiData(
													resFriendDataEventArgs._friendDetailInfo.playerId,
													resFriendDataEventArgs._friendDetailInfo.kaizinType,
													resFriendDataEventArgs._friendDetailInfo.costumeId,
													resFriendDataEventArgs._friendDetailInfo.agitId,
													resFriendDataEventArgs._friendDetailInfo.greeting,
													leaderCards,
													resFriendDataEventArgs._friendDetailInfo.lv,
													resFriendDataEventArgs._friendDetailInfo.name,
													resFriendDataEventArgs._friendDetailInfo.strikeRanking,
													resFriendDataEventArgs._friendDetailInfo.strikeWins,
													resFriendDataEventArgs._friendDetailInfo.strikeLoses,
													string.Empty,
													resFriendDataEventArgs._friendDetailInfo.friendCnt,
													resFriendDataEventArgs._friendDetailInfo.kcardCnt,
													resFriendDataEventArgs._friendDetailInfo.kcardTotalCnt,
													resFriendDataEventArgs._friendDetailInfo.dnaCnt,
													leaderCardsStr,
                                                    recentRaidStrs,
													resFriendDataEventArgs._isMyFriend,
													msgId,
													msgType,
													resFriendDataEventArgs._friendDetailInfo.countryCode);

													CvEventMgr.SendActivateQueuedPopUpUiEvent(
														new CvEventMgr.ActivateQueuedPopUpUiEventArgs(uiData));
												});
	}
	
	/// <summary>
	/// Both outputs are ref parameters. An ActionType outside the five cases leaves them unchanged,
	/// so the caller's initial values act as defaults.
	/// </summary>
	public static void GetBuffActionInfo(ActionType buffActionType,
		ref string buffActionTypeCapId, ref string spriteName)
	{
		switch(buffActionType)
		{
			case ActionType.Special:
			{
				buffActionTypeCapId = "attack_type";
				spriteName = "icon_new_slot_test03_alpha";
			}
				break;
			case ActionType.Search:
			{
				buffActionTypeCapId = "steal_type";
				spriteName = "icon_new_slot_test04_alpha";
			}
				break;
			case ActionType.Recovery:
			{
				buffActionTypeCapId = "recovery_type";
				spriteName = "icon_new_slot_test05_alpha";
			}
				break;
			case ActionType.Alliance:
			{
				buffActionTypeCapId = "alliance_type";
				spriteName = "icon_new_slot_test01_alpha";
			}
				break;
			case ActionType.Counter:
			{
				buffActionTypeCapId = "counter_type";
				spriteName = "icon_new_slot_test02_alpha";
			}
				break;
		}
	}

	/// <summary>
	/// Any value outside 1 through 4, including 0, returns NoError.
	/// </summary>
	public static ClientErrorCode GetErrorCodeByAcceptBefriend(int acceptBefriendMsgErrorType)
	{
		ClientErrorCode errorCode = ClientErrorCode.NoError;

		switch(acceptBefriendMsgErrorType)
		{
			case 1://my player has full friends.
			{
				errorCode = ClientErrorCode.MyFriendsIsFull;
			}
				break;
			case 2://target player has full friends.
			{
				errorCode = ClientErrorCode.TargetFriendsIsFull;
			}
				break;
			case 3://already friend.
			{
				errorCode = ClientErrorCode.AlreadyMyFriend;
			}
				break;
			case 4://invalid player.
			{
				errorCode = ClientErrorCode.InvalidFriend;
			}
				break;
		}

		return errorCode;
	}
	
	/// <summary>
	/// Returns the icon path and gives the display name through the out parameter. A rewardId of -1
	/// skips every type-specific lookup and goes straight to the generic reward-type fallbacks
	/// below.
	/// </summary>
	public static string GetRewardIconPath(int rewardType, int rewardId, out string rewardName)
	{
		rewardName = string.Empty;
		string rewardIconPath = string.Empty;
		
		if(rewardId != -1)
		{
			//		OfficialId = 21
			switch(rewardType)
			{
			case CommonDefine.RewardType.Item:
				{
					// The item category is derived from rewardId alone. A category not handled
					// below leaves both the path and the name empty for the fallback.
					int cardType = ClientCommonFunc.GetItemCategoryType(rewardId);
					
					switch(cardType)
					{
	                    case CommonDefine.ItemCategoryType.KaizinCard:
							{
								KaizinCardDbData dbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(
									rewardId);
								rewardIconPath = dbData.portraitPath;
								rewardName = CapDbMgr.GetCap(dbData.nameCapId);
							}
							break;

	                    case CommonDefine.ItemCategoryType.PartsCard:
							{
								PartsCardDataDb dbData =
									PartsCardDbMgr.Instance.GetPartsCardDataDb(rewardId);
								rewardIconPath = dbData.iconPath;
								rewardName = CapDbMgr.GetCap(dbData.nameCapId);
							}
							break;

	                    case CommonDefine.ItemCategoryType.NormalItem:
							{
								NormalItemDbData dbData =
									NormalItemDbMgr.Instance.GetNormalItemDbData(rewardId);
								rewardIconPath = dbData.iconPath;
								rewardName = CapDbMgr.GetCap(dbData.nameCapId);
							}
							break;

	                    case CommonDefine.ItemCategoryType.DnaPiece:
	                        {
	                            DnaCodeDbData dbData =
	                                DnaCodeDbMgr.Instance.GetDnaCodeDbData(rewardId);
	                            rewardIconPath = dbData.iconPath;
	                            rewardName = CapDbMgr.GetCap(dbData.nameCapId);
	                        }
	                        break;
					}
				}
				break;

			case CommonDefine.RewardType.Agit:
				{
	                AgitDbData dbData =
	                    AgitDbMgr.Instance.GetAgitDataDb(rewardId);
	                rewardIconPath = dbData.iconPath;
	                rewardName = CapDbMgr.GetCap(dbData.nameCapId);
				}
				break;

			case CommonDefine.RewardType.Costume:
				{
					// Costume rows are keyed by both rewardId and the current leader's id, so the
					// same costume reward can resolve to different icons for different leaders.
					int leaderId = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv()._leaderId;

					CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(rewardId, leaderId);
					
					rewardIconPath = costumeDbData.iconPath;
					rewardName = CapDbMgr.GetCap(costumeDbData.nameCapId);
				}
				break;

			case CommonDefine.RewardType.Aide:
				{
					int leaderId = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv()._leaderId;

					// For Aide rewards, rewardId is an index into the current leader's
					// aideKaizinCardList, not a card id. An out-of-range index leaves both values
					// empty: with a list of 3 entries, rewardId 3 falls back to the generic
					// reward-type icon and name.
					AideDbData aideDbData = AideDbMgr.Instance.GetAideDataDb(leaderId);

	                if (0 <= rewardId && rewardId < aideDbData.aideKaizinCardList.Count)
	                {
	                    int kaizinCardId = (int)aideDbData.aideKaizinCardList[rewardId];

	                    KaizinCardDbData kaizinCardDbData =
	                            KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardId);
	                    rewardIconPath = kaizinCardDbData.portraitPath;
	                    rewardName = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
	                }
				}
				break;

			}
		}
		
		// The icon and name fallbacks are independent, so a reward that found its name but no icon
		// still takes the generic icon. Only an exact empty-string match triggers each fallback.
		if(rewardIconPath == string.Empty)
		{
			RewardTypeDbData rewardTypeDataDb
			= RewardTypeDbMgr.Instance.GetRewardTypeDataDb(rewardType);
			
			if(rewardTypeDataDb != null)
			{
				rewardIconPath = rewardTypeDataDb.iconPath;
			}
		}
		
		if(rewardName == string.Empty)
		{
			RewardTypeDbData rewardTypeDataDb
			= RewardTypeDbMgr.Instance.GetRewardTypeDataDb(rewardType);
			
			if(rewardTypeDataDb != null)
			{
				rewardName = CapDbMgr.GetCap(rewardTypeDataDb.nameCapId);
			}
		}
		
		return rewardIconPath;
	}

    /// <summary>
    /// A setting of -1 is treated as unset: it becomes On and is written back before the check, so
    /// the first call vibrates and later calls follow the stored flag.
    /// </summary>
    public static void Vibrate()
    {
        if (ClientViewConst._setupData.Vibrate == -1)
        {
            ClientViewConst._setupData.Vibrate = (int)CommonDefine.Flag.On;
        }

        if (ClientViewConst._setupData.Vibrate == (int)CommonDefine.Flag.On)
        {
            Handheld.Vibrate();
        }
    }

    /// <summary>
    /// Writes the id in a base equal to the charset length, 30 here, using the charset's characters
    /// as digits. decodeInviteCode reverses it with the same charset, so the two strings must stay
    /// identical. For example, 31 encodes to "33".
    /// </summary>
    public static string encodePlayerId(long playerId)
    {
        return ClientViewFunc.encodeCustomBase(playerId, "23456789abcdefghjkmnprstuvwxyz");
    }

    public static long decodeInviteCode(string code)
    {
        return ClientViewFunc.decodeCustomBase(code, "23456789abcdefghjkmnprstuvwxyz");
    }

    /// <summary>
    /// Lower-cases the input first, so upper-case codes decode to the same number. Any character
    /// not in charSet aborts with -1. Digits accumulate most significant first: "33" gives 0·30 + 1
    /// = 1, then 1·30 + 1 = 31. An empty string returns 0.
    /// </summary>
    private static long decodeCustomBase(string code, string charSet)
    {
        code = code.ToLower();

        var num   = 0L;
        var base_ = charSet.Length;

        foreach (var c in code.ToCharArray())
        {
            num *= base_;
            var i = charSet.IndexOf(c);

            if (i == -1)
            {
                return -1L;
            }
            num += i;
        }
        return num;
    }

    /// <summary>
    /// Emits the least significant digit first and inserts each one at index 0, so the string reads
    /// most significant first. An input of 0 skips the loop and produces an empty string, which
    /// decodes back to 0.
    /// </summary>
    private static string encodeCustomBase(long num, string charSet)
    {
        var base_ = charSet.Length;
        var sb = new System.Text.StringBuilder();
        while (num != 0)
        {
            sb.Insert(0, charSet[(int)(num % base_)]);
            num /= base_;
        }
        return sb.ToString();
    }

    /// <summary>
    /// Unity's three-argument Color constructor sets alpha to 1, so any alpha in ColorData is not
    /// carried over.
    /// </summary>
    public static Color GetColor(ColorData colorData)
    {
        return new Color(colorData._r, colorData._g, colorData._b);
    }

    /// <summary>
    /// Each listed SceneEvtCondiUiId maps to the UiId of the same name. Values not listed, as well
    /// as InvalidUi, yield UiId.InvalidId.
    /// </summary>
    public static UiId CovertUiId(SceneEvtCondiUiId sceneEvtCondiUiId)
    {
        UiId uiId = UiId.InvalidId;

        switch(sceneEvtCondiUiId)
        {
            case SceneEvtCondiUiId.InvalidUi:
            {
                uiId = UiId.InvalidId;
            }
            break;
            case SceneEvtCondiUiId.CharSelectUi:
            {
                uiId = UiId.CharSelectUi;
            }
            break;
            case SceneEvtCondiUiId.HomeUi:
            {
                uiId = UiId.HomeUi;
            }
            break;
            case SceneEvtCondiUiId.AreaSelectUi:
            {
                uiId = UiId.AreaSelectUi;
            }
            break;
            case SceneEvtCondiUiId.StageSelectUi:
            {
                uiId = UiId.StageSelectUi;
            }
            break;
            case SceneEvtCondiUiId.MissionSelectUi:
            {
                uiId = UiId.MissionSelectUi;
            }
            break;
            case SceneEvtCondiUiId.PopUpUi_MissionModeSelectPopUpUi:
            {
                uiId = UiId.PopUpUi_MissionModeSelectPopUpUi;
            }
            break;
            case SceneEvtCondiUiId.MissionUi:
            {
                uiId = UiId.MissionUi;
            }
            break;
            case SceneEvtCondiUiId.BattleSceneUi:
            {
                uiId = UiId.BattleSceneUi;
            }
            break;
			case SceneEvtCondiUiId.Pvp_DnaInfoPageUi:
			{
				uiId = UiId.Pvp_DnaInfoPageUi;
			}
			break;
			case SceneEvtCondiUiId.Pvp_DnaInfoPage_SubDnaCodeInfoUi:
			{
				uiId = UiId.Pvp_DnaInfoPage_SubDnaCodeInfoUi;
			}
			break;
			case SceneEvtCondiUiId.Pvp_DnaPvpPageUi:
			{
				uiId = UiId.Pvp_DnaPvpPageUi;
			}
			break;
			case SceneEvtCondiUiId.PopUpUi_StrikeConfirmUi:
			{
				uiId = UiId.PopUpUi_StrikeConfirmUi;
			}
			break;
			case SceneEvtCondiUiId.Battle_PvpBattleUi:
			{
				uiId = UiId.Battle_PvpBattleUi;
			}
			break;
			case SceneEvtCondiUiId.PopUpUi_PvpBattleResult:
			{
				uiId = UiId.PopUpUi_PvpBattleResult;
			}
			break;
			case SceneEvtCondiUiId.Battle_AcdBattleUi:
			{
				uiId = UiId.Battle_AcdBattleUi;
			}
			break;
			case SceneEvtCondiUiId.PopUpUi_EncounterOtherPlayerPopUpUi:
			{
				uiId = UiId.PopUpUi_EncounterOtherPlayerPopUpUi;
			}
			break;
			case SceneEvtCondiUiId.CommunitySceneUi:
			{
				uiId = UiId.CommunitySceneUi;
			}
			break;
			case SceneEvtCondiUiId.Inventory_KaizinCardUi:
			{
				uiId = UiId.Inventory_KaizinCardUi;
			}
			break;
            case SceneEvtCondiUiId.GachaSceneUi:
    		{
    			uiId = UiId.GachaSceneUi;
    		}
    		break;
            case SceneEvtCondiUiId.Shop_ItemUi:
    		{
    			uiId = UiId.Shop_ItemUi;
    		}
    		break;
            case SceneEvtCondiUiId.Shop_EmpireBankUi:
    		{
    			uiId = UiId.Shop_EmpireBankUi;
    		}
    		break;
			case SceneEvtCondiUiId.RaidSceneUi:
			{
				uiId = UiId.RaidSceneUi;
			}
			break;
			case SceneEvtCondiUiId.PopUpUi_BattleResult:
			{
				uiId = UiId.PopUpUi_BattleResult;
			}
			break;
        }

        return uiId;
    }

    /// <summary>
    /// Ticker ids map to same-named UiIds. This enum has no explicit invalid case, so every
    /// unlisted value falls to the InvalidId default.
    /// </summary>
    public static UiId CovertUiId(TickerDbUiId tickerDbUiId)
    {
        UiId uiId = UiId.InvalidId;

        switch(tickerDbUiId)
        {
            case TickerDbUiId.HomeUi:
            {
                uiId = UiId.HomeUi;
            }
            break;
            case TickerDbUiId.MissionSelectSceneUi:
            {
                uiId = UiId.MissionSelectSceneUi;
            }
            break;
            case TickerDbUiId.AreaSelectUi:
            {
                uiId = UiId.AreaSelectUi;
            }
            break;
            case TickerDbUiId.StageSelectUi:
            {
                uiId = UiId.StageSelectUi;
            }
            break;
            case TickerDbUiId.MissionSelectUi:
            {
                uiId = UiId.MissionSelectUi;
            }
            break;
            case TickerDbUiId.PvpSceneUi:
            {
                uiId = UiId.PvpSceneUi;
            }
            break;
			case TickerDbUiId.Pvp_DnaInfoPageUi:
			{
				uiId = UiId.Pvp_DnaInfoPageUi;
			}
			break;
			case TickerDbUiId.KaizinCardEnhanceSceneUi:
			{
				uiId = UiId.KaizinCardEnhanceSceneUi;
			}
			break;
			case TickerDbUiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi:
			{
				uiId = UiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi;
			}
			break;
			case TickerDbUiId.KaizinCardEnhanceSceneUi_BaseKaizinCardSelectUi:
			{
				uiId = UiId.KaizinCardEnhanceSceneUi_BaseKaizinCardSelectUi;
			}
			break;
			case TickerDbUiId.KaizinCardEnhanceSceneUi_MaterialKaizinCardSelectUi:
			{
				uiId = UiId.KaizinCardEnhanceSceneUi_MaterialKaizinCardSelectUi;
			}
			break;
			case TickerDbUiId.InventorySceneUi:
			{
				uiId = UiId.InventorySceneUi;
			}
			break;
			case TickerDbUiId.Inventory_KaizinCardUi:
			{
				uiId = UiId.Inventory_KaizinCardUi;
			}
			break;
			case TickerDbUiId.Inventory_PartsCardUi:
			{
				uiId = UiId.Inventory_PartsCardUi;
			}
			break;
			case TickerDbUiId.Inventory_CostumeUi:
			{
				uiId = UiId.Inventory_CostumeUi;
			}
			break;
			case TickerDbUiId.Inventory_AgitUi:
			{
				uiId = UiId.Inventory_AgitUi;
			}
			break;
			case TickerDbUiId.Inventory_NormalItemUi:
			{
				uiId = UiId.Inventory_NormalItemUi;
			}
			break;
            case TickerDbUiId.ShopSceneUi:
    		{
    			uiId = UiId.ShopSceneUi;
    		}
    		break;
            case TickerDbUiId.Gacha_PremiumGachaUi:
    		{
    			uiId = UiId.Gacha_PremiumGachaUi;
    		}
    		break;
            case TickerDbUiId.Shop_ItemUi:
    		{
    			uiId = UiId.Shop_ItemUi;
    		}
    		break;
            case TickerDbUiId.Shop_EmpireBankUi:
    		{
    			uiId = UiId.Shop_EmpireBankUi;
    		}
    		break;
			case TickerDbUiId.RaidSceneUi:
			{
				uiId = UiId.RaidSceneUi;
			}
			break;
			case TickerDbUiId.CollectionSceneUi:
			{
				uiId = UiId.CollectionSceneUi;
			}
			break;
        }
        return uiId;
    }

    /// <summary>
    /// A package is buyable only when remain differs from Flag.Off and the current server time lies
    /// strictly between the begin and end timestamps. With a window of 10:00 to 12:00, exactly
    /// 10:00 or exactly 12:00 both return false.
    /// </summary>
    public static bool CheckPossibleBuyECPackageProductTime(ECPackageProduct eCPackageProductInfo)
    {
        bool isPossibleTime = false;
        long beginTime = eCPackageProductInfo.beginTime;
        long endTime = eCPackageProductInfo.endTime;
        DateTime now = TimeMgr.GetCurServerDateTime();
        DateTime beginDate = CommonFunc.ConvertServerTimeStampToDateTime(beginTime);
        DateTime endDate = CommonFunc.ConvertServerTimeStampToDateTime(endTime);
        if (eCPackageProductInfo.remain != (int)CommonDefine.Flag.Off
            && beginDate<now 
            && now<endDate)
        {
            isPossibleTime = true;
        }
        return isPossibleTime;
    }
}
