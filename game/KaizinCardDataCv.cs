/*
 * Builds a client-side view of one owned kaizin card. The constructor copies the owner data
 * (accumulated cal, extra level, acquisition time, lock and supporter numbers) and adds up the
 * amounts of equipped parts by category. Level, attack, guts, quality and prices are looked up
 * again from the card tables on every call. GetLv feeds GetAttackPower and GetGuts, and those two
 * feed GetCp and GetTotalAtkGuts. Each supporter ratio has two forms: one takes a type and a count
 * so callers can preview other combinations, and one with no arguments passes the card's own type
 * and its count of nonzero supporter numbers.
 */
using System.Collections.Generic;

/// <summary>
/// Most derived values are properties with private setters that are set only in the constructor;
/// _lockType is the only one that outside code can change.
/// </summary>
public class KaizinCardDataCv :  CardCvData {
    /*============================ メンバ定義 ==================================*/
    public int _accCal;
    public int _extLv;
    public long _acquiredTime;
    public bool _isNewCard;
    public bool _isLinkedByDeck;
    public bool _isLock;
    /// <summary>
    /// Holds one entry per socket in the order given, including empty sockets with id -1; it is
    /// filled only in the constructor.
    /// </summary>
    public List<PartsSockCv> _partsSocks = new List<PartsSockCv>();

    /*============================ コンストラクタ ==============================*/
    public KaizinCardDataCv( long no, int id, bool isEquipped = false, List<Entity.PartsSock> socks = null,
        int skillLv = 0, int accCal = 0, int extLv = 0, long acquiredTime = 0, bool isNewCard = false, SupporterType supporterType = SupporterType.None,
        List<long> supporterNoList = null, KaizinCardLockType lockType = KaizinCardLockType.None )
        : base( CardType.KaizinCard, no, id, isEquipped ) {
        _acquiredTime = acquiredTime;
        _accCal = accCal;
        _isNewCard = isNewCard;
        _extLv = extLv;
        // The three parts totals are reset first because the socket loop below adds to them
        // instead of assigning them.
        _equipPartsAtk = 0;
        _equipPartsGuts = 0;
        _addMaxBcByOpt = 0;
        _skillLv = skillLv;

        // Throws or gets null for an unknown card id, so the id must exist in the card table.
        KaizinCardDbData kaizinCardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData( _id );
        // The cost is read once here and cached; GetCp divides by it.
        _cost = kaizinCardDb.cost;
        if(socks != null)
        {
            foreach ( Entity.PartsSock pcSock in socks ) {
                PartsSockCv partsSock = new PartsSockCv( pcSock.id, pcSock.exp, pcSock.amt );
                _partsSocks.Add( partsSock );
                // Sockets with id -1 or no amount are still stored, but they skip the parts table
                // lookup and add nothing to any total.
                if ( pcSock.id != -1 && pcSock.amt > 0 ) {
                    PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb( pcSock.id );
                    // Weapons add to attack, armor to guts and accessories to the max BC option;
                    // any other category adds to no total. For example, a weapon with amount 15
                    // and an armor with amount 8 give _equipPartsAtk 15 and _equipPartsGuts 8.
                    PartsCategory partsCategory = PartsCategoryDbMgr.GetPartsCategory( partsCardDataDb.partsCategory );
                    if ( partsCategory == PartsCategory.Weapon ) {
                        _equipPartsAtk += pcSock.amt;
                    } else if ( partsCategory == PartsCategory.Armor ) {
                        _equipPartsGuts += pcSock.amt;
                    } else if ( partsCategory == PartsCategory.Accessory ) {
                        _addMaxBcByOpt += pcSock.amt;
                    }
                }
            }
        }
        else
        {
            // With no socket data, the card gets three empty sockets (id -1).
            for ( int i = 0; i < 3; ++i )
            {
                PartsSockCv partsSock = new PartsSockCv( -1, 0, 0 );
                _partsSocks.Add( partsSock );
            }
        }

        _supporterType = supporterType;
        // Always a new list, so later changes by the caller to supporterNoList do not reach this
        // card.
        _supporterNoList = new List<long>();
        if ( supporterNoList != null ) {
            _supporterNoList.AddRange( supporterNoList );
        }

        _lockType = lockType;
    }

