/*
 * Turns a mission background record into three path-and-colour sets, keyed 0, 1 and 2 for the
 * normal, fever and final backgrounds. When RbResources.Instance.useBundle is set, each set keeps
 * the record's bare prefab and sound names. Otherwise those names are prefixed with the record's
 * shared prefab and sound paths. Each colour channel is converted by ClientCommonFunc.
 */
using System;
using System.Collections.Generic;

public class BgPathColorDataRecord
{
	public string name;	// 名前
	public int r;		// red
	public int g;		// green
	public int b;		// blue
	public string sfx;	// 星域環境音
}

[System.Serializable] public class MissionBgRecord
{
	public long id;					// ID
	public string path;				// プレハブ相対パス
	public string sfxPath;			// 背景エフェクト相対パス

	public BgPathColorDataRecord normal;	// バトル背景
	public BgPathColorDataRecord fever;		// フィーバーミッション背景
	public BgPathColorDataRecord final;		// ファイナルミッション背景
}

public class BgPathColorData
{
	public string _path;	// プレハブ相対パス
	public string _sfxPath;	// 星域環境音
	
	public float _r;		// red
	public float _g;		// green
	public float _b;		// blue


	public BgPathColorData( BgPathColorDataRecord record  )
	{
		this._path		= record.name;
		this._sfxPath	= record.sfx;

		this.UpdateRgb(  record );
	}

	/// <summary>
	/// All three sets share one prefix per record, so they differ only in their names and colours.
	/// </summary>
	public BgPathColorData( BgPathColorDataRecord record, string path, string sfxPath  )
	{
		this._path		= path + record.name;
		this._sfxPath	= sfxPath + record.sfx;

		this.UpdateRgb(  record );
	}

	private void UpdateRgb( BgPathColorDataRecord record )
	{
		// An all-zero colour is read as unset and becomes white (1, 1, 1), so pure black cannot be
		// stored.
		if ( record.r == 0 && record.g == 0 && record.b == 0 ) {
			this._r = 1.0f;
			this._g = 1.0f;
			this._b = 1.0f;
		}
		else {
			this._r = ClientCommonFunc.ConvertColorIntToFloat( record.r );
			this._g = ClientCommonFunc.ConvertColorIntToFloat( record.g );
			this._b = ClientCommonFunc.ConvertColorIntToFloat( record.b );
		}
	}
}

public class MissionBgDbData
{
	public long _id;
	
	public Dictionary<long, BgPathColorData> _bgPathColorDataDic;
	
	public MissionBgDbData( MissionBgRecord missionBgRecord )
	{
		this._id = missionBgRecord.id;
		this._bgPathColorDataDic = new Dictionary<long, BgPathColorData>();

		if ( RbResources.Instance.useBundle ) {
			// These keys are the missionLevel values that MissionBgDbMgr.GetMissionBgPathColorData
			// looks up.
			this._bgPathColorDataDic.Add( 0,	new BgPathColorData( missionBgRecord.normal ) );
			this._bgPathColorDataDic.Add( 1,	new BgPathColorData( missionBgRecord.fever	) );
			this._bgPathColorDataDic.Add( 2,	new BgPathColorData( missionBgRecord.final	) );
		}
		else {
			this._bgPathColorDataDic.Add( 0, new BgPathColorData( missionBgRecord.normal, missionBgRecord.path, missionBgRecord.sfxPath ) );
			this._bgPathColorDataDic.Add( 1, new BgPathColorData( missionBgRecord.fever, missionBgRecord.path, missionBgRecord.sfxPath ) );
			this._bgPathColorDataDic.Add( 2, new BgPathColorData( missionBgRecord.final, missionBgRecord.path, missionBgRecord.sfxPath ) );
		}
	}
}
