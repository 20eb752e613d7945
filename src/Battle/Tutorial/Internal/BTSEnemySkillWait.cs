/*
 * Releases one enemy, found by index among alive, active enemy units, and waits until it enters
 * the Skill or Combi state. It then waits three more seconds, and Exit stops the enemy again. The
 * state check comes after the timer check, so the countdown begins on the update after the skill
 * is seen.
 */
using Battle.Tutorial.UI;
using UnityEngine;

namespace Battle.Tutorial.Internal
{
	public class BTSEnemySkillWait : BTSBase
	{
		private float waitTimer = 3.0f;
		private bool hasEnemyUseSkill = false;
		private int useIndex = 0;
		private CharaBehavior useEnemy;

		public BTSEnemySkillWait(int useEnemyIndex)
		{
			isPlayable = false;
			useIndex = useEnemyIndex;
		}

		override public void Prepare()
		{
			useEnemy = CharaManager.Search(TagChara.Enemy, TagMove.Chara, TagStatus.AliveActive)
				.FirstOrNull((CharaBehavior chara) => { return chara._charaParamInfo.index == useIndex; });

			useEnemy._animInfo.ChangeStopState(false);
		}

		override public bool Update()
		{
			if(hasEnemyUseSkill)
			{
				waitTimer -= DeltaTime;
				if(waitTimer <= 0.0f)
				{
					return true;
				}
			}

			if(useEnemy._animInfo.state == eCharaState.Skill || useEnemy._animInfo.state == eCharaState.Combi)
			{
				hasEnemyUseSkill = true;
			}

			return false;
		}

		override public void Exit()
		{
			useEnemy._animInfo.ChangeStopState(true);
		}
	}
}
