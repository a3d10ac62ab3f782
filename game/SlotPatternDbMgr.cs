/*
 * Base for managers that turn the slot ids on each line into a slot pattern id. Subclasses supply
 * the pattern list and per-id lookup for a pattern group, and may name a joker slot id.
 * GetMatchedSlotPatternId runs every line through the three-card matcher and looks up each hit's
 * order. It returns the hit with the lowest order along with its line, and zero means no pattern.
 */
using System.Collections.Generic;


public abstract class SlotPatternDbMgr : DbMgr
{
    public SlotPatternDbMgr(DbId dbId) : base(dbId)
    {
    }

    //-------------------------------------------------------------
    // ジョーカースロットを取得
    //-------------------------------------------------------------
    protected virtual int GetJokerSlotId()
    {
        // The default of -1 means no joker slot, so the joker branches below match only if a line
        // really contains -1.
        return -1;
    }

    //-------------------------------------------------------------
    // スロットパターンリストを取得
    //-------------------------------------------------------------
    protected abstract List<SlotPatternDataDb> GetSlotPatternDbList(int slotPatternGroupId);

    /// <summary>
    /// 「カイジン召喚演出」に必要なデータのみ取得。基本（３枚）そろいの場合はNoneで良い。
    /// </summary>
    public abstract SlotPatternDataDb GetSlotPatternDataDb(int slotPatternGroupId, int id);

    /// <summary>
    /// 3枚入る前提の実装
    /// </summary>
    /// <param name="slotIdList"></param>
    /// <returns></returns>
    private int GetSlotPatternIdBySlotIdList_3_match(int slotPatternGroupId, List<int> slotIdList)
    {
        // 種類ごとに種類と数を分類
        int jockerId = GetJokerSlotId();
        // Counts how often each slot id occurs on the line, so [7, 7, 9] gives 7→2 and 9→1.
        Dictionary<int, int> typeCountList = new Dictionary<int, int>();

        foreach (int _slotId in slotIdList)
        {
            if (typeCountList.ContainsKey(_slotId))
            {
                int matchCount = typeCountList[_slotId];
                matchCount++;
                typeCountList[_slotId] = matchCount;
            }
            else
            {
                typeCountList.Add(_slotId, 1);
            }
        }

        // パターンIDを取得
        int slotId = 0;
        int matchCount2 = 0;
        bool isMatch = false;
        // A single distinct id means every card is the same, so [7, 7, 7] yields slot 7 with count
        // 3.
        if (typeCountList.Count == 1)
        {
            // パターン1種類
            slotId = ClientCommonFunc.GetDictFirst(typeCountList).Key;
            matchCount2 = ClientCommonFunc.GetDictFirst(typeCountList).Value;
            isMatch = true;
        }
        else if (typeCountList.Count == 2)
        {
            // パターン2種類
            if (ClientCommonFunc.GetDictFirst(typeCountList).Key == jockerId)
            {
                // 最初がジョーカー
                if (ClientCommonFunc.GetDictFirst(typeCountList).Value == 1)
                {
                    // ジョーカーが1ならそろえる
                    slotId = ClientCommonFunc.GetDictLast(typeCountList).Key;
                    matchCount2 = ClientCommonFunc.GetDictLast(typeCountList).Value;
                    isMatch = true;
                }
            }

            // This check mirrors the one above: two distinct ids match only when one is the joker
            // appearing once, standing in for the other. With joker J, [7, 7, J] gives slot 7 with
            // count 2, since only the non-joker count is kept. [7, J, J] or three different ids
            // leave isMatch false.
            if (ClientCommonFunc.GetDictLast(typeCountList).Key == jockerId)
            {
                // 最後尾がジョーカー
                if (ClientCommonFunc.GetDictLast(typeCountList).Value == 1)
                {
                    // ジョーカーが1ならそろえる
                    slotId         = ClientCommonFunc.GetDictFirst(typeCountList).Key;
                    matchCount2    = ClientCommonFunc.GetDictFirst(typeCountList).Value;
                    isMatch        = true;
                }
            }
        }

        // パターンリストからパターンを検索
        int patternId = 0;
        // The loop has no break, so when several patterns share the count and slot id, the last
        // one in the list wins; no match leaves 0.
        if (isMatch)
        {
            foreach (var slotPattern in GetSlotPatternDbList(slotPatternGroupId))
            {
                if (slotPattern.matchCount == matchCount2 && slotPattern.matchSlotId == slotId)
                {
                    patternId = slotPattern.id;
                }
            }
        }
        return patternId;
    }

