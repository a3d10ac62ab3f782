/*
 * Keeps the player's agits in a dictionary keyed by id, with at most one flagged as equipped and
 * its id cached in _equipAgitId, which is -1 when none is. Update rebuilds everything from a full
 * list, UpdateUnifedChanged appends ids, and the equip calls move the equipped flag from one entry
 * to another.
 */
using System.Collections.Generic;


public class AgitManager
{
    private List<int> _agits;

    private Dictionary<long, Agit> _agitDic = new Dictionary<long, Agit>();

    public long _equipAgitId { get; private set; }

    public AgitManager()
    {
    }

    public void Init()
    {
        _equipAgitId = -1L;
    }

    public void Update(List<int> agits)
    {
        if(agits == null){
            return;
        }

        // The dictionary is cleared before re-adding, so a full update never hits Dictionary.Add's
        // duplicate-key error. Any equipped id is dropped as well.
        Reset();
        // The list is kept by reference, so AddAgit later appends to the caller's list too.
        _agits = agits;

        foreach (var agitId in agits)
        {
            Agit agit = new Agit(agitId, false, 0);
            _agitDic.Add((long) agitId, agit);
        }
    }

    public void UpdateUnifedChanged(List<int> addAgits)
    {
        if(addAgits == null){
            return;
        }

        foreach (var agitId in addAgits)
        {
            AddAgit(agitId);
        }
    }

    public void Reset()
    {
        _agitDic.Clear();
        _equipAgitId = -1L;
    }

    public void GetAgitList(List<AgitDataCv> agitDataCvList)
    {
        foreach (var item in _agitDic.Values)
        {
            agitDataCvList.Add(new AgitDataCv(item._id, item.IsEquipped(), item._acquiredTime));
        }
    }

    public void AddAgit(long id)
    {
        _agits.Add((int)id);
        _agitDic.Add(id, new Agit(id, false, 0));
    }

    public void EquipAgit(long agitId)
    {
        Agit agit = _agitDic[agitId];
        // The previous agit is unequipped first so that only one entry stays flagged.
        if (_equipAgitId != -1L)
        {
            UnequipAgit(_equipAgitId);
        }
        agit.Equip();
        _agitDic[agitId] = agit;
        _equipAgitId = agit._id;
    }

    public void UnequipAgit(long agitId)
    {
        Agit agit = _agitDic[agitId];
        agit.Unequip();
        _agitDic[agitId] = agit;
        _equipAgitId = -1L;
    }

    public Agit GetEquipAgit()
    {
        // The indexer throws if _equipAgitId is not a key, so call this only while an agit is
        // equipped.
        Agit agit = _agitDic[_equipAgitId];
        return agit;
    }
}
