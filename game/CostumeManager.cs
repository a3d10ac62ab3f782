/*
 * Tracks the leader's costumes in a dictionary keyed by id. Each costume is rebuilt from a server
 * entity with its xp replayed through AddExp, and the equipped one is remembered in
 * _equipCostumeId, which is -1 when none is. Init must supply the leader id before Update, because
 * every Costume and every database lookup uses it. A full Update rebuilds the dictionary but keeps
 * the equipped id, re-equipping it if that costume still exists, while UpdateUnifedChanged appends
 * new costumes and applies experience deltas. GetCostumeDataCl turns the equipped costume into
 * offense and defense values.
 */
using System.Collections.Generic;
using static Entity;

public class CostumeManager
{
    private List<Entity.Costume> _costumes;
    private Dictionary<long, Costume> _costumeDic = new Dictionary<long, Costume>();
    private long _leaderId;
    private long _equipCostumeId = -1L;

    public CostumeManager()
    {
    }

    public void Init(long leaderId)
    {
        _leaderId = leaderId;
    }

    public void Update(List<Entity.Costume> costumes)
    {
        if(costumes == null){
            return;
        }

        // Only the dictionary is cleared, so _equipCostumeId survives and is reconciled below.
        Reset();

        _costumes = costumes;
        foreach (var costume in costumes)
        {
            Costume cl = new Costume(costume.id, false, _leaderId, 0);
            cl.AddExp(costume.xp);
            _costumeDic.Add((long) costume.id, cl);
        }

        if (_equipCostumeId != -1L)
        {
            if (_costumeDic.ContainsKey(_equipCostumeId))
            {
                // The id here equals the one being equipped, so EquipCostume first unequips the
                // freshly built entry, then equips it and sets the id again.
                EquipCostume(_equipCostumeId);
            }
            else
            {
                // The previously equipped costume is absent from the new list, so the equip is
                // dropped.
                _equipCostumeId = -1L;
            }
        }
    }

    public void UpdateUnifedChanged(List<Entity.Costume> costumes, CostumeExpChanged costumeExp)
    {
        if(costumes != null){
            foreach (var costume in costumes)
            {
                // Dictionary.Add throws if the id already exists, so these entries must be
                // costumes not yet held.
                _costumes.Add(costume);
                Costume cl = new Costume(costume.id, false, _leaderId, 0);
                cl.AddExp(costume.xp);
                _costumeDic.Add((long) costume.id, cl);
            }
        }

        if(costumeExp != null){
            AddExp(costumeExp.costumeId, costumeExp.delta);
        }
    }

    public void Reset()
    {
        _costumeDic.Clear();
    }

    public void GetCostumeList(List<CostumeDataCv> costumeDataCvList)
    {
        foreach (var item in _costumeDic.Values)
        {
            costumeDataCvList.Add(new CostumeDataCv(item._id, item.IsEquipped(), item._curAccExp, _leaderId, item._acquiredTime));
        }
    }

    public CostumeDataCl GetCostumeDataCl()
    {
        int offensePower = 0;
        int defensePower = 0;
        // With nothing equipped both powers stay 0. Otherwise they come from the database row for
        // this costume id and leader.
        if(_equipCostumeId != -1L){
            Costume costume = _costumeDic[_equipCostumeId];
            CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(costume._id, _leaderId);
            offensePower = costumeDbData.offensePower;
            defensePower = costumeDbData.defensePower;
        }
        CostumeDataCl costumeDataCl = new CostumeDataCl(offensePower, defensePower);
        return costumeDataCl;
    }

    public void EquipCostume(long costumeNo)
    {
        Costume costume = _costumeDic[costumeNo];
        // The current costume is unequipped first so that only one entry stays flagged.
        if (_equipCostumeId != -1)
        {
            UnequipCostume(_equipCostumeId);
        }
        costume.Equip();
        _costumeDic[costumeNo] = costume;
        _equipCostumeId = costume._id;
    }

    public void UnequipCostume(long costumeNo)
    {
        Costume costume = _costumeDic[costumeNo];
        costume.Unequip();
        _costumeDic[costumeNo] = costume;
        _equipCostumeId = -1L;
    }

    /// <summary>
    /// Returns null when nothing is equipped.
    /// </summary>
    public Costume GetEquipCostume()
    {
        Costume costume;
        _costumeDic.TryGetValue(_equipCostumeId, out costume);
        return costume;
    }

    public void AddExp(int exp)
    {
        // A costume must be equipped. Otherwise GetEquipCostume gives null and the AddExp call
        // below throws a NullReferenceException.
        Costume costume = GetEquipCostume();
        costume.AddExp(exp);
    }

    public void AddExp(int id, int exp)
    {
        // The indexer throws KeyNotFoundException for an id not in the dictionary.
        Costume costume = _costumeDic[(long)id];
        costume.AddExp(exp);
    }
}
