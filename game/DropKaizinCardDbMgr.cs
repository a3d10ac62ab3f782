/*
 * Decides which kaizin card, if any, drops from a table at a given level. A table lists per-rarity
 * base probabilities and per-level increases, and for each rarity a set of card ids with weights.
 * GetAquireKaizinCardDbId first draws a rarity through ChoiceRarityGrade, then draws a card from
 * that rarity's weighted list. Tables load from JSON once, in every mode, into a dictionary by id.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropKaizinCardDbRecord
{
	public int id;
    public int no;
    public int enemyId;
    public List<float> kcardRarityDrop;
    public List<float> incProbPerLv;
    public List<CardDropRatioData> kcardDrop;
}

public class DropKaizinCardDbData
{
	public int _id;
	public int _no;
	public int _enemyDbId;
	public List<float> _kcardRarityDropProbList = new List<float>();
	public List<float> _incProbPerLvList = new List<float>();
	public List<CardDropRatioData> _kaizinCardDropRatioDataList = new List<CardDropRatioData>();

    /// <summary>
    /// Copies the three record lists into new lists, replacing the field initializers. The increase
    /// and card lists are read by the same rarity index as the base probability list, so each must
    /// be at least as long as it.
    /// </summary>
    public DropKaizinCardDbData(DropKaizinCardDbRecord dbRecord)
    {
	    _id = dbRecord.id;
	    _no = dbRecord.no;
	    _enemyDbId = dbRecord.enemyId;

	    _kcardRarityDropProbList = new List<float>();
        foreach (float prob in dbRecord.kcardRarityDrop)
	    {
		    _kcardRarityDropProbList.Add(prob);
	    }

	    _incProbPerLvList = new List<float>();
        foreach (float incProb in dbRecord.incProbPerLv)
	    {
		    _incProbPerLvList.Add(incProb);
	    }

	    _kaizinCardDropRatioDataList = new List<CardDropRatioData>();
        foreach (CardDropRatioData record in dbRecord.kcardDrop)
	    {
		    _kaizinCardDropRatioDataList.Add(record);
	    }
	}
}


// DropKaizinCardDbデータ管理クラス
public class DropKaizinCardDbMgr : DbMgr
{
	static DropKaizinCardDbMgr _instance = null;
	
	Dictionary<int, DropKaizinCardDbData>	_dropKaizinCardDbDataDic = new Dictionary<int, DropKaizinCardDbData>();

	private DropKaizinCardDbMgr()
		: base(DbId.DropKaizinCardDb)
	{
	}
	
	public static DropKaizinCardDbMgr Instance 
	{
		get 
		{
			if (_instance == null)
			{
				_instance = new DropKaizinCardDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		// db json -> instance
		string path = ResourcesPath.GetDbPath(_dbId);
        List<DropKaizinCardDbRecord> dbRecordList = new List<DropKaizinCardDbRecord>();
        DbLoader<DropKaizinCardDbRecord>.Load(path, dbRecordList);

        foreach (DropKaizinCardDbRecord dbRecord in dbRecordList)
		{
            DropKaizinCardDbData data = new DropKaizinCardDbData(dbRecord);
            // Add throws ArgumentException on a repeated id.
            _dropKaizinCardDbDataDic.Add(dbRecord.id, data);
		}
	}
    
	public DropKaizinCardDbData GetDropKaizinCardDbData(int id)
	{
		return _dropKaizinCardDbDataDic [id];
	}

    public int GetAquireKaizinCardDbId(int id, int lv)
    {
        DropKaizinCardDbData kaizinCardDbData = GetDropKaizinCardDbData(id);

	    int gradeIdx = ChoiceRarityGrade(kaizinCardDbData, lv);
        if (gradeIdx == -1)
        {
            // ドロップ無しのレア度だったため何も獲得できなかった
            return -1;
        }

        // The rarity index returned by ChoiceRarityGrade selects the matching entry, so kcardDrop
        // needs one entry per rarity.
        CardDropRatioData cardData = kaizinCardDbData._kaizinCardDropRatioDataList[gradeIdx];

        // GetRandomKeyByProbに渡すデータを作成
        List<KeyValuePair<int, float>> kcardProbList = new List<KeyValuePair<int, float>>();
        // items and ratio are parallel lists: item j is paired with ratio j as a key and its
        // weight.
        for (int j = 0; j < cardData.items.Count; j++)
        {
            int tmpId = cardData.items[j];
            float tmpProb = cardData.ratio[j];

            kcardProbList.Add(new KeyValuePair<int, float>(tmpId, tmpProb));
        }

		return ClientCommonFunc.GetRandomKeyByProb(kcardProbList);
    }

	int ChoiceRarityGrade(DropKaizinCardDbData dropKaizinCardDbData, int lv)
	{
	    List<int> probList = new List<int>();

	    int totalProb = 0;

		int kcardRarityDropCnt = dropKaizinCardDbData._kcardRarityDropProbList.Count;
		// Walks the rarities from last to first, so probList index 0 belongs to the last rarity.
		for (int i = kcardRarityDropCnt - 1; i >= 0; i--)
		{
		    float baseProb = dropKaizinCardDbData._kcardRarityDropProbList[i];
		    float incProb = dropKaizinCardDbData._incProbPerLvList[i];            // レベル毎に加算されていく確率

		    // The probability grows linearly from level 1 and is rounded to two decimals through
		    // N2 formatting. For example, base 10, increase 0.5 and lv 5 give 12.00, which is
		    // added as 1200.
		    float calcProb = baseProb + incProb * (lv - 1);
		    string sProb = calcProb.ToString("N2");
		    calcProb = float.Parse(sProb);

		    totalProb += (int)(calcProb * 100);                         // 浮動小数点を気にしない為に、確率をInt型の100倍で加算。パーセントは小数2位までの為、10000倍しない
		    probList.Add(totalProb);
		}

		// Draws against the integer running totals with bounds 1 and 10001; a -1 result is passed
		// on as no drop.
		int ret = ClientCommonFunc.GetRandomIndex(probList, 1, 10001);
		if (ret != -1)
		{
			// Maps the reversed index back to rarity order; for example, with 3 rarities a draw
			// index of 0 returns rarity 2.
			ret = kcardRarityDropCnt - ret - 1;		// 最少->最大だから反転する
		}

		return ret;
	}
}
