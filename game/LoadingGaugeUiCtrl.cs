/*
 * UI controller with a slider and a label; Awake resets the slider to zero when one is assigned.
 */
using UnityEngine;

public class LoadingGaugeUiCtrl : UiCtrl {
    public UISlider _slider;
    public UILabel _label;

    void Awake() {
        if ( _slider != null ) {
            _slider.sliderValue = 0;
        }
    }
}
