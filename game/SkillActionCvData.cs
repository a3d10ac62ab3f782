/*
 * Wraps a skill action for ActionCvData. The subclasses add the values that go with a change: an
 * attack value, or the damage dealt together with the target's current guts.
 */
using UnityEngine;

public class SkillActionCvData : ActionCvData {
    public SkillActionCvData(SkillAction skillAction) : base(skillAction) { }
}

public class VariationInAtkActionCvData : SkillActionCvData {
    public VariationInAtkActionCvData(SkillAction skillAction, int atk) : base(skillAction) { _atk = atk; }
    public int _atk { get; private set; }
}

public class VariationInHpActionCvData : SkillActionCvData {
    public VariationInHpActionCvData(SkillAction skillAction, int damage, int targetCurGuts) : base(skillAction) {
        _damage = damage;
        _targetCurGuts = targetCurGuts;
    }
    public int _damage { get; private set; }
    public int _targetCurGuts { get; private set; }
}
