//Do NOT modify this code，if generated a new Db file-dbgen.exe will be  overwrited.
public class BattleMissionBuffDbRecord {
    //バトルミッションBuffId
    //[ID]
    public int id;

    //ユーザ能力タイプ
    public int userBuffKaizinType;

    //UserAttackValue
    public float userAttackValue;

    //ユーザ説明文言概要
    public string userBuffDescCapId;
}
/// <summary>
/// Runtime form of the buff record. The type is mapped to an enum and the value is clamped.
/// </summary>
public class BattleMissionBuffDbData {
    //バトルMissionBuffId
    //[ID]
    public int id;

    //ユーザ能力タイプ
    public KaizinType userBuffKaizinType;

    //特定オーラに対してのDamageに影響
    public float userAttackValue;

    //ユーザ説明文言概要
    public string userBuffDescCapId;

    /// <summary>
    /// userAttackValue is clamped to [0, 1]. Example: 1.5 becomes 1, -0.2 becomes 0, 0.4 is kept.
    /// NaN passes through unchanged, because both comparisons are false.
    /// </summary>
    public BattleMissionBuffDbData(BattleMissionBuffDbRecord record) {
        this.id = record.id;
        // The stored int is mapped through KaizinTypeDbMgr, so unknown values follow that mapper's
        // rule.
        this.userBuffKaizinType = KaizinTypeDbMgr.GetKaizinType(record.userBuffKaizinType);
        bool isLoadValue = false;
        if (record.userAttackValue > 1) {
            this.userAttackValue = 1;
            isLoadValue = true;
        }

        if (record.userAttackValue < 0) {
            this.userAttackValue = 0;
            isLoadValue = true;
        }

        if (isLoadValue == false) {
            this.userAttackValue = record.userAttackValue;
        }
        
        this.userBuffDescCapId = record.userBuffDescCapId;
    }
}
