/*
 * Loads the card level tables and answers level questions from a card's cumulative value. Init
 * sorts the records by infoType into per-card tables and a money list. Every static helper fetches
 * a table by card id plus extension level and reads its lvUpCalList of rising cumulative
 * thresholds. In that list, level lv begins at entry lv - 2 and ends at entry lv - 1, and level 1
 * begins at 0. Values at or past the last entry still count as the top level.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// カードレベル制テーブルデータ(各カードの横断レベルテーブル)
/// </summary>
public class LevelKaizinDbMgr : DbMgr
{
	// シングルトンインスタンス
	private static LevelKaizinDbMgr _instance;
	

	////////////////////////////////////////////////////////////////////
	// リンクテーブル参照用
	//
	// メインテーブル
	private List<LevelKaizinDbData> _levelKaizinDbDataList
		= new List<LevelKaizinDbData>();
	private Dictionary<long, LevelKaizinDbData> _levelKaizinDbDataDic
		= new Dictionary<long, LevelKaizinDbData>();

	// カード多段レベルアップ用データリスト
	private List<int> _moneyPerMatCardList = new List<int>();


	private LevelKaizinDbMgr() : base( DbId.LevelKaizinDb )
	{
	}


	//--------------------------------------------------
	/// <summary>
	/// [static]シングルトンインスタンス
	/// </summary>
	//--------------------------------------------------
	public static LevelKaizinDbMgr Instance
	{
		get
		{
			if ( _instance == null ) {
				_instance = new LevelKaizinDbMgr();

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
		var path = ResourcesPath.GetDbPath( this._dbId );

		var recordList = new List<LevelKaizinRecord>();
		DbLoader<LevelKaizinRecord>.Load( path, recordList, false );
		
		foreach ( var record in recordList ) {
			// infoType 0 rows become keyed level tables, infoType 1 rows are appended to the money
			// list in file order, and rows of any other type are dropped.
			switch ( record.infoType ) {
				case 0:
					var levelKaizinDbData = new LevelKaizinDbData( record );
					this._levelKaizinDbDataDic.Add( levelKaizinDbData.id, levelKaizinDbData );
					this._levelKaizinDbDataList.Add( levelKaizinDbData );
					break;

				case 1:
					// Several infoType 1 rows are joined into one list, so each price's position
					// depends on the order of those rows in the file.
					this._moneyPerMatCardList.AddRange( record.lvUpCalList );
					break;

				default:
					break;
			}
		}
	}


	/// <summary>
	/// カードレベル制テーブルデータを得る。
	/// </summary>
	/// <param name="id">カードID。</param>
	/// <param name="extLv">カード拡張レベルID。</param>
	/// <returns>カードレベル制テーブルデータ。</returns>
	public LevelKaizinDbData GetLevelKaizinDbData( int id, int extLv )
	{
		// The key is the sum of both values, so id 1000 with extLv 2 reads the entry stored under
		// 1002. An extension level's table is therefore stored under the card id offset by extLv.
		var key = ( id + extLv );
		var levelKaizinDbData = this._levelKaizinDbDataDic[key];

		return levelKaizinDbData;
	}


	/// <summary>
	/// カードレベル制テーブルデータリストを得る。
	/// </summary>
	/// <param name="levelKaizinDbDataList">引き渡し先のリスト。</param>
	public void GetLevelKaizinDbDataList( List<LevelKaizinDbData> levelKaizinDbDataList )
	{
		levelKaizinDbDataList.AddRange( this._levelKaizinDbDataList );
	}


	/// <summary>
	/// 指定カードIDの最大レベルアップに必要な累積値を得る。
	/// </summary>
	/// <param name="kaizinCardDbId">カードID。</param>
	/// <param name="extLv">カード拡張レベルID。</param>
	/// <returns>累積値。</returns>
	public static int GetMaxLvAccCal( int kaizinCardDbId, int extLv )
	{
		var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( kaizinCardDbId );
		return GetMaxLvAccCal( kaizinCardDbData, extLv );
	}


	/// <summary>
	/// 指定カードの最大レベルアップに必要な累積値を得る。
	/// </summary>
	/// <param name="kaizinCardDbData">カードデータ。</param>
	/// <param name="extLv">カード拡張レベルID。</param>
	/// <returns>累積値。</returns>
	public static int GetMaxLvAccCal( KaizinCardDbData kaizinCardDbData, int extLv )
	{
		// The card's levelKaizinDbId, not the card's own id, selects the table.
		var levelKaizinDbData = Instance.GetLevelKaizinDbData( kaizinCardDbData.levelKaizinDbId, extLv );

		// 最大レベルから1引くと、レベルアップに必要な累積値が記録されている配列の最大要素指数を得る
		int index = ( levelKaizinDbData.maxLv - 1 );

		// レベルアップに必要な累積値が記録されている配列の最大要素指数から1引くと、「最大レベルアップに必要な累積値」が格納されている要素指数を得る
		int index2 = ( index - 1 );
		// Entry maxLv - 2 is where the top level begins. With maxLv 3 and the list 12, 401, 900,
		// the result is 401.
		int maxAccExp = levelKaizinDbData.lvUpCalList[index2];
		
		return maxAccExp;
	}


	/// <summary>
	/// 指定カードIDの現在のレベルを得る。
	/// </summary>
	/// <param name="id">カードID。</param>
	/// <param name="extLv">カード拡張レベルID。</param>
	/// <param name="accCal">累積値。</param>
	/// <returns>現在のレベル。</returns>
	public static int GetCurLv( int id, int extLv, int accCal )
	{
		var levelKaizinDbData = Instance.GetLevelKaizinDbData( id, extLv );
		var lvUpCalList = levelKaizinDbData.lvUpCalList;
		int curLv = 0;
		
		// 最初のレベルよりも小さい累積値は全部レベル1
		if ( accCal < lvUpCalList[0] ) {
			curLv = 1;
		}
		else {
			int maxIndex = lvUpCalList.Count;
			
			// 最後のレベル以上の累積値　==　最大レベル
			if ( accCal >= lvUpCalList[maxIndex - 1] ) {
				curLv = maxIndex;
			}
			else {
				for ( int i = 1; i < maxIndex; i++ ) {
					// 当該値の前の要素指数との範囲比較を行う
					if ( accCal >= lvUpCalList[i - 1] && accCal < lvUpCalList[i] ) {

						// 要素指数は0始まりなので、i+1にする。
						curLv = ( i + 1 );
						
						// レベルが確定したのでbreak
						break;

					} // if

				} // for

			}// else

		}// else


		return curLv;
	}


  	/// <summary>
  	/// 指定カードIDの現在のレベル計算に、現在の値がどれくらい関係しているかを得る。
  	/// </summary>
  	/// <param name="id">カードID。</param>
  	/// <param name="extLv">カード拡張レベルID。</param>
  	/// <param name="accCal">累積値。</param>
  	/// <returns>関係している割合。</returns>
	public static float GetCalRatioInCurLv( int id, int extLv, int accCal )
	{
		// 指定カードIDの現在のレベル計算
		// * 累積経験値の変動
		// * 加算値の変動

		var levelKaizinDbData = Instance.GetLevelKaizinDbData( id, extLv );
		var lvUpCalList = levelKaizinDbData.lvUpCalList;
		int curLv = GetCurLv( id, extLv, accCal );
		int curLvIndex = ( curLv - 1 );
		
		// 現在の値がどれくらい関係しているかの割合
		int tDenominator = 0;
		int tMolecule = 0;

		// Level 1 is measured from 0 up to entry 0, and higher levels from entry lv - 2 up to
		// entry lv - 1. With the list 12, 401, 900 and a value of 200, level 2 gives (200 - 12) /
		// (401 - 12), about 0.48.
		if ( curLvIndex == 0 ) {
			tDenominator	= lvUpCalList[curLvIndex];
			tMolecule		= accCal;
		}
		else {
			// 最大レベルではないとき、累積値の差分を得る
			int priorLvIndex	= ( curLvIndex - 1 );
			tDenominator		= lvUpCalList[curLvIndex] - lvUpCalList[priorLvIndex];
			tMolecule			= accCal                  - lvUpCalList[priorLvIndex];
		}

		// Float division does not throw, so two equal thresholds give Infinity or NaN. A value at
		// or past the last entry gives a ratio of 1 or more.
		float ratio = ( (float)tMolecule / (float)tDenominator );

		return ratio;
	}


	/// <summary>
	/// 指定カードIDの指定したレベルに必要な累積値を得る。
	/// </summary>
	/// <param name="id">カードID。</param>
	/// <param name="extLv">カード拡張レベルID。</param>
	/// <param name="lv">レベル。</param>
	/// <returns>レベルに必要な累積値。</returns>
	public static int GetReqCalToLv( int id, int extLv, int lv )
	{
		var levelKaizinDbData = Instance.GetLevelKaizinDbData( id, extLv );
		var lvUpCalList = levelKaizinDbData.lvUpCalList;

		int cal = 0;

		if ( lv >= 1 ) {
			// レベルが最大レベルを超えた場合は、レベルマックスにする。
			// 基本的にレベルは上限突き当りでストップするので、
			// 経験値表示などの用途で使用する場合を想定。
			if( lv >= lvUpCalList.Count ){
				// Levels at or above the list length are clamped to Count - 1, and levels below 1
				// return 0. For example, with three entries, level 5 becomes 2 and returns entry
				// 1, which is 401.
				lv = lvUpCalList.Count - 1;
			}
			
			cal = lvUpCalList[lv - 1];
		}

		return cal;
	}
	
	
	/// <summary>
	/// 指定カードIDの指定したレベルの開始累積値を得る。
	/// </summary>
	/// <param name="id">カードID。</param>
	/// <param name="extLv">カード拡張レベルID。</param>
	/// <param name="lv">レベル。</param>
	/// <returns>レベルの開始累積値。</returns>
	public static int GetLvStartAccExp( int id, int extLv, int lv )
	{
		var levelKaizinDbData = Instance.GetLevelKaizinDbData( id, extLv );
		var lvUpCalList = levelKaizinDbData.lvUpCalList;

		int cal = 0;
		// Levels 0 and 1 start at 0. Any higher level lv starts at entry lv - 2, so level 3 with
		// the list 12, 401, 900 starts at 401.
		int index = (lv - 2);
		if( 0 <= index ){
			cal = lvUpCalList[index];
		}
		return cal;
	}


	/// <summary>
	/// カード5枚消費強化（お金徴収）に必要な1枚付き相場を得る。
	/// </summary>
	/// <param name="id">カードID。</param>
	/// <param name="lv">レベル。</param>
	/// <returns>必要お金。</returns>
	public int GetReqMoneyPerMatCardToEnhance( int id, int lv )
	{
		// The price comes from index lv - 1 of the joined infoType 1 list.
		var index = ( lv - 1 );
		int money = this._moneyPerMatCardList[index];
		return money;
	}
}
