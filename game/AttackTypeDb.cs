/*
 * Loads AttackTypeDbData rows from the JSON db into both a list and an id dictionary on the first
 * read of the AttackTypeDbMgr singleton. It also converts between AttackType values and the long
 * ids used as keys. The static helpers compare against the integer values of
 * CommonDefine.AttackType members, named through the AttackTypes alias. The enum-based lookup
 * therefore turns a value into an id and then reads the dictionary.
 */
using System.Collections.Generic;
using static CommonDefine;
using AttackTypes = CommonDefine.AttackType;

//Do NOT modify this code，if generated a new Db file-dbgen.exe will be  overwrited.
public class AttackTypeDbData {
    //ID（仕様による明確な割り当てがあるので注意）
    public long id;

    //攻撃種別アイコン
    public string iconSpName;

    //攻撃種別アイコンSfxId
    public string normalSfxId;

    //奥義種別アイコンSfxId
    public string specialSfxId;
}
public class AttackTypeDbMgr : DbMgr {
    private static AttackTypeDbMgr _instance;

    private List<AttackTypeDbData> _attackTypeDbList = new List<AttackTypeDbData>();
    private Dictionary<long, AttackTypeDbData> _attackTypeDbDic = new Dictionary<long, AttackTypeDbData>();

    private AttackTypeDbMgr() : base(DbId.AttackTypeDb) {
    }

    public static AttackTypeDbMgr Instance {
        get {
            if (AttackTypeDbMgr._instance == null) {
                AttackTypeDbMgr._instance = new AttackTypeDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Records load directly into _attackTypeDbList with no conversion step, and the same objects
    /// are then indexed by id. A repeated id throws ArgumentException.
    /// </summary>
    public void Init() {
        string path = ResourcesPath.GetDbPath(_dbId);
        DbLoader<AttackTypeDbData>.Load (path, _attackTypeDbList);

        foreach (AttackTypeDbData data in _attackTypeDbList) {
            _attackTypeDbDic.Add (data.id, data);
        }
    }

    /// <summary>
    /// An id that was not loaded throws KeyNotFoundException.
    /// </summary>
    public AttackTypeDbData GetAttackTypeDbData(long id) {
        AttackTypeDbData ret = _attackTypeDbDic[id];
        return ret;
    }

    /// <summary>
    /// An AttackType with no id mapping becomes -1. That id reaches the dictionary and throws
    /// unless an entry with id -1 was loaded.
    /// </summary>
    public AttackTypeDbData GetAttackTypeDbData(AttackType attackType) {
        long id = GetAttackTypeId(attackType);
        return GetAttackTypeDbData(id);
    }

    /// <summary>
    /// Nine values are recognized. Any integer that matches none of them yields InvalidType rather
    /// than an exception.
    /// </summary>
    public static AttackType GetAttackType(int attackTypeInt) {
        AttackType attackType = AttackType.InvalidType;
        switch (attackTypeInt) {
        case (int)AttackTypes.Hit:
            attackType = AttackType.Hit;
            break;
        case (int)AttackTypes.Cut:
            attackType = AttackType.Cut;
            break;
        case (int)AttackTypes.Pierce:
            attackType = AttackType.Pierce;
            break;
        case (int)AttackTypes.Beam:
            attackType = AttackType.Beam;
            break;
        case (int)AttackTypes.Explosion:
            attackType = AttackType.Explosion;
            break;
        case (int)AttackTypes.Chill:
            attackType = AttackType.Chill;
            break;
        case (int)AttackTypes.Fire:
            attackType = AttackType.Fire;
            break;
        case (int)AttackTypes.Electricity:
            attackType = AttackType.Electricity;
            break;
        case (int)AttackTypes.Posion:
            attackType = AttackType.Posion;
            break;
        }
        return attackType;
    }

    /// <summary>
    /// The inverse of GetAttackType for the same nine members. InvalidType and any other value
    /// return -1.
    /// </summary>
    public static long GetAttackTypeId(AttackType attackType) {
        long id = -1;
        switch (attackType) {
        case AttackType.Hit:
            id = (int)AttackTypes.Hit;
            break;
        case AttackType.Cut:
            id = (int)AttackTypes.Cut;
            break;
        case AttackType.Pierce:
            id = (int)AttackTypes.Pierce;
            break;
        case AttackType.Beam:
            id = (int)AttackTypes.Beam;
            break;
        case AttackType.Explosion:
            id = (int)AttackTypes.Explosion;
            break;
        case AttackType.Chill:
            id = (int)AttackTypes.Chill;
            break;
        case AttackType.Fire:
            id = (int)AttackTypes.Fire;
            break;
        case AttackType.Electricity:
            id = (int)AttackTypes.Electricity;
            break;
        case AttackType.Posion:
            id = (int)AttackTypes.Posion;
            break;
        }
        return id;
    }
}
