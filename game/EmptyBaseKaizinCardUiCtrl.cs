using UnityEngine;

/// <summary>
/// BaseKaizinCardUIコントローラ。
/// </summary>
public class EmptyBaseKaizinCardUiCtrl : UiCtrl
{
}
