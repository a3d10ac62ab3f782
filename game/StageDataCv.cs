/*
 * A mutable value pair of a long id and an int number.
 */
using static CommonDefine;

/// <summary>
/// ステージ情報クラス
/// </summary>
public struct StageDataCv
{
	public StageDataCv(
		long id,
		int no)
	{
		_id = id;
		_no = no;
	}

	public long _id;
	public int _no;
}
