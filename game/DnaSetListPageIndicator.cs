using UnityEngine;

/// <summary>
/// インジケータコントロールクラス.
/// </summary>
public class DnaSetListPageIndicator : UiCtrl
{
}
