/*
 * Holds the training scene controller that owns a UI, set once at construction.
 */
using UnityEngine;

public class KaizinCardTrainingUiData : IUiData
{
	public KaizinCardTrainingUiData(KaizinCardTrainingSceneUiCtrl ownedUiCtrl)
	{
		_ownedUiCtrl = ownedUiCtrl;
	}

	public KaizinCardTrainingSceneUiCtrl _ownedUiCtrl { get; private set; }
}
