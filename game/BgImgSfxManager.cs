/*
 * Fades in an effect prefab under a parent, and later fades it out and removes it. Init builds a
 * container object, instantiates the prefab inside it, scales its sprites to the screen aspect and
 * records each sprite's color. The StartSfx coroutine then raises every recorded color from black
 * toward that color. Stop runs StopSfx, which lowers the colors to black and then destroys the
 * container and this component; disabling the component destroys both at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 背景画像SFXの管理
/// </summary>
class BgImgSfxManager: MonoBehaviour
{
    GameObject _sfxGo;
    Dictionary<UISprite, Color> _sprites;


    public void Start()
    {
    }
    

    public Object Init(string sfxPathStr, long cmSlotPatternProbDbId, Transform parentTransform)
    {
        // An empty path creates nothing and returns null, so _sprites stays null and a later Stop
        // only destroys this component.
        if (sfxPathStr.Length == 0)
        {
            return null;
        }

        _sfxGo = new GameObject("BgImgSfx");
        _sfxGo.transform.parent = parentTransform;
        _sfxGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // 画面のアスペクト比に合わせて大きくする
        float aspectRatio = RootUiCtrl.CalcScreenAspectRatioModifier();

        Object obj = RbResources.Instance.Load(sfxPathStr, typeof(GameObject));
        GameObject go = obj as GameObject;

        // 位置
        Vector3 pos = go.transform.position;
        GameObject sfxGo = Instantiate(obj, pos, go.transform.localRotation) as GameObject;
        sfxGo.transform.parent = _sfxGo.transform;

        // 背景画像SFXの UISpriteの取得

        _sprites = new Dictionary<UISprite, Color>();

        UISprite[] uisps = sfxGo.GetComponentsInChildren<UISprite>();

        foreach (UISprite sp in uisps)
        {
            sp.depth = 0;

            // スケールをアスペクト比に合わせる
            float scaleX    = sp.cachedTransform.localScale.x * aspectRatio;
            float scaleY    = sp.cachedTransform.localScale.y * aspectRatio;
            float scaleZ    = sp.cachedTransform.localScale.z;
            sp.cachedTransform.localScale = new Vector3(scaleX, scaleY, scaleZ);
            
            // The color at load time is the fade target; GetComponentsInChildren returns each
            // sprite once, so Add meets no duplicate keys.
            _sprites.Add(sp, sp.color);
        }

        StartCoroutine(StartSfx());

        return sfxGo;
    }


    IEnumerator StartSfx()
    {
        float elapsed = 0f;
        float interval = 1.7f;

        while (true)
        {
            elapsed = elapsed + Time.deltaTime;

            if (elapsed > interval || _sprites == null)
            {
                break;
            }

            foreach (KeyValuePair<UISprite, Color> sp in _sprites)
            {
                // Sprites destroyed elsewhere compare equal to null in Unity and are skipped.
                if (sp.Key != null)
                {
                    // Example: at 0.85 seconds of the 1.7 second interval the ratio is 0.5, so a
                    // sprite recorded as (0.8, 0.6, 0.4) shows (0.4, 0.3, 0.2), and the
                    // three-value Color sets alpha to 1.
                    float r = Mathf.Lerp(0.0f, sp.Value.r, elapsed / interval);
                    float g = Mathf.Lerp(0.0f, sp.Value.g, elapsed / interval);
                    float b = Mathf.Lerp(0.0f, sp.Value.b, elapsed / interval);
                    sp.Key.color = new Color(r, g, b);
                }
            }

            yield return null;
        }
    }
    

    public void Update()
    {
        
    }


    public void Stop()
    {
        StartCoroutine(StopSfx());
    }


    /// <summary>
    /// Spriteの色を徐々に0にしてから破棄する
    /// </summary>
    IEnumerator StopSfx()
    {
        float elapsed= 0f;
        float interval = 1.7f;

        while (true)
        {
            elapsed = elapsed + Time.deltaTime;
            if (elapsed > interval || _sprites == null)
            {
                break;
            }

            foreach (KeyValuePair<UISprite, Color> sp in _sprites)
            {
                if (sp.Key != null)
                {
                    float r = Mathf.Lerp(sp.Value.r, 0.0f, elapsed / interval);
                    float g = Mathf.Lerp(sp.Value.g, 0.0f, elapsed / interval);
                    float b = Mathf.Lerp(sp.Value.b, 0.0f, elapsed / interval);
                    sp.Key.color = new Color(r, g, b);
                }
            }

            yield return null;
        }

        if (_sfxGo)
        {
            GameObject.Destroy(_sfxGo);
        }

        GameObject.Destroy(this);
    }


    void OnDisable()
    {
        if (_sfxGo)
        {
            GameObject.Destroy(_sfxGo);
        }

        GameObject.Destroy(this);
    }
}