    /// <summary>
    /// A preview card with no owner record: number -1, not equipped, empty sockets and skill level
    /// 0.
    /// </summary>
    public KaizinCardDataCv(int id)
        : this( -1, id, false, null, 0) {
    }

    /*============================ プロパティ ==============================*/
    public int _cost { get; private set; }
    public int _equipPartsAtk { get; private set; }
    public int _equipPartsGuts { get; private set; }
    public int _addMaxBcByOpt { get; private set; }
    public int _skillLv { get; private set; }
    public SupporterType _supporterType { get; private set; }
    public List<long> _supporterNoList { get; private set; }
    public KaizinCardLockType _lockType { get; set; }

    /*============================ パブリックメソッド ==============================*/
    public int GetLv() {
        KaizinCardDbData kaizinCardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData( _id );
        // The level comes from the card's level table, _extLv and _accCal. GetAttackPower and
        // GetGuts both call this, so each of them looks up the card entry twice.
        int lv = LevelKaizinDbMgr.GetCurLv( kaizinCardDb.levelKaizinDbId, _extLv, _accCal );
        return lv;
    }

    public int GetAttackPower() {
        KaizinCardDbData kaizinCardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData( _id );

        // レベル上昇によるステータスアップ分算出
        int gainAtk = 0;
        int lv = GetLv();
        if ( lv > 1 ) {
            // Level 1 is the base; each extra level adds atkIncAmt, e.g. initAtk 100 + 12 * (5 -
            // 1) = 148 at level 5.
            gainAtk = kaizinCardDb.atkIncAmt * ( lv - 1 );
        }

        int atk = kaizinCardDb.initAtk + gainAtk;
        return atk;
    }

    /// <summary>
    /// Parts attack is kept apart from GetAttackPower, which returns only the card's own base value
    /// plus its level gain.
    /// </summary>
    public int GetEquipPartsAtk() {
        return _equipPartsAtk;
    }

    public int GetGuts() {
        KaizinCardDbData kaizinCardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData( _id );

        // レベル上昇によるステータスアップ分算出
        int gainGuts = 0;
        int lv = GetLv();
        if ( lv > 1 ) {
            // Uses the same rule as attack: level 1 adds nothing, and each level above it adds
            // gutsIncAmt.
            gainGuts = kaizinCardDb.gutsIncAmt * ( lv - 1 );
        }
        int guts = kaizinCardDb.initGuts + gainGuts;
        return guts;
    }

    public int GetEquipPartsGuts() {
        return _equipPartsGuts;
    }

    /// <summary>
    /// Returns the progress within the current level as given by the level table; this class does
    /// not clamp it.
    /// </summary>
    public float GetCalRatioInCurLv() {
        KaizinCardDbData kaizinCardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData( _id );

        // レベル算出
        float calRatio
            = LevelKaizinDbMgr.GetCalRatioInCurLv( kaizinCardDb.levelKaizinDbId, _extLv, _accCal );
        return calRatio;
    }

    public int GetCalRatioPercent() {
        float calRatio = GetCalRatioInCurLv();
        // Truncates toward zero, so a ratio of 0.999 shows as 99.
        int calPercent = ( int )( calRatio * 100 );
        return calPercent;
    }

    public string GetCurrentQualityString() {
        CommonDefine.KaizinQualityType quality = GetCurrentQuality();
        return GetQualityString( quality );
    }

    public string GetNextQualityString() {
        // Relies on the quality enum values running one after another, up to PlanetBurster.
        int nextQualityValue = ( int )( GetCurrentQuality() + 1 );
        if ( nextQualityValue <= ( int )( CommonDefine.KaizinQualityType.PlanetBurster ) ) {    // overを超えるならstring.Emptyを返す
            CommonDefine.KaizinQualityType quality = ( CommonDefine.KaizinQualityType )( nextQualityValue );
            return GetQualityString( quality );
        }
        // Reached when the current quality is PlanetBurster or beyond, where there is no next
        // quality.
        return string.Empty;
    }

