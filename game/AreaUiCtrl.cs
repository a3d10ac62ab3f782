/*
 * Holds an area number and an indicator object, with no behaviour of its own.
 */
using UnityEngine;

public class AreaUiCtrl : UiCtrl
{
	public int _areaNo;
	public GameObject _AreaIndicatorUi;
}
