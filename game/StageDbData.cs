/*
 * Defines the raw stage row and the runtime stage entry built from it. The constructor copies
 * scalar fields and picks the icon and illustration paths by bundle mode. It copies the card and
 * reward lists into new lists, so the entry does not share them with the record. Mission entries
 * start empty and are appended afterwards through AddMissionDbData.
 */
using System.Collections.Generic;

public class StageRecord
{
	public int				id;
	public int				world;
	public int				area;
	public int				stage;
	public string			nameCapId;
	public string			iconSpPath;
    public string			iconSpName;
	public string			illustSpPath;
    public string			illustSpName;
	public string			illustMatPath;
	public string			illustMatName;
	public List<int>		cards;
	public string			descCapId;
	public int				goalScore;
	public List<int>		rewardStages;
}

public class StageDbData
{
    public StageDbData(StageRecord record)
	{
		this.id             = record.id;
		this.world			= record.world;
		this.area			= record.area;
		this.stage			= record.stage;
		this.nameCapId		= record.nameCapId;
        if (RbResources.Instance.useBundle)
        {
            this.iconPath = record.iconSpName;
            this.illustPath = record.illustSpName;
            this.illustMatPath = record.illustMatName;
        }
        else
        {
            this.iconPath = record.iconSpPath + record.iconSpName;
            this.illustPath = record.illustSpPath + record.illustSpName;
            this.illustMatPath = record.illustMatPath + record.illustMatName;
        }

        this.cards			= new List<int>();
		// AddRange throws if the record's list is null, so each row must supply both cards and
		// rewardStages.
		this.cards.AddRange(record.cards);
		this.descCapId		= record.descCapId;
		this.goalScore		= record.goalScore;
		// Starts at -1 and is not read from the record.
		this.requiredStageDbId = -1;
		this.rewardStages	= new List<int>();
		this.rewardStages.AddRange(record.rewardStages);
		this.missionDbDataList	= new List<MissionDbData>();
	}


    // 内部のデータの設定
    public List<MissionDbData>	missionDbDataList { get; private set; }

    public int				id;
	public int				world;
	public int				area;
	public int				stage;
	public string			nameCapId;

    public List<int>		cards;                  // 行動
	public string			descCapId;              // 説明キャップID
	public int				goalScore;              // ゴールスコア
	public int				requiredStageDbId;      // 必要なステージ(ステージリストに追加してもよい？)
	public List<int>		rewardStages;           // 次に解禁するステージ

    // アイコンリソース
    public string			iconPath;
    public string			illustPath;
	public string			illustMatPath;

    /// <summary>
    /// Not set by the constructor, so it stays 0 unless assigned later.
    /// </summary>
    public int				requiredHirameki;		// 初回だけ＋スコア

    public void AddMissionDbData(MissionDbData dbData)
	{
		// The list setter is private, so this method is how outside code adds missions.
		missionDbDataList.Add(dbData);
	}


}
