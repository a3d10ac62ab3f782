/*
 * Plain holder for a starting money amount and accumulated experience.
 */
using UnityEngine;
using static Entity;

public class UserInitData
{
	public long money;
	public int curAccExp;
}
