/*
 * Shows consumed battle energy as a negative number; for example, 5 displays as -5.
 */
using UnityEngine;

public class ConsumedBcUiCtrl : UiCtrl {
    public SfxDigitBoard _ConsumedBcSdb;

    private SfxContainer _sfx;

    public ConsumedBcUiCtrl() {
    }

    public void ActivateAndUpdateUi (int consumedBe) {
        this.Activate ();
        this._ConsumedBcSdb.SetNumber (-1 * consumedBe);
    }
}
