/*
 * Holds the player id, account id and id type, which only UpdateAccountSvData can set, always
 * replacing all three together.
 */
using UnityEngine;
using static Entity;

public class AccountClData
{
	public long _playerId { get; private set; }
	public string _accountId { get; private set; }
	public int _idType { get; private set; }

	public void UpdateAccountSvData(long playerId, string accountId, int IdType)
	{
		_playerId = playerId;
		_accountId = accountId;
		_idType = IdType;
	}
}
