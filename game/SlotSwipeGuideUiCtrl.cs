/*
 * Makes the swipe guide sprite blink by switching its alpha between fully opaque and fully
 * transparent every flashingInterval seconds. A coroutine started by StartEffect does the
 * switching, and it ends when StopEffect clears the flag and disables the sprite.
 */
using UnityEngine;
using System.Collections;

public class SlotSwipeGuideUiCtrl : UiCtrl
{
    public bool _isDoingEffect;
    public UISprite _swipeSp;
    public float flashingInterval = 0.7f;

    public void StartEffect()
    {
        if(_swipeSp != null){
            if(_isDoingEffect == false){
                gameObject.SetActive(true);
                _isDoingEffect = true;
                StartCoroutine(StartFlashingEffect());
            }
        }
    }

    IEnumerator StartFlashingEffect()
    {
        _swipeSp.enabled = true;

        UISprite sp = _swipeSp;
        float elapsed = 0.0f;
        // spColor is a local copy, so setting its alpha does not change the sprite. The toggle
        // reacts only to alphas of exactly 1 or 0.
        var spColor = sp.color;
        spColor.a = 1f;
        // The loop ends on the frame after StopEffect, or once the object or sprite is deactivated
        // or the sprite is disabled.
        while(gameObject.activeInHierarchy && sp.gameObject.activeInHierarchy && sp.enabled && _isDoingEffect){
            elapsed += Time.deltaTime;
            if(elapsed >= flashingInterval){
                // Time past the interval is dropped, so each phase lasts at least
                // flashingInterval.
                elapsed = 0.0f;
                if(sp.color.a == 1.0f){
                    sp.color = new Color(spColor.r, spColor.g, spColor.b, 0);
                }
                else if(sp.color.a == 0.0f){
                    sp.color = new Color(spColor.r, spColor.g, spColor.b, 1);
                }
            }
            yield return null;
        }
    }

    public void StopEffect()
    {
        _isDoingEffect = false;
        _swipeSp.enabled = false;
    }
}
