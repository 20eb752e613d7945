/*
 * Runs two waits at the same time. One is a mind-and-skill wait using mission slots 0 and 1. The
 * other is an enemy-destroy wait built with (isPlayable, isMission, 2, false). Once a child's
 * Update returns true it is not called again, and the step ends when both have returned true. Exit
 * does not call either child's Exit. Instead it switches the enemy side to TutorialWait mode,
 * turns off character, ground and ship colliders, freezes every character's animation and turns
 * the masks back on.
 */
namespace Battle.Tutorial.Internal
{
	/// <summary>
	/// 敵殲滅待ち。指定した技発動。指定した固有技発動
	/// </summary>
	public class BTSUseMindAndSkillAndDestroyEnemy : BTSBase
	{
		private BTSUseMindAndSkillWait m_btsUseMindAndSkillWait;
		private BTSDestoryEnemyWait m_btsDestroyEnemyWait;
		private bool m_isFinishUseMindAndSkillWait;
		private bool m_isFinishDestroyEnemyWait;

		public BTSUseMindAndSkillAndDestroyEnemy(int skillNum, int mindNum, bool isPlayable = false, bool isMission = false)
		{
			m_btsUseMindAndSkillWait = new BTSUseMindAndSkillWait(skillNum, mindNum, 0, false);
			m_btsDestroyEnemyWait = new BTSDestoryEnemyWait(isPlayable, isMission, 2, false);
		}

		public override void Prepare()
		{
			m_btsUseMindAndSkillWait.Prepare();
			m_btsDestroyEnemyWait.Prepare();
		}

		public override bool Update()
		{
			if (!m_isFinishUseMindAndSkillWait)
			{
				m_isFinishUseMindAndSkillWait = m_btsUseMindAndSkillWait.Update();
			}
			if (!m_isFinishDestroyEnemyWait)
			{
				m_isFinishDestroyEnemyWait = m_btsDestroyEnemyWait.Update();
			}
			return m_isFinishUseMindAndSkillWait && m_isFinishDestroyEnemyWait;
		}

		public override void Exit()
		{
			Manager.enemy.ChangeWaveMode(WaveMode.TutorialWait, true);
			BTCollider.AllChara(false);
			BTCollider.Ground(false);
			BTCollider.ShipArea(false);
			Battle.CharaManager.AllChara().ReadonlyForEach(chara => chara._animInfo.ChangeStopState(true));
			panelTutorial.MaskColliderEnable(true);
			UIManager.EventMaskSwitch(PanelType.Main, true);
		}
	}
}
