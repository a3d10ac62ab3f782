/*
 * Shows whether a three-critical has happened: the icon renders in colour when it has and in
 * greyscale when not, and the clear mark is shown only when it has.
 */
using UnityEngine;

public class ThreeCriticalNoticeUiCtrl : UiCtrl
{
    public UITexture _CriticalIconTx;  // 三連クリティカルアイコン
    public UISprite _ClearIconSp;   // 三連クリティカルクリア済みマーク

    public void UpdateUi( bool hasOccuredThreeCritical )
    {
        string shaderName = null;

        if( hasOccuredThreeCritical )
        {
            shaderName = "Unlit/Transparent Colored";
        }
        else
        {
            shaderName = "Custom/Unlit_GreyScale";
        }

        // Shader.Find looks the shader up by name and returns null when that shader is not
        // available in the build.
        _CriticalIconTx.material.shader = Shader.Find( shaderName );
        NGUITools.SetActive( _ClearIconSp.gameObject, hasOccuredThreeCritical );
    }
}
