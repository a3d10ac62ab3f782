/*
 * Loads the player level table and converts between accumulated experience and level. Init keeps
 * the rows in file order and builds a parallel list of the accumulated experience at which each
 * level starts. GetLv scans that list, and the other getters turn a level into row index lv - 1 to
 * read that level's limits. Levels run from 1 to the row count. A level is 0 only when the
 * experience is below the first start value, which is 0, or when the table is empty.
 */
using System.Collections.Generic;


// プレイヤー経験値テーブルデータ
public class LevelDbMgr : DbMgr
{
	/// <summary>
	/// Sum of every row's reqExp, set by Init.
	/// </summary>
	public int _maxAccExp;

	private static LevelDbMgr _instance;
	

	// プレイヤー経験値テーブルデータリスト
	private List<LevelDataDb> _levelDataDbList
		= new List<LevelDataDb>();

	// プレイヤーレベルテーブルの累積経験値テーブル（レベルを入力して、レベル上昇に必要な累積経験値を返す）
	private List<int> _lvStartAccExpList
		= new List<int>();


	private LevelDbMgr() : base( DbId.LevelDb )
	{
	}


	//--------------------------------------------------
	/// <summary>
	/// [static]シングルトンインスタンス
	/// </summary>
	//--------------------------------------------------
	public static LevelDbMgr Instance 
	{
		get {
			if( _instance == null ){
				_instance = new LevelDbMgr();

				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	//--------------------------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	//--------------------------------------------------
	public void Init(){
		// マスタデータのパス
		string path = ResourcesPath.GetDbPath( this._dbId );

		{
			DbLoader<LevelDataDb>.Load( path, this._levelDataDbList, false );

			int accExp = 0;
			// Each row's start value is the sum of all earlier reqExp values. For example, with
			// reqExp 100, 150 and 200 the start values are 0, 100 and 250, and the total is 450.
			foreach ( var data in this._levelDataDbList ) {
				this._lvStartAccExpList.Add( accExp );
				accExp += data.reqExp;
			}
			_maxAccExp = accExp;
		}
	}


	/// <summary>
	/// プレイヤーの累積経験値からレベルを算出する。
	/// </summary>
	/// <param name="curAccExp">累積経験値。</param>
	/// <returns>プレイヤーレベル。</returns>
	public int GetLv( int curAccExp )
	{
		int lv = 0;
		
		// レベル上昇に必要な累積経験値を逆順に走査して、
		// 現在の累積経験値と突合して合致したらレベルを確定する
		int lvCount = this._lvStartAccExpList.Count;
		// Scanning from the top finds the highest level whose start value is not above the
		// experience. With start values 0, 100 and 250, an input of 120 fails at index 2, matches
		// at index 1 and gives level 2.
		for ( int i = lvCount - 1; i >= 0; i-- ) {
			// レベル上昇に必要な累積経験値
			int accExp = this._lvStartAccExpList[i];

			if ( accExp <= curAccExp ) {
				lv = ( i + 1 );
				break;
			}
		}

		return lv;
	}


	/// <summary>
	/// プレイヤーの最大レベルを取得する。
	/// </summary>
	/// <returns>プレイヤーの最大レベル。</returns>
	public int GetMaxLv()
	{
		// The level count equals the row count, because Init adds one start value per row.
		return this._lvStartAccExpList.Count;
	}


	/// <summary>
	/// レベル上昇に必要な累積経験値を得る。
	/// </summary>
	/// <param name="lv">レベル。</param>
	/// <returns>累積経験値。</returns>
	public int GetLvStartAccExp( int lv )
	{
		int lvIndex = ( lv - 1 );
		int exp = this._lvStartAccExpList[lvIndex];
		return exp;
	}


	/// <summary>
	/// 現在の累積経験値から次の獲得レベルアップに必要な累積経験値を算出する。
	/// </summary>
	/// <param name="curAccExp">プレイヤーの累積経験値。</param>
	/// <returns>次の獲得レベルアップに必要な累積経験値。</returns>
	public int GetRemainExpToNextLv( int curAccExp )
	{
		int remainExp = 0;

		// 現在のプレイヤーレベルを算出する
		int curLv = LevelDbMgr.Instance.GetLv( curAccExp );

		// 最大レベルに達していなければ
		if ( curLv < LevelDbMgr.Instance.GetMaxLv() ) {
			// 次の獲得レベルアップに必要な累積経験値
			int nextStartAccExp = LevelDbMgr.Instance.GetLvStartAccExp( curLv + 1 );
			// At the top level this branch is skipped and 0 is returned. Otherwise, with start
			// values 0, 100 and 250 and 120 experience, level 2 gives 250 - 120 = 130.
			remainExp = nextStartAccExp - curAccExp;
		}

		return remainExp;
	}


	/// <summary>
	/// UIゲージ表示用の割合を得る。
	/// 現在の累積経験値で現在のレベルに必要な経験値全体に対して、どれくらい現在レベルの経験値であるか（何％レベル上がったか）
	/// ※現在レベルの開始経験値を基準値0。終わりの経験値を基準値1とする
	/// </summary>
	/// <param name="curAccExp">プレイヤーの累積経験値。</param>
	/// <returns>パーセンテージ。これを100倍したらパーセンテージ＆ゲージ表示になるもの。</returns>
	public float GetExpRatio( int curAccExp )
	{
		float ratio = 0.0f;
		
		// 現在のプレイヤーレベルを算出する
		int curLv = LevelDbMgr.Instance.GetLv( curAccExp );

		// 最大レベルに達していなければ
		if ( curLv < LevelDbMgr.Instance.GetMaxLv() ) {
			// 現在のレベルの開始累積経験値
			int curStartAccExp = LevelDbMgr.Instance.GetLvStartAccExp( curLv );
			// 現在の累積経験値から現在のレベルの開始累積経験値を引いて、現在のレベル内で得た経験値だけにする
			int curLvExp = ( curAccExp - curStartAccExp );
			// 現在のレベルで必要な経験値
			int curRequireExp = LevelDbMgr.Instance.GetExpToLvUp( curLv );
			// The guard leaves the ratio at 0 for a row that requires no experience, and the ratio
			// is also 0 at the top level. With a level start of 100, reqExp 150 and 120
			// experience, the ratio is 20 / 150, about 0.13.
			if ( curRequireExp > 0 ) {
				// 必要な経験値全体に対して、現在のレベルでどれくらい獲得した経験値であるか
				ratio = (float)curLvExp / (float)curRequireExp;
			}
		}

		return ratio;
	}


	/// <summary>
	/// 現在のプレイヤーレベルから、次のレベルに経験値が上がるのに必要な累積経験値を返す。
	/// </summary>
	/// <param name="lv">プレイヤーレベル。</param>
	/// <returns>次のレベルに経験値が上がるのに必要な累積経験値。</returns>
	public int GetExpToLvUp( int lv )
	{
		int lvIndex = ( lv - 1 );
		LevelDataDb levelDataDb = this._levelDataDbList[lvIndex];
		return levelDataDb.reqExp;
	}


	/// <summary>
	/// 最大行動回数取得
	/// @param  accExp    累積経験値
	/// @return 最大行動回数
	/// </summary>
	public int GetMaxEnergy( int accExp )
	{
		int lv = this.GetLv( accExp );

		return this.GetMaxEnergyByLv( lv );
	}


	public int GetMaxEnergyByLv( int lv )
	{
		int index = ( lv - 1 );
		LevelDataDb levelDataDb = this._levelDataDbList[index];

		return levelDataDb.maxEnergy;
	}


	public int GetMaxAccExp()
	{
		return _maxAccExp;
	}


	/// <summary>
	/// 最大回復にかかる時間(秒)取得
	/// </summary>
	/// <param name="accExp">累積経験値</param>
	/// <returns>最大回復にかかる時間(秒)取得</returns>
	public int GetSecForRecoverStrikePoint( int accExp )
	{
		// The level is found from the accumulated experience first, and that level's row then
		// supplies the cool time.
		LevelDataDb levelDataDb = this.GetLevelDataDb( accExp );

		return levelDataDb.strikeCoolTime;
	}


	public LevelDataDb GetLevelDataDb( int accExp )
	{
		int lv = this.GetLv( accExp );

		return this.GetLevelDataDbByLv( lv );
	}


	public LevelDataDb GetLevelDataDbByLv( int lv )
	{
		int index = ( lv - 1 );
		LevelDataDb retLevelDataDb = this._levelDataDbList[index];

		return retLevelDataDb;
	}


	//コストはミッションから取る
	public int GetReqMissionEnegrgy( int missionId, int exp )
	{
		LevelDataDb levelDataDb = this.GetLevelDataDb( exp );
		int energy = 0;

		//アレスヘブン かつ アレスヘブンのイベントステージ
		int worldNo		= ClientCommonFunc.GetWorldNo( missionId );
		int eventStageNo= ClientCommonFunc.GetEventStageNo( missionId );
		// Entry 2 is used for the mission whose world number is 9 and event stage number is 2,
		// entry 1 for sub-boss and boss missions, and entry 0 for all others. The level row is
		// picked from exp before any of these choices.
		if ( worldNo == 9 && eventStageNo == 2 ) {
			energy = levelDataDb.reqMissionEnergy[2];
		}
		//サブボス ボス
		else {
			var missionDbData = MissionDbMgr.Instance.GetMissionDbData( missionId );
			if ( missionDbData.missionType == MissionType.SubBoss || missionDbData.missionType == MissionType.Boss ) {
				energy = levelDataDb.reqMissionEnergy[1];
			}
			else {
				energy = levelDataDb.reqMissionEnergy[0];
			}
		}

		return energy;
	}
}
