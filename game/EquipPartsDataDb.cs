/*
 * Holds one equip parts row: slot categories, exp cap and energy.
 */
using UnityEngine;

public class EquipPartsDataDb
{
	public int	id;
	public int	slot1Category;
	public int	slot2Category;
	public int	slot3Category;
	public int	maxTrainingExp;
    public int equipEnergy;
}
