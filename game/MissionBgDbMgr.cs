/*
 * Loads the mission background table into a dictionary keyed by id and answers lookups, including
 * a random pick that avoids a given list of ids. The first access to Instance builds the manager
 * and runs PreInit, Init and PostInit in that order before any lookup.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// ミッション背景マスタデータ管理クラス
/// </summary>
public class MissionBgDbMgr : DbMgr
{
	//--------------------------------------------------
	// メンバ定数

	// シングルトンインスタンス
	private static MissionBgDbMgr _instance;

	//--------------------------------------------------
	// メンバ変数

	// ミッション背景マスタデータリスト
	private Dictionary<long, MissionBgDbData> _missionBgDataDic
		= new Dictionary<long, MissionBgDbData>();


	//--------------------------------------------------
	// メンバ関数

	private MissionBgDbMgr() : base( DbId.MissionBgDb )
	{
	}


	//--------------------------------------------------
	/// <summary>
	/// [static]シングルトンインスタンス
	/// </summary>
	//--------------------------------------------------
	public static MissionBgDbMgr Instance
	{
		get
		{
			if ( _instance == null ) {
				_instance = new MissionBgDbMgr();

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
	public void Init()
	{
		// マスタデータのパス
		string path = ResourcesPath.GetDbPath( this._dbId );

		var recordList = new List<MissionBgRecord>();
		DbLoader<MissionBgRecord>.Load( path, recordList, false );
		
		foreach ( var record in recordList ) {
			var missionBgDbData = new MissionBgDbData( record );
			// Dictionary.Add throws on a repeated background id.
			this._missionBgDataDic.Add( missionBgDbData._id, missionBgDbData );
		}
	}


	/// <summary>
	/// ミッション背景データを取得
	/// @param missionBgId ミッション背景DBのid
	/// @return ミッション背景データ
	/// </summary>
	public MissionBgDbData GetMissionBgDbData( long missionBgId )
	{
		// An unknown id throws KeyNotFoundException.
		var missionBgDbData = this._missionBgDataDic[missionBgId];

		return missionBgDbData;
	}


	// ＜MissionBgDBの参照メソッド＞

	/// <summary>
	/// パス色データを取得
	/// @param missionBgId ミッション背景DBのid
	/// @param missionLevel ミッションレベル
	/// @return パス色データ取得
	/// </summary>
	public BgPathColorData GetMissionBgPathColorData( long missionBgId, int missionLevel )
	{
		var missionBgDbData = GetMissionBgDbData( missionBgId );

		// missionLevel 0, 1 or 2 selects the normal, fever or final set; any other value throws
		// KeyNotFoundException.
		var pathColorData = missionBgDbData._bgPathColorDataDic[missionLevel];

		return pathColorData;
	}


	/// <summary>
	/// ミッション背景IDをユニークかつランダムに取得する
	/// @param curMissionBgId 現在選択されているミッション背景ID
	/// return ミッション背景ID
	/// </summary>
	public long GetUniqueMissionBgIdRandomly( long curMissionBgId, List<long> missionBgIdList )
	{
		var randomMissionBgIds = new List<long>();
		// Every table id that is absent from missionBgIdList becomes a candidate; curMissionBgId
		// is excluded only if it is in that list. With table ids 1, 2, 3 and a list of 1, 2, the
		// only candidate is 3.
		foreach ( var missionBgId in this._missionBgDataDic.Keys ) {
			int findIndex = missionBgIdList.FindIndex(
				delegate( long tempMissionBgId ) {
					return ( tempMissionBgId == missionBgId );
				} );

			// 指定リストの中に見つからない背景か？
			if ( findIndex == -1 ) {
				// ランダムで指定できる背景に追加
				randomMissionBgIds.Add( missionBgId );
			}
		}

		// リザルトからのミッション再挑戦と同じ条件のときの対応
		long uniqueMissionBgId = -1;
		if ( randomMissionBgIds.Count > 0 ) {
			// ランダムで1つ返す
			int randomIndex = ClientCommonFunc.GetRandomInt( 0, randomMissionBgIds.Count );	// @NOTICE maxは含まれない
			uniqueMissionBgId = randomMissionBgIds[randomIndex];
		}
		else {
			// 上のfindIndex == -1がtrueでなかったとき
			foreach ( var missionBgData in this._missionBgDataDic ) {
				long missionBgId = missionBgData.Key;
				// 同じミッション背景IDではないIDなら使用する
				if ( missionBgId != curMissionBgId ) {
					uniqueMissionBgId = missionBgId;
					break;
				}
			}
		}

		// 万が一、同じミッション背景IDを指定する場合
		if ( uniqueMissionBgId == -1 ) {
			// リトライ前と同じIDにする
			uniqueMissionBgId = curMissionBgId;
		}

		return uniqueMissionBgId;
	}
}
