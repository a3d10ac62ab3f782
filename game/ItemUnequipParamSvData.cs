/*
 * Extends Entity.ItemUnequipParam only to print its slot field as a labeled, newline-terminated
 * string.
 */
using UnityEngine;

public class ItemUnequipParamSvData : Entity.ItemUnequipParam
{
	public override string ToString()
	{
		return string.Format("ItemUnequipParamSvData\nslot : {0}\n",
			slot);
	}
}
