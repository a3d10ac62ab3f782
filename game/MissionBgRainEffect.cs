/*
 * Inspector-set rain colors for day and night mission backgrounds.
 */
using UnityEngine;

public class MissionBgRainEffect : MonoBehaviour {
	public Color _dayRainColor;
	public Color _nightRainColor;
}