    public void UpdateNewCardState( bool isNewCard ) {
        _isNewCard = isNewCard;
    }

    public float GetCp() {
        int atk = GetAttackPower();
        int guts = GetGuts();
        int cost = _cost;
        // Divides by the table cost; a cost of 0 gives Infinity or NaN rather than throwing.
        float cp = ( float )( atk + guts ) / ( float )cost;
        return cp;
    }

    /// <summary>
    /// Gives the same sum that GetCp divides by cost, as a float; parts bonuses are not included.
    /// </summary>
    public float GetTotalAtkGuts() {
        int atk = GetAttackPower();
        int guts = GetGuts();
        float totalAtkGuts = atk + guts;
        return totalAtkGuts;
    }

    public int GetSkillLvOf1Based() {
        // _skillLv is stored starting at 0; this returns it for display starting at 1.
        return _skillLv + 1;
    }

    /// <summary>
    /// Returns true only when every socket has reached maxTrainingExp; a card with no sockets
    /// counts as maxed.
    /// </summary>
    public bool IsAllPartsSockMaxExp() {
        bool isMax = true;
        KaizinCardDbData kaizinCardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData( _id );
        // maxTrainingExp comes from the equip parts entry linked to this card, so all sockets
        // share one cap.
        EquipPartsDataDb equipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb( kaizinCardDb.equipPartsDbId );
        foreach ( PartsSockCv pcCardPartsSockCv in _partsSocks ) {
            if ( pcCardPartsSockCv._exp < equipPartsDataDb.maxTrainingExp ) {
                isMax = false;
                break;
            }
        }

        return isMax;
    }

    public int GetTrainingExpBySupporter( int trainingExp ) {
        // Only Train supporters change the amount; for any other type trainingExp is returned
        // unchanged.
        if ( _supporterType == SupporterType.Train ) {
            float addTrainingExpRatio = GetTrainingAdditionalExpRatioBySupporter();
            // The bonus is floored. For example, 105 exp at a ratio of 0.25 adds 26, giving 131.
            int addTrainingExp = ( int )( System.Math.Floor( trainingExp * addTrainingExpRatio ) );
            trainingExp += addTrainingExp;
        }
        return trainingExp;
    }

    public float GetTrainingAdditionalExpRatioBySupporter() {
        int supporterCount = GetSupporterCount();
        return GetTrainingAdditionalExpRatioBySupporter( _supporterType, supporterCount );
    }

    public float GetTrainingAdditionalExpRatioBySupporter( SupporterType supporterType, int supporterCount ) {
        float additionalTrainingExpRatio = 0;
        if ( supporterType == SupporterType.Train ) {
            SupporterDbData supporterDbData = SupporterDbMgr.Instance.GetSupporterDbData( supporterType );
            float singleTrainingExpRatio = supporterDbData._effectValue;
            // The ratio grows linearly with the supporter count, plus an extra amount from the
            // table that depends on the count.
            additionalTrainingExpRatio = singleTrainingExpRatio * supporterCount;
            additionalTrainingExpRatio += supporterDbData.GetAdditionalValueByAdditionalEffect( supporterCount );
        }

        return additionalTrainingExpRatio;
    }

    public int GetSkillUpReqMoneyBySupporter() {
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( _id );

        // The base price is the card's sell price times a multiplier from the client control; for
        // example, 200 times 5 gives 1000 before any supporter reduction.
        int baseValue = kaizinCardDbData.sellPrice * ClCvCommonInterface.Instance._clCtrl.GetCardSkillUpCostMul();

        // サポーターを考慮した減算
        if ( _supporterType == SupporterType.Skill ) {
            float value = GetReducedSkillUpReqMoneyRatioBySupporter();
            // The reduction is floored, so the saving is rounded down. For example, 1000 at 0.15
            // gives 850.
            int reducedValue = ( int )( System.Math.Floor( baseValue * value ) );
            // A ratio above 1 would make the result negative, which the check below clamps to 0.
            baseValue -= reducedValue;

            // 安全処置
            if ( baseValue < 0 ) {
                baseValue = 0;
            }
        }

        return baseValue;
    }

