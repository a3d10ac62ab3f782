/*
 * Records an actor type, a number and a state id, all fixed at construction by private setters.
 */
using static CommonDefine;

/// <summary>
/// 基底クラスキャラクター用のcv
/// </summary>
public class StateCvData
{
	public StateCvData(
		ActorType actorType, 
		long no,
		int kaizinCardStateDbId)
	{
		_actorType = actorType;
		_no = no;
		_kaizinCardStateDbId = kaizinCardStateDbId;
	}
	public ActorType _actorType {get; private set;}
	public long _no {get; private set;}
	public int _kaizinCardStateDbId {get; private set;}

}
