/*
 * Switches the combo-number effect and the flying number texture to match a given count.
 */
using UnityEngine;

public class SfxMaximumCombo: MonoBehaviour {
	public CALVORASfxLoader _comboNumberSfxLoader;
	public SfxContainer[] _numberSfxContainerList;
	public Material[] _numberMatList;
	public UITexture _numberFlyingTexture;

	public void ChangeNumber(int number)
	{
		// The number is 1-based: 1 uses element 0 of both arrays, so the number must run from 1 to
		// the array length.
		_comboNumberSfxLoader.OverrideSfx(_numberSfxContainerList[number - 1]);
		_numberFlyingTexture.material = _numberMatList[number - 1];
	}
}
