/*
 * Serves live event entries from one of two sources, chosen by RbDebug.newDbSystem. When the flag
 * is off, Init loads the table into a dictionary keyed by id. When the flag is on, Init loads
 * nothing, and each lookup runs an SQLite query against Db.kaizinDb and builds a fresh entry from
 * the first row. If the flag is on at first access and off later, the dictionary stays empty and
 * lookups throw KeyNotFoundException.
 */
using System.Collections.Generic;


/// <summary>
/// LiveEventDbのマスタデータ管理クラス
/// </summary>
public class LiveEventDbMgr : DbMgr
{
	//--------------------------------------------------
	// メンバ変数

	// シングルトンインスタンス
	private static LiveEventDbMgr _instance;

	// LiveEventマスタデータリスト
	private Dictionary<int, LiveEventDbData> _liveEventDbDataDic
		= new Dictionary<int, LiveEventDbData>();


	//--------------------------------------------------
	// メンバ関数

	private LiveEventDbMgr() : base( DbId.LiveEventDb )
	{
	}


	/// <summary>
	/// [static]シングルトンインスタンス
	/// </summary>
	public static LiveEventDbMgr Instance
	{
		get {
			if ( _instance == null ) {
				_instance = new LiveEventDbMgr();

				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}


	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		if ( RbDebug.newDbSystem ) {
			return;
		}

		// マスタデータのパス
		var path = ResourcesPath.GetDbPath( this._dbId );

		var list = new List<LiveEventRecord>();
		DbLoader<LiveEventRecord>.Load( path, list, false );

		foreach ( var record in list ) {
			var dbData = new LiveEventDbData( record );
			this._liveEventDbDataDic.Add( dbData.id, dbData );
		}
	}


	private LiveEventDbData _GetDataFromQueryResult( SQLiteQuery q )
	{
		// Returns null when no row matches; otherwise only the first row is read, and the caller
		// releases the query afterwards.
		if ( !q.Step() )
			return null;

		return new LiveEventDbData( new LiveEventRecord()
									{
										id = q.GetInteger( "id" ),
										nameCapId = q.GetString( "name" ),
										iconSpPath = q.GetString( "iconSpPath" ),
										iconSpName = q.GetString( "iconSpName" ),
										illustPath = q.GetString( "illustPath" ),
										illustName = q.GetString( "illustName" ),
										bannerIconPath = q.GetString( "bannerIconPath" ),
										bannerIconName = q.GetString( "bannerIconName" )
									} );
	}


	public LiveEventDbData GetLiveEventDbData( int id )
	{
		if ( RbDebug.newDbSystem ) {
			var q = new SQLiteQuery( Db.kaizinDb,
									string.Format( "SELECT * FROM LiveEventAssetDb where id = {0}", id ) );
			var result = _GetDataFromQueryResult( q );
			// The query is released before returning, whether or not a row was found.
			q.Release();
			return result;
		}

		// 指定のIDと一致するマスタデータを得る
		var liveEventDbData = this._liveEventDbDataDic[id];
		return liveEventDbData;
	}

}
