/*
 * Each Awake stores this component in the static Instance, exposing its slot-pattern probability
 * asset globally.
 */
using UnityEngine;

public class DbObjectManager : MonoBehaviour {

	public static DbObjectManager Instance;

    public CmSlotPatternProbDbSo _cmSlotPatternProbDbSo;

	void Awake() {
		Instance = this;
	}
}
