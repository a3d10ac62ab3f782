/*
 * Holds a background texture and an overlay texture that Init sets and that must be set before
 * Start; Start loads the same path into both with the color taken from the data.
 */
using UnityEngine;

/// <summary>
/// 背景画像の変更
/// </summary>
class BgImgChanger
{
	UITexture _bgTx;
	UITexture _overlayTx;


	//============================================================
	// 背景画像 start 時に合わせて色を塗り替える
	//============================================================
	public void Init(UITexture bgTx, UITexture overlayTx)
	{
		_bgTx = bgTx;
		_overlayTx = overlayTx;
	}


	public void Start(BgPathColorData bgPathColorData, float timeout)
	{
        // 背景の書き換え
        SpriteLoader.LoadSprite(_bgTx, bgPathColorData._path, new Color(bgPathColorData._r, bgPathColorData._g, bgPathColorData._b));

        //============================================================
        // オーバーレイの書き換え
        //============================================================

        SpriteLoader.LoadSprite(_overlayTx, bgPathColorData._path, new Color(bgPathColorData._r, bgPathColorData._g, bgPathColorData._b));
    }
}
