/*
 * Builds a daily attendance calendar of at most 28 reward thumbnails. Each is numbered by day and
 * stamped if that day is already attended. An icon and a comment are chosen by the player's attend
 * type, 0, 1 or 2. UpdateUi does all of this and loads a sound container, which Deactivate
 * unloads. The close button goes through the parent AchievementUiCtrl, whose Deactivate then calls
 * Deactivate here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyStampUiCtrl : UiCtrl
{
    /// <summary>
    /// Pairs a reward type with its id, taken from the calendar rewards and later used to look up
    /// each day's icon path.
    /// </summary>
    public class DailyRewardInfo
    {
        public int _rewardType;
        public int _rewardId;

        public DailyRewardInfo(int rewardType, int rewardId)
        {
            this._rewardType = rewardType;
            this._rewardId = rewardId;
        }
    }

    /// <summary>
    /// The list is indexed by PlayerAttendTypeIconIndex values, so its order must be General,
    /// Retention, ComeBack at indices 0 to 2.
    /// </summary>
    public List<UISprite> _PlayerAttendTypeIconList;
    
    private enum PlayerAttendTypeIconIndex
    {
        /// <summary>
        /// Invalid marks attend types that have no icon; they leave every icon hidden.
        /// </summary>
        Invalid = -1,
        General = 0,
        Retention = 1,
        ComeBack  = 2
    }

    public AchievementUiCtrl _achivementUiCtrl;
    public PrefabLoader _stampThumbPrefabLoader;

    private List<DailyStampThumbUiCtrl> _thumbUiList;
    private SfxContainer _sfxContainer;
    public UILabel _PlayerAttendTypeCommentLb;

    public override void Activate()
    {
        base.Activate();
    }

    public void UpdateUi(DailyStampUiData uiData)
    {
        // 画面情報の反映
        this.ActivatePlayerAttendTypeIcon(uiData._playerAttendType);
        this.UpdatePlayerAttendTypeComment(uiData._playerAttendType);
        List<DailyRewardInfo> dailyRewardInfoList = new List<DailyRewardInfo>();
        // A null rewards list yields zero thumbnails, but _attendCalendar itself must not be null.
        if (null != uiData._attendCalendar.rewards)
        {
            foreach (Entity.RewardQuantity reward in uiData._attendCalendar.rewards)
            {
                // Collection stops at the first null reward or at 28 entries, whichever comes
                // first. For example, 31 rewards give 28 days, and a null at index 5 gives 5 days.
                if (reward != null && dailyRewardInfoList.Count < 28)
                    dailyRewardInfoList.Add(new DailyRewardInfo(reward.type, reward.id));
                else
                    break;
            }
        }

        List<GameObject> goList = new List<GameObject>();
        // The loader is asked for exactly one object per reward entry, so index i in the thumbnail
        // list lines up with index i in dailyRewardInfoList.
        _stampThumbPrefabLoader.GetGoList(dailyRewardInfoList.Count, goList);

        // The "show_parts_card" sound is bound to this object under slot "GET_01". It is kept in a
        // field so that Deactivate can unload it.
        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("show_parts_card");
        _sfxContainer.SetGameObjectSlot("GET_01", gameObject);

        this._thumbUiList = new List<DailyStampThumbUiCtrl>();

        foreach (GameObject thumb in goList)
        {
            DailyStampThumbUiCtrl thumbCtrl = thumb.GetComponent<DailyStampThumbUiCtrl>();

            // All three widgets start disabled, so only what the loop below enables is shown.
            thumbCtrl._stampSp.enabled = false;
            thumbCtrl._rewardIconTx.enabled = false;
            thumbCtrl._iconBorderSp.enabled = false;
            
            thumbCtrl.transform.localScale = new Vector3(1f, 1f, 1f);

            this._thumbUiList.Add(thumbCtrl);
        }

        int attendCount = uiData._attendCalendar.attendCnt;

        for (int i = 0; i < this._thumbUiList.Count; ++i)
        {
            DailyStampThumbUiCtrl thumb = this._thumbUiList[i];

            // Day labels are 1-based: thumbnail 0 shows "1".
            thumb._dayLb.text = (i + 1).ToString();

            DailyRewardInfo reward = dailyRewardInfoList[i];
            if (reward != null)
            {
                thumb._rewardIconTx.enabled = true;
                string filename = string.Empty;
                // The icon path comes from the reward type and id. The border is enabled together
                // with the icon.
                string path = ClientViewFunc.GetRewardIconPath(reward._rewardType, reward._rewardId, out filename);
                SpriteLoader.LoadSprite(thumb._rewardIconTx, path);            
                thumb._iconBorderSp.enabled = true;
            }

            // Stamps go on the first attendCnt days. For example, attendCnt 3 stamps days 1–3, and
            // a count larger than the number of thumbnails stamps all of them.
            if (i < attendCount)
            {
                thumb._stampSp.enabled = true;
            }
        }
    }

    private void UpdatePlayerAttendTypeComment(int playerAttendType)
    {
        // Any value other than 0, 1 or 2 leaves the label text as it was.
        if (playerAttendType == 0)
        {
            this._PlayerAttendTypeCommentLb.text = CapDbMgr.GetCap("achievement_comment_general");
        }
        else if (playerAttendType == 1)
        {
            this._PlayerAttendTypeCommentLb.text = CapDbMgr.GetCap("achievement_comment_retention");
        }
        else if (playerAttendType == 2)
        {
            this._PlayerAttendTypeCommentLb.text = CapDbMgr.GetCap("achievement_comment_comeback");
        }
    }

    public void HandleCloseBt()
    {
        // Closing goes through the parent so its end callback runs; the parent's Deactivate then
        // calls Deactivate here.
        _achivementUiCtrl.Deactivate();
    }

    public override void Deactivate()
    {
        // The container is null until UpdateUi has run at least once.
        if (this._sfxContainer != null)
        {
            SfxManager.instance.UnloadSfx(this._sfxContainer);
        }

        base.Deactivate();
    }

    private void ActivatePlayerAttendTypeIcon(int playerAttendType)
    {
        // Hiding every icon first means at most one icon is shown, and unknown types show none.
        this.DeactivateAllPlayerAttendTypeIcon();

        PlayerAttendTypeIconIndex playerAttendTypeIconIndex = this.GetPlayerAttendTypeIconIndex(playerAttendType);
        if (playerAttendTypeIconIndex != PlayerAttendTypeIconIndex.Invalid)
        {
            // The enum value becomes the list index; for example, Retention becomes index 1.
            int intPlayerAttendTypeIconIndex = System.Convert.ToInt32(playerAttendTypeIconIndex);
            NGUITools.SetActive(_PlayerAttendTypeIconList[intPlayerAttendTypeIconIndex].gameObject, true);
        }
    }
    private void DeactivateAllPlayerAttendTypeIcon()
    {
        foreach (UISprite icon in this._PlayerAttendTypeIconList)
        {
            NGUITools.SetActive(icon.gameObject, false);
        }
    }

    private PlayerAttendTypeIconIndex GetPlayerAttendTypeIconIndex(int playerAttendType)
    {
        PlayerAttendTypeIconIndex playerAttendTypeIconIndex = PlayerAttendTypeIconIndex.Invalid;

        if (playerAttendType == 0)
        {
            playerAttendTypeIconIndex = PlayerAttendTypeIconIndex.General;
        }
        else if (playerAttendType == 1)
        {
            playerAttendTypeIconIndex = PlayerAttendTypeIconIndex.Retention;
        }
        else if (playerAttendType == 2)
        {
            playerAttendTypeIconIndex = PlayerAttendTypeIconIndex.ComeBack;
        }

        return playerAttendTypeIconIndex;
    }
}
