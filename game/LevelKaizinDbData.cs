/*
 * Holds the card level-table rows: LevelKaizinRecord is the row as loaded, and LevelKaizinDbData
 * is the kept form of an infoType 0 row.
 */
using System;
using System.Collections.Generic;


[System.Serializable] public class LevelKaizinRecord
{
	public int		id;				// カードID
	public int		infoType;		// 用途
	public List<int> lvUpCalList;	// [0:12:401]カードをレベル1にするのに必要な累積加算値
	public int		maxLv;			// カード最大レベル
}


/// <summary>
/// カードレベル制テーブルデータ(各カードの横断レベルテーブル)
/// </summary>
public class LevelKaizinDbData
{
	public int		id;				// カードID
	public List<int> lvUpCalList;	// [0:12:401]カードをレベル1にするのに必要な累積加算値
	public int		maxLv;			// カード最大レベル


	public LevelKaizinDbData( LevelKaizinRecord record )
	{
		this.id			= record.id;
		// The threshold list is copied into a new list, so the entry owns its own values.
		this.lvUpCalList= new List<int>( record.lvUpCalList );
		this.maxLv		= record.maxLv;
	}
}
