/*
 * Wraps a KaizinCardEvolveUiCtrl reference as IUiInitData so it can be passed to a controller's
 * Init.
 */
using UnityEngine;


public class EvolveBaseCardUiInitData : IUiInitData {
    public KaizinCardEvolveUiCtrl _kaizinCardEvolveUiCtrl;

    public EvolveBaseCardUiInitData(KaizinCardEvolveUiCtrl kaizinCardEvolveUiCtrl) {
        _kaizinCardEvolveUiCtrl = kaizinCardEvolveUiCtrl;
    }
}
