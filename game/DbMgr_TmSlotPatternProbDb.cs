/*
 * Holds the slot pattern probability table. Each TmSlotPatternProbDbRecord is a flat row with an
 * integer auto flag and eleven pattern columns, and TmSlotPatternProbDbData turns it into a bool
 * plus an ordered list. A second constructor copies an existing data object into a fresh list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TmSlotPatternProbDbRecord
{
    public int      id;
    public int      auto;   // bool
    public int      pattern0;
    public int      pattern1;
    public int      pattern2;
    public int      pattern3;
    public int      pattern4;
    public int      pattern5;
    public int      pattern6;
    public int      pattern7;
    public int      pattern8;
    public int      pattern9;
    public int      pattern10;
}

/// <summary>
/// タクティクスマシンスロットパターン確率データベースクラス
/// </summary>
public class TmSlotPatternProbDbData
{
    public int id;
    public bool auto;
    public List<int> _patternProbList = new List<int>();

    /// <summary>
    /// The new object gets its own list holding the same integers, so changing one list leaves the
    /// other as it was.
    /// </summary>
    public TmSlotPatternProbDbData( TmSlotPatternProbDbData tmSlotPatternProbDbData )
    {
        id = tmSlotPatternProbDbData.id;
        auto = tmSlotPatternProbDbData.auto;
        _patternProbList.AddRange( tmSlotPatternProbDbData._patternProbList );
    }
    
    public TmSlotPatternProbDbData( TmSlotPatternProbDbRecord slotPatternProbDbRecord )
    {
        id = slotPatternProbDbRecord.id;
        // Any nonzero value counts as true, not only 1.
        if ( slotPatternProbDbRecord.auto == 0 )
        {
            auto = false;
        }
        else
        {
            auto = true;
        }

        // Order matters: list index i holds column pattern i, giving eleven entries at indexes 0
        // to 10.
        _patternProbList.Add( slotPatternProbDbRecord.pattern0 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern1 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern2 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern3 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern4 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern5 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern6 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern7 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern8 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern9 );
        _patternProbList.Add( slotPatternProbDbRecord.pattern10 );
    }
}
