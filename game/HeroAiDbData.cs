/*
 * Builds a hero AI entry from its raw record. Each untyped action object is converted into the
 * typed data class chosen by its actionType string. The results keep the order of record.action.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class HeroAiDbData
{
    /*============================ プロパティ ==============================*/
    public int _id { get; private set; }
    public List<HeroActionDbData> _heroActionDbDataList { get; private set; }
    /*============================ コンストラクタ ==============================*/
    public HeroAiDbData( HeroAiRecord record )
    {
        _id = record.id;

        _heroActionDbDataList = new List<HeroActionDbData>();
        // A null action list throws here, because foreach cannot iterate null.
        foreach ( object actionRecordObj in record.action )
        {
            // The object is coerced to the base record only to read actionType. It is then coerced
            // again below to the full subtype, so that the extra fields are filled.
            HeroActionRecord heroActionRecord = JsonReader.CoerceType<HeroActionRecord>(actionRecordObj);
            // Entries with any other actionType fall through every case and are dropped, so the
            // list can be shorter than record.action.
            switch ( heroActionRecord.actionType )
            {
                case "attack":
                    AttackHeroActionRecord attackHeroActionRecord = JsonReader.CoerceType<AttackHeroActionRecord>(actionRecordObj);
                    _heroActionDbDataList.Add( new AttackHeroActionDbData( attackHeroActionRecord ) );
                    break;
                case "special":
                    SpecialHeroActionRecord specialHeroActionRecord = JsonReader.CoerceType<SpecialHeroActionRecord>(actionRecordObj);
                    _heroActionDbDataList.Add( new SpecialHeroActionDbData( specialHeroActionRecord ) );
                    break;
                case "recovery":
                    RecoveryHeroActionRecord recoveryHeroActionRecord = JsonReader.CoerceType<RecoveryHeroActionRecord>(actionRecordObj);
                    _heroActionDbDataList.Add( new RecoveryHeroActionDbData( recoveryHeroActionRecord ) );
                    break;
            }
        }
    }
}
