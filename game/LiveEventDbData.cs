/*
 * Carries a live event's caption ids and its icon and banner asset paths from the loaded record
 * into the form the game reads. When RbResources.Instance.useBundle is set, only the asset names
 * are kept. Otherwise each path is the record's folder joined to the name; for example, folder
 * "ui/" and name "icon" give "ui/icon".
 */
using System;


// LiveEventDbマスタデータ
[System.Serializable] public class LiveEventRecord
{
	public int		id;						// ID
	public string	nameCapId;				// テロップ名
	public string	descCapId;				// 説明テロップID
	public string	iconSpPath;				// アイコン相対パス
	public string	iconSpName;				// アイコン名
	
	public string	illustPath;				// イラスト画像のパス
	public string	illustName;				// イラスト画像名

	public string	bannerIconPath;			// バナー画像のパス
	public string	bannerIconName;			// バナー画像名
}


// LiveEventデータベースデータ
public class LiveEventDbData
{
	public	int		id;						// ID
	public	string	nameCapId;				// テロップ名ID
	public	string	descCapId;				// 説明テロップID
	public	string	iconSpPath;				// アイコン相対パス
	public	string	bannerIconPath;			// ライブイベントのバナー画像のパス


	public LiveEventDbData( LiveEventRecord record )
	{
		this.id 		 = record.id;
		this.nameCapId	 = record.nameCapId;
		this.descCapId	 = record.descCapId;
		
		if ( RbResources.Instance.useBundle ) {
			this.iconSpPath			= record.iconSpName;
			this.bannerIconPath		= record.bannerIconName;
		}
		else {
			this.iconSpPath			= record.iconSpPath + record.iconSpName;
			this.bannerIconPath		= record.bannerIconPath + record.bannerIconName;
		}
	}
} // end of public class LiveEventDbData
