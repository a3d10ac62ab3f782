/*
 * Declares enums for tween triggers, play direction and enable or disable conditions; Direction
 * and DisableCondition share -1, 0 and 1, so the sign marks reverse or forward and zero the
 * neutral case.
 */
namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,

        OnHoverTrue,
        OnHoverFalse,

        OnPressTrue,
        OnPressFalse,

        OnActivate,
        OnActivateTrue,
        OnActivateFalse,

        OnDoubleClick,

        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    public enum Direction
    {
        Reverse = -1,
        Toggle  = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
