/*
 * Collects a coin total and two card lists, kaizin and parts; Reset empties both lists and sets
 * the coin total back to zero.
 */
using System.Collections.Generic;

public class MaximumModeAcquiredItemData
{


    public long _coin;


    public List<CardDataCv> _kaizinCardIdList = new List<CardDataCv>();
    public List<CardDataCv> _partsCardIdList = new List<CardDataCv>();

    public MaximumModeAcquiredItemData()
    {
    }

    public void Reset()
    {
        _kaizinCardIdList.Clear();
        _partsCardIdList.Clear();
        _coin = 0;
    }
}
