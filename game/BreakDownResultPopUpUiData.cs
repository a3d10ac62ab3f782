/*
 * Carries the list of item stack changes shown by the breakdown result popup. The list is stored
 * by reference, not copied.
 */
using static Entity;
using System.Collections.Generic;

/// <summary>
/// 分解結果のポップアップのデータ
/// </summary>
public class BreakDownResultPopUpUiData : PopUpUiData
{
    public List<ItemStackChanged> _normalItemStacks { get; private set; }

    public BreakDownResultPopUpUiData(List<ItemStackChanged> normalItemStacks)
        : base(UiId.PopUpUi_BreakDownResultPopUpUi, false)
    {
        _normalItemStacks = normalItemStacks;
    }
}
