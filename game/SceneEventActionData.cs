/*
 * Records a scene event as a client action with three integers that the caller sets through
 * SendInfo1 and SendInfo2 before serializing. Fields left unset stay 0, so the array always has
 * three values after the head, e.g. [<head>,0,7,12] when only SendInfo2(7, 12) was called.
 */
using ClientActionType = Entity.ClientActionType;
using UnityEngine;
using System.Text;

public class SceneEventActionData : ClientActionData
{
	int _missionId_MissionEnter_MissionScene;
	int _argInteger_TriggerCheckerMissionEnter;
	int _currentMissionId_TriggerCheckerMissionEnter;

	public SceneEventActionData()
		: base(ClientActionType.SceneEvent)
	{
	}

	public void SendInfo1(int missionId)
	{
		_missionId_MissionEnter_MissionScene = missionId;
	}

	public void SendInfo2(int argInteger, int currentMissionId)
	{
		_argInteger_TriggerCheckerMissionEnter = argInteger;
		_currentMissionId_TriggerCheckerMissionEnter = currentMissionId;
	}

	public override string GetJsonArray()
	{
		var sb = new StringBuilder(1024);
		sb.Append("[");
		sb.Append(GetJsonArrayHead());
		sb.Append(",");
		sb.AppendFormat(_missionId_MissionEnter_MissionScene.ToString());
		sb.Append(",");
		sb.Append(_argInteger_TriggerCheckerMissionEnter.ToString());
		sb.Append(",");
		sb.Append(_currentMissionId_TriggerCheckerMissionEnter.ToString());
		sb.Append("]");
		return sb.ToString();
	}
}
