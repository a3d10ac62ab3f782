/*
 * Wraps a raid room brief from the server entity and exposes its open state as the client
 * RaidState, recomputed on each read. GetRaidRoomCvData hands the same brief to a new
 * RaidRoomSimpleCvData.
 */
using UnityEngine;
using static CommonDefine;

public class RaidRoomSimpleData
{
	private Entity.RaidRoomBrief2 _raidRoomBrief;

	public RaidRoomSimpleData(Entity.RaidRoomBrief2 raidRoomBrief)
	{
		_raidRoomBrief = raidRoomBrief;
	}

	public RaidState _raidState
	{
		get
		{
			// Any open state other than None, Opened or Closed yields InvalidState.
			RaidState state = RaidState.InvalidState;

			switch(_raidRoomBrief.openState)
			{
			case RaidOpenState.None:
				state = RaidState.NoneState;
				break;
			case RaidOpenState.Opened:
				state = RaidState.OpenedState;
				break;
			case RaidOpenState.Closed:
				state = RaidState.ClosedState;
				break;
			}

			return state;
		}
	}

	public RaidRoomSimpleCvData GetRaidRoomCvData()
	{
		RaidRoomSimpleCvData raidRoomCvData = new RaidRoomSimpleCvData(_raidRoomBrief);
		return raidRoomCvData;
	}
}
