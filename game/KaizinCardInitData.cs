/*
 * Plain holder pairing a card id with an equip slot index; nothing here validates either value.
 */
using UnityEngine;
using static Entity;

public class KaizinCardInitData
{
	public long _id;
	public int _equipSlotIndex;
}
