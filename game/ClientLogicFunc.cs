/*
 * Static, stateless helpers for battle rules: a three-way type matchup and conversions from an
 * actor to the opposing actor, the opposing target or the same-side target. The actor helpers
 * return InvalidType for any actor other than User or Opponent.
 */
using UnityEngine;

public class ClientLogicFunc
{
	//====================================
	// static methods
	//====================================
	public static CompareKaizinTypeResult CompareKaizinType(KaizinType source, KaizinType target)
	{
		// Same types, or None on either side, count as a draw. Otherwise Mechanic beats Occult,
		// Occult beats Super and Super beats Mechanic, and every other pairing is a loss for the
		// source: Mechanic against Occult gives Win, and Occult against Mechanic gives Lose.
		// InvalidResult is never returned, since every branch overwrites it.
		CompareKaizinTypeResult result = CompareKaizinTypeResult.InvalidResult;

		if(source == target || source == KaizinType.None || target == KaizinType.None)
			result = CompareKaizinTypeResult.Draw;
		else if( (source == KaizinType.Mechanic && target == KaizinType.Occult) ||
			(source == KaizinType.Occult && target == KaizinType.Super) ||
			(source == KaizinType.Super && target == KaizinType.Mechanic) )
			result = CompareKaizinTypeResult.Win;
		else
			result = CompareKaizinTypeResult.Lose;
		
		return result;
	}

	public static ActorType GetOpponentActorType(ActorType actorType)
	{
		// User and Opponent swap; any other actor, including InvalidType, gives InvalidType.
		ActorType opponentActorType = ActorType.InvalidType;

		switch(actorType)
		{
		case ActorType.User:
			opponentActorType = ActorType.Opponent;
			break;
		case ActorType.Opponent:
			opponentActorType = ActorType.User;
			break;
		}

		return opponentActorType;
	}

	public static TargetActorType GetOpponentTargetActorType(ActorType actorType)
	{
		// Does the same swap as GetOpponentActorType but returns a TargetActorType, so User gives
		// TargetActorType.Opponent.
		TargetActorType opponentTargetActorType = TargetActorType.InvalidType;

		switch(actorType)
		{
		case ActorType.User:
			opponentTargetActorType = TargetActorType.Opponent;
			break;
		case ActorType.Opponent:
			opponentTargetActorType = TargetActorType.User;
			break;
		}

		return opponentTargetActorType;
	}

	public static TargetActorType GetOurTargetActorType(ActorType actorType)
	{
		// Keeps the actor's own side: User gives TargetActorType.User and Opponent gives
		// TargetActorType.Opponent.
		TargetActorType ourTargetActorType = TargetActorType.InvalidType;

		switch(actorType)
		{
		case ActorType.User:
			ourTargetActorType = TargetActorType.User;
			break;
		case ActorType.Opponent:
			ourTargetActorType = TargetActorType.Opponent;
			break;
		}

		return ourTargetActorType;
	}
}
