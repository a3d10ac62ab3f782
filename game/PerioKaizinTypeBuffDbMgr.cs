/*
 * Loads set-effect rows, each pairing a leader kaizin type with a target kaizin type, and converts
 * their raw ints through KaizinTypeDbMgr.GetKaizinType. Lookups scan the converted list for a row
 * matching both the id and the leader type.
 */
using System.Collections.Generic;

/**
 * セット効果一行分Record
 */

public class PerioKaizinTypeBuffRecord
{
	public int			id;							//ID

	public int			leaderKaizinType;			//セット効果を作るカイジンタイプ
	public int			periodBuffKaizinType;		//セット効果の対象カイジンタイプ
}

/**
 * セット効果一行分のデータ
 */
public class PerioKaizinTypeBuffDbData
{
	public int			_id;						//ID
	
	public KaizinType	_leaderKaizinType;			//セット効果を作るカイジンタイプ
	public KaizinType	_periodBuffKaizinType;		//セット効果の対象カイジンタイプ

	public PerioKaizinTypeBuffDbData(PerioKaizinTypeBuffRecord record)
	{
		_id						= record.id;
		// Both raw ints go through the same KaizinTypeDbMgr conversion.
		_leaderKaizinType		= KaizinTypeDbMgr.GetKaizinType( record.leaderKaizinType );
		_periodBuffKaizinType	= KaizinTypeDbMgr.GetKaizinType( record.periodBuffKaizinType );
	}
}

public class PerioKaizinTypeBuffDbMgr : DbMgr
{
	////////////////////////////////////////////////////////////

	static PerioKaizinTypeBuffDbMgr _instance;

	/**
	 * @brief 生成
	 */
	PerioKaizinTypeBuffDbMgr() : base(DbId.PerioKaizinTypeBuffDb)
	{
	}

	////////////////////////////////////////////////////////////

	List<PerioKaizinTypeBuffRecord>		_perioKaizinTypeBuffRecordList	= new List<PerioKaizinTypeBuffRecord>();
	/// <summary>
	/// Holds one converted entry per raw record, in file order.
	/// </summary>
	List<PerioKaizinTypeBuffDbData>		_perioKaizinTypeBuffDbDataList	= new List<PerioKaizinTypeBuffDbData>();

		public static PerioKaizinTypeBuffDbMgr	Instance{
			get {
				if (_instance == null) {
					_instance = new PerioKaizinTypeBuffDbMgr();
					_instance.PreInit();
					_instance.Init();
					_instance.PostInit();
				}
				
				return _instance;
			}
		}

	/**
	 * セット効果ファイルの読み込み，解析
	 */
	public void Init()
	{
		string path = ResourcesPath.GetDbPath(_dbId);
		DbLoader<PerioKaizinTypeBuffRecord>.Load(path, _perioKaizinTypeBuffRecordList);		//データベースをロードする
		
		foreach (PerioKaizinTypeBuffRecord perioKaizinTypeBuffRecord in _perioKaizinTypeBuffRecordList)
		{
			PerioKaizinTypeBuffDbData perioKaizinTypeBuffDbData = new PerioKaizinTypeBuffDbData(perioKaizinTypeBuffRecord);
			_perioKaizinTypeBuffDbDataList.Add(perioKaizinTypeBuffDbData);
		}
	}

	/**
	 * 一行分のデータ取得
	 * @param dbId　セット効果DB
	 * @param leaderKaizinType　セット効果を実行するカイジンカード
	 */
	public PerioKaizinTypeBuffDbData GetPerioKaizinTypeBuffDbData( int dbId, KaizinType leaderKaizinType )
	{
		PerioKaizinTypeBuffDbData perioKaizinTypeBuffDbData = null;
		// The scan has no break, so when several rows match, the last one in file order wins. With
		// no match, the result is null.
		for( int ii = 0; ii < _perioKaizinTypeBuffDbDataList.Count; ++ii ){
			//一行分のデータ取得
			PerioKaizinTypeBuffDbData tmpData = _perioKaizinTypeBuffDbDataList[ii];

			//DBのID＝缶バッチのID　==> 野暮だけど入れておく
			//セット効果を実行するカイジンカードの確認
			if (( tmpData._id == dbId ) &&
			    ( tmpData._leaderKaizinType == leaderKaizinType )) {
				perioKaizinTypeBuffDbData = tmpData;
			}
		}
		return perioKaizinTypeBuffDbData;
	}
}