    public float GetReducedSkillUpReqMoneyRatioBySupporter() {
        int supporterCount = GetSupporterCount();
        return GetReducedSkillUpReqMoneyRatioBySupporter( _supporterType, supporterCount );
    }

    /// <summary>
    /// Uses the same formula as the training ratio but applies only to Skill supporters; the result
    /// is the fraction of the base price removed in GetSkillUpReqMoneyBySupporter.
    /// </summary>
    public float GetReducedSkillUpReqMoneyRatioBySupporter( SupporterType supporterType, int supporterCount ) {
        float reducedRatio = 0;
        if ( supporterType == SupporterType.Skill ) {
            SupporterDbData supporterDbData = SupporterDbMgr.Instance.GetSupporterDbData( supporterType );
            float singleTrainingExpRatio = supporterDbData._effectValue;
            reducedRatio = singleTrainingExpRatio * supporterCount;
            reducedRatio += supporterDbData.GetAdditionalValueByAdditionalEffect( supporterCount );
        }
        return reducedRatio;
    }

    public float GetBuffRatio() {
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( _id );
        // Returns only the table's base buff ratio; the supporter bonus comes from
        // GetAdditionalBuffRatioBySupporter and is not added here.
        return kaizinCardDbData.buffRatio;
    }

    public float GetAdditionalBuffRatioBySupporter() {
        int supporterCount = GetSupporterCount();
        return GetAdditionalBuffRatioBySupporter( _supporterType, supporterCount );
    }

    public float GetAdditionalBuffRatioBySupporter( SupporterType supporterType, int supporterCount ) {
        float additionalBuffRatio = 0;
        // Only these five supporter types raise the buff ratio; any other type gives 0.
        if ( supporterType == SupporterType.Destroy
            || supporterType == SupporterType.Recovery
            || supporterType == SupporterType.Steal
            || supporterType == SupporterType.Alliance
            || supporterType == SupporterType.Counter ) {
            SupporterDbData supporterDbData = SupporterDbMgr.Instance.GetSupporterDbData( supporterType );
            float singleTrainingExpRatio = supporterDbData._effectValue;
            // For example, an effect value of 0.05 with 3 supporters gives 0.15, plus the table's
            // extra amount for a count of 3.
            additionalBuffRatio = singleTrainingExpRatio * supporterCount;
            additionalBuffRatio += supporterDbData.GetAdditionalValueByAdditionalEffect( supporterCount );
        }

        return additionalBuffRatio;
    }


    /// <summary>
    /// A supporter number of 0 marks an empty slot and is not counted.
    /// </summary>
    public int GetSupporterCount() {
        int supporterCount = 0;
        // _supporterNoList is never null after construction, because the constructor always
        // creates it.
        foreach ( long _supporterNo in _supporterNoList ) {
            if ( _supporterNo != 0 ) {
                supporterCount++;
            }
        }
        return supporterCount;
    }

    /*============================ プライベートメソッド ==============================*/
    private CommonDefine.KaizinQualityType GetCurrentQuality() {
        KaizinCardDbData kaizinCardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData( _id );

        // Quality is fixed by the card table entry and does not depend on level or parts.
        return kaizinCardDb.quality;
    }

    private string GetQualityString( CommonDefine.KaizinQualityType quality ) {
        // A quality that is not in the switch leaves the empty string.
        string ret = string.Empty;
        switch ( quality ) {
            case CommonDefine.KaizinQualityType.Normal:
                // Each case looks up its caption key in the caption table on every call.
                ret = CapDbMgr.GetCap( "quality_normal" );
                break;
            case CommonDefine.KaizinQualityType.Overspec:
                ret = CapDbMgr.GetCap( "quality_overspec" );
                break;
            case CommonDefine.KaizinQualityType.Gigant:
                ret = CapDbMgr.GetCap( "quality_gigant" );
                break;
            case CommonDefine.KaizinQualityType.PlanetBurster:
                ret = CapDbMgr.GetCap( "quality_planet_burster" );
                break;
        }

        return ret;
    }
}
