/*
 * Tracks the remaining turns of one active battle skill and prepares its first action for display.
 * PostProcessAfterCreated must run after _actionList is filled, because its helpers read
 * _actionList[0], which throws on an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Skill
{
	public class BattleSkill
	{
		public int _skillDbId;
		public List<SkillAction> _actionList = new List<SkillAction>();

		public int _remainedTurn {
			get; private set;
		}

		public BattleSkill(int skillDbId, int durationTurn) {
			_skillDbId = skillDbId;
			_remainedTurn = durationTurn;
		}
	
		public bool IsMySelfSkill()
		{
			// Only the first action's target decides this.
			if(_actionList[0]._target == ApplyTarget.MySelf)
			{
				return true;
			}

			return false;
		}

		public void PostProcessAfterCreated()
		{
			// DecTurn runs first, so each action copies the count before it drops, and icon
			// display sees the lowered value. Duration 1 gives actions 1 and a count of 0, so no
			// icon; duration 3 gives actions 3 and a count of 2, so the icon shows.
			DecTurn();
			AddNameCapIdToFirstAction();
			DoIconDispStepToFirstAction();
		}

		private void AddNameCapIdToFirstAction()
		{
			KaizinSkillDb findData = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(_skillDbId);
			_actionList[0]._nameCapId = findData._nameCapId;
		}

		/// <summary>
		///  이펙트 중복 출력 변경 처리에 의해 베틀마지막턴에 발동한 스킬의 명칭은 필요없음. 따라서 빈 문자열로 만들어준다.
		/// </summary>
		public void RemoveNameCapIdToFirstAction() {
			_actionList[0]._nameCapId = string.Empty;
		}

		/// <summary>
		///  skill icon disp step 을 결정한다. 
		/// </summary>
		public void DoIconDispStepToFirstAction() {
			
			KaizinSkillDb findData = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(_skillDbId);

			if (findData._iconDispType ==IconDispType.DispOff) {
				return ;
			}

			// At 0 the step is left as it was.
			if (_remainedTurn > 0) {
				_actionList[0]._iconDispStep = IconDispStep.DispIcon;
			}
		}

		/// <summary>
		/// remainedTurn 을 1감소시킨다.
		/// </summary>

		public void DecTurn()
		{
			foreach (SkillAction eachAction in _actionList)
			{
				eachAction._remainTurn = _remainedTurn;
			}

			// The count stops at 0 and never goes negative.
			if(_remainedTurn > 0)
			{
				_remainedTurn--;
			}
		}
	}

	public class SkillIconData
	{
		public string _spriteName;
		public int _remainTurn;

		public SkillIconData(string spriteName, int remainTurn)
		{
			_spriteName = spriteName;
			_remainTurn = remainTurn;
		}
	}
}
