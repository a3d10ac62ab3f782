/*
 * Two public development settings: an int alwayActiveSkill defaulting to 0 and a float
 * thirdReelSpeedMultiple.
 */
using UnityEngine;

public class DevelopmentData
{
	public int alwayActiveSkill = 0;
	public float thirdReelSpeedMultiple;
}
