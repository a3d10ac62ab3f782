/*
 * Shows an acquired-card count as up to four grade icons plus a number label. Activate hides
 * everything, and UpdateUi shows the icons and label for a given count and sprite name.
 */
using UnityEngine;

public class MissionUi_AcquiredCardListItemUiCtrl : UiCtrl
{
    #region publiv variables

    /// <summary>
    /// Needs at least four entries; only indices 0 to 3 are used.
    /// </summary>
    public UISprite[] _acquiredCardGradeIconSp;
    public UILabel _acquiredCardCountLb;

    #endregion


    #region public functions

    public MissionUi_AcquiredCardListItemUiCtrl()
        : base() { }

    public override void Activate()
    {
        base.Activate();

        for (int i = 0; i < 4; ++i)
        {
            NGUITools.SetActive(_acquiredCardGradeIconSp[i].gameObject, false);
        }

        NGUITools.SetActive(_acquiredCardCountLb.gameObject, false);
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public void UpdateUi(int cardCount, string name)
    {
        // Example: a count of 2 shows icons 0 and 1 with the sprite name and hides 2 and 3. A
        // count of 7 shows all four icons, and the label carries the full number.
        if (4 <= cardCount)
        {
            for (int i = 0; i < 4; ++i)
            {
                _acquiredCardGradeIconSp[i].spriteName = name;
                NGUITools.SetActive(_acquiredCardGradeIconSp[i].gameObject, true);
            }
        }
        else if (cardCount < 4)
        {
            for (int i = 0; i < 4; ++i)
            {
                if (i < cardCount)
                {
                    _acquiredCardGradeIconSp[i].spriteName = name;
                    NGUITools.SetActive(_acquiredCardGradeIconSp[i].gameObject, true);
                }
                else if (cardCount <= i)
                {
                    NGUITools.SetActive(_acquiredCardGradeIconSp[i].gameObject, false);
                }
            }
        }

        // A count of 0 hides the label. A negative count leaves the label as it was, while the
        // loop above hides every icon.
        if (cardCount == 0)
        {
            NGUITools.SetActive(_acquiredCardCountLb.gameObject, false);
        }
        else if (0 < cardCount)
        {
            _acquiredCardCountLb.text = cardCount.ToString();
            NGUITools.SetActive(_acquiredCardCountLb.gameObject, true);
        }
    }

    #endregion


    #region private functions

    #endregion
}
