/*
 * Plain holder for a player id and account id, with public mutable fields.
 */
using UnityEngine;
using static Entity;

public class AccountInitData
{
	public long playerId;
	public string accountId;
}
