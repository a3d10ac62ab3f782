/*
 * Shows the action buff granted by a card looked up by database id: an icon chosen by the buff's
 * action type, and the buff ratio as a whole percent. A card whose buff type is invalid hides the
 * whole control instead.
 */
using System;

public class ActionBuffUiCtrl : UiCtrl
{
    public UISprite _SlotIconSp;
    public UILabel _ActionBuffLb;

    public void ActivateAndUpdateUi(int kaizinCardDbId)
    {
        Activate();
        UpdateUi(kaizinCardDbId);
    }

    public void UpdateUi(int kaizinCardDbId)
    {
        // Hidden first so that action types without a case below leave no icon from an earlier
        // card.
        _SlotIconSp.enabled = false;

        var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);
        string actionName = null;
        string typeName = null;
        if (kaizinCardDbData.buffActionType != ActionType.InvalidType)
        {
            ClientViewFunc.GetBuffActionInfo(kaizinCardDbData.buffActionType, ref actionName, ref typeName);

            switch (kaizinCardDbData.buffActionType)
            {
                case ActionType.Special:
                    _SlotIconSp.spriteName = "icon_new_slot_test03_alpha";
                    _SlotIconSp.enabled = true;
                    break;
                case ActionType.Search:
                    _SlotIconSp.spriteName = "icon_new_slot_test04_alpha";
                    _SlotIconSp.enabled = true;
                    break;
                case ActionType.Recovery:
                    _SlotIconSp.spriteName = "icon_new_slot_test05_alpha";
                    _SlotIconSp.enabled = true;
                    break;
                case ActionType.Counter:
                    _SlotIconSp.spriteName = "icon_new_slot_test02_alpha";
                    _SlotIconSp.enabled = true;
                    break;
                case ActionType.Alliance:
                    _SlotIconSp.spriteName = "icon_new_slot_test01_alpha";
                    _SlotIconSp.enabled = true;
                    break;
            }

            // The ratio is truncated, not rounded: 0.125 becomes 12.5 and then 12.
            var percentInt = (int)Math.Floor((decimal)kaizinCardDbData.buffRatio * 100.0m);
            _ActionBuffLb.text = CapDbMgr.GetCap("percent", percentInt);
        }
        else
        {
            // When reached through ActivateAndUpdateUi, this undoes the Activate just made.
            Deactivate();

        }
    }
}
