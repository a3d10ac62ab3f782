/*
 * Pulses the alpha of every child UISprite together while lit. Awake caches the sprites and hides
 * them, and LightOn starts the UpdateLight loop. LightOff clears the flag that ends the loop and
 * hides the sprites again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リールライトの制御.
/// </summary>
public class ReelLightUiCtrl : UiCtrl {
    private bool _lightOn;
    private UISprite[] _sprites;

    /// <summary>
    /// 必要なコンポーネントを取得.
    /// alpha値も初期化
    /// </summary>
    private void Awake()
    {
        _sprites = transform.GetComponentsInChildren<UISprite>();
        foreach (var sp in _sprites)
        {
            sp.alpha = 0;
        }
    }


    /// <summary>
    /// ライトオン.
    /// </summary>
    public void LightOn()
    {
        // The flag check keeps repeated LightOn calls from starting a second fade loop.
        if (_lightOn) { return; }
        StartCoroutine(UpdateLight());
    }


    /// <summary>
    /// light on.
    /// </summary>
    /// <returns>The light.</returns>
    public IEnumerator UpdateLight()
    {
        if (!_lightOn)
        {
            _lightOn = true;
            var x = 0.0f;
            var reelLightIntervalTime = ClientViewConst._setting._reelLightIntervalTime;
            reelLightIntervalTime = Mathf.Max(0.1f, reelLightIntervalTime);
            reelLightIntervalTime = Mathf.Min(20.0f, reelLightIntervalTime);

            while (_lightOn)
            {
                // PingPong over 0..1 repeats every 2 units of input, and the input grows by
                // 2/interval per second, so one fade in and out takes the clamped interval. With 1
                // second, alpha reaches 1 after 0.5 s and returns to 0 after 1 s.
                x = Mathf.PingPong(Time.time * 2 * (1/reelLightIntervalTime), 1);
                foreach (var sp in _sprites)
                {
                    sp.alpha = x;
                }
                // 1フレ待機.
                yield return null;
            }
        }
    }

    /// <summary> 
    /// ライトオフ.
    /// </summary>
    public void LightOff()
    {
        _lightOn = false;
        foreach (var sp in _sprites)
        {
            sp.alpha = 0;
        }
    }
}
