/*
 * Loads the leader master table once and serves lookups by leader id or by kaizin type. The first
 * read of Instance constructs the manager and runs PreInit, Init and PostInit in that order. Init
 * fills the dictionary keyed by id, and the getters only read it.
 */
using System.Collections.Generic;


/// <summary>
/// リーダー関連のマスタデータ管理クラス。
/// </summary>
public class LeaderDbMgr : DbMgr
{
	// シングルトンインスタンス
	private static LeaderDbMgr _instance;

	// リーダーマスタデータリスト
	private Dictionary<long, LeaderDbData> _leaderDbDataDic
		= new Dictionary<long, LeaderDbData>();


	private LeaderDbMgr() : base( DbId.LeaderDb )
	{
	}


	/// <summary>
	/// シングルトンインスタンス。
	/// </summary>
	public static LeaderDbMgr Instance
	{
		get
		{
			if ( _instance == null ) {
				_instance = new LeaderDbMgr();

				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}

			return _instance;
		}
	}


	/// <summary>
	/// 初期化。
	/// </summary>
	public void Init()
	{
		var path = ResourcesPath.GetDbPath( this._dbId );

		var list = new List<LeaderRecord>();
		DbLoader<LeaderRecord>.Load( path, list, false );

		foreach ( var record in list ) {
			var leaderDbData = new LeaderDbData( record );
			// Dictionary.Add throws on a repeated leader id, so each id may appear only once in
			// the table.
			this._leaderDbDataDic.Add( leaderDbData.id, leaderDbData );
		}
	}


	/// <summary>
	/// リーダーマスタデータを得る。
	/// </summary>
	/// <param name="id">リーダーID。</param>
	/// <returns>リーダーマスタデータ。</returns>
	public LeaderDbData GetLeaderDbData( long id )
	{
		// An id that is not in the table throws KeyNotFoundException instead of returning null.
		var leaderDbData = this._leaderDbDataDic[id];
		return leaderDbData;
	}


	/// <summary>
	/// リーダーマスタデータを得る。
	/// </summary>
	/// <param name="kaizinType">制圧タイプ。</param>
	/// <returns>リーダーマスタデータ。</returns>
	public LeaderDbData GetLeaderDbData( KaizinType kaizinType )
	{
		LeaderDbData ret = null;

		// Returns the first entry the dictionary enumerates whose type matches, or null when none
		// matches.
		foreach ( var data in this._leaderDbDataDic.Values ) {
			if ( data.kaizinTypeId == (int)kaizinType ) {
				ret = data;
				break;
			}
		}

		return ret;
	}


	/// <summary>
	/// リーダーIDを得る。
	/// </summary>
	/// <param name="kaizinType">制圧タイプ。</param>
	/// <returns>リーダーID。</returns>
	public static int GetLeaderDbId( KaizinType kaizinType )
	{
		var data = Instance.GetLeaderDbData( kaizinType );
		// When no leader has this type, data is null and this line throws NullReferenceException.
		return data.id;
	}


	public int GetLeaderCount()
	{
		return this._leaderDbDataDic.Count;
	}
}