    // マッチ情報
    public class PatternMatchInfo
    {
        public SlotMatchLineType    _slotMatchLine;
        public int                  _priority;
        public int                  _slotPattern;
    }

    //-------------------------------------------------------------
    // スロットIDマッチングからスロットパターンIDを検索
    //-------------------------------------------------------------
    public int GetMatchedSlotPatternId(int slotPatternGroupId,
        Dictionary<SlotMatchLineType, List<int>> slotListDict, out SlotMatchLineType slotMatchLine, int actableBattleKaizinCardCount = 3)
    {
        // Only a count of 3 is searched; any other count returns 0 with an Invalid line.
        int patternIdS = 0;

        if (actableBattleKaizinCardCount == 3)
        {
            // 全てのラインを検索して、結果の中で優先度高のパターンを採用する
            List<PatternMatchInfo> patternInfoList = new List<PatternMatchInfo>();
            foreach (var item in slotListDict)
            {
                List<int> _slotIdList = item.Value;

                // 検索
                int _slotPatternId = GetSlotPatternIdBySlotIdList_3_match(slotPatternGroupId, _slotIdList);
                // Zero marks a line with no pattern, so that line is skipped.
                if (_slotPatternId != 0)
                {
                    // The group's lookup must return a row for every id the matcher found, since
                    // its order is read directly.
                    SlotPatternDataDb _slotPatternData = GetSlotPatternDataDb(slotPatternGroupId, _slotPatternId);
                    PatternMatchInfo patternMatchInfo = new PatternMatchInfo();
                    patternMatchInfo._slotMatchLine = item.Key;
                    patternMatchInfo._slotPattern   = _slotPatternId;
                    patternMatchInfo._priority      = _slotPatternData.order;
                    patternInfoList.Add(patternMatchInfo);
                }
            }

            // Set before the check so the out parameter is Invalid when no line matched.
            slotMatchLine = SlotMatchLineType.Invalid;

            if (patternInfoList.Count > 0)
            {
                // 昇順でソートしてみる
                patternInfoList.Sort((PatternMatchInfo left, PatternMatchInfo right) => {
                    // Ascending sort puts the smallest order first, so it wins: lines with orders
                    // 5 and 2 yield the order-2 line. List.Sort is not stable, so with equal
                    // orders the dictionary order does not decide the winner.
                    if (left._priority < right._priority)
                        return -1;
                    else if (left._priority > right._priority)
                        return 1;

                    return 0;
                });

                // パターンを取得してみる
                PatternMatchInfo _patternMatchInfoBest = patternInfoList[0];
                patternIdS     = _patternMatchInfoBest._slotPattern;
                slotMatchLine  = _patternMatchInfoBest._slotMatchLine;
            }
        }
        else
        {
            patternIdS = 0;
            slotMatchLine = SlotMatchLineType.Invalid;
        }
        return patternIdS;
    }

    //-------------------------------------------------------------
    // スロット番号リストの辞書からスロットデータの辞書を取得
    //-------------------------------------------------------------
    public virtual void GetSlotIdDataListDict(Dictionary<SlotMatchLineType, List<int>> slotIdListDict, Dictionary<SlotMatchLineType, List<SlotIdData>> slotIdDataListDict)
    {
        // A null output dictionary returns without doing anything.
        if (slotIdDataListDict == null)
        {
            return;
        }
            
        foreach (var iter in slotIdListDict)
        {
            // Each key gets a fresh list that replaces any list already stored under it. Keys
            // absent from the input are left untouched.
            slotIdDataListDict[iter.Key] = new List<SlotIdData>();
            for (int i = 0; i < iter.Value.Count; i++)
            {
                int slotId = iter.Value[i];
                // Passes each slot id with its zero-based position on the line, so [7, 9] yields
                // SlotIdData(0, 7) and SlotIdData(1, 9).
                slotIdDataListDict[iter.Key].Add(new SlotIdData(i, slotId));
            }
        }
    }
}
