/*
 * Fills a fixed list of icon sprites with debuff icons first and buff icons after them, then hides
 * any unused sprites.
 */
using System.Collections.Generic;

/// LineUpUi用スキルのアイコンを表示するUi
public class SkillIconsUiCtrl : UiCtrl {
  public List<UISprite> _iconSps;

  public override void Init(IUiInitData initData = null) {
    base.Init(initData);
  }

  public void ActivateAndUpdateUi(List<Skill.SkillIconData> buffSkillIconDataList, List<Skill.SkillIconData> debuffSkillIconDataList = null) {
    Activate();
    UpdateUi(buffSkillIconDataList, debuffSkillIconDataList);
  }

  public override void Activate() {
    base.Activate();
  }

  public void UpdateUi(List<Skill.SkillIconData> buffSkillIconDataList, List<Skill.SkillIconData> debuffSkillIconDataList) {
    // Shared slot index across all three loops. Example with 8 sprites, 2 debuffs and 3 buffs:
    // slots 0-1 get debuffs, 2-4 get buffs and 5-7 are hidden. With a null debuff list, buffs
    // start at slot 0. The combined count must not exceed _iconSps.Count.
    int iconCount = 0;
    // デバフ
    if (null != debuffSkillIconDataList) {
      for (; iconCount < debuffSkillIconDataList.Count; ++iconCount) {
        Skill.SkillIconData skillIconData = debuffSkillIconDataList[iconCount];
        _iconSps[iconCount].gameObject.SetActive(true);
        _iconSps[iconCount].spriteName = skillIconData._spriteName;
      }
    }

    // Statusアップ
    for (int i = 0; i < buffSkillIconDataList.Count; ++i) {
      Skill.SkillIconData skillIconData = buffSkillIconDataList[i];
      _iconSps[iconCount].gameObject.SetActive(true);
      _iconSps[iconCount].spriteName = skillIconData._spriteName;
      ++iconCount;
    }

    // 残りを非表示
    for (; iconCount < _iconSps.Count; ++iconCount) {
      _iconSps[iconCount].gameObject.SetActive(false);
    }
  }
}
