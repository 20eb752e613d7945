/*
 * Runs a move-count step and an enemy-destroy step side by side and ends when both are done. Both
 * are built with their own exit cleanup turned off, so this Exit does that cleanup once. It sets
 * the wave mode to TutorialWait, disables touch, stops every unit and shows the mask.
 */
using UnityEngine;

namespace Battle.Tutorial.Internal
{
    public class BTSCharaMoveAndEnemyDestroy : BTSBase
    {
        private BTSCharaMoveCount m_btsCharaMoveCount;
        private BTSDestoryEnemyWait m_btsDestroyEnemyWait;

        private bool m_isFinishCharaMove = false;
        private bool m_isFinishDestroyEnemyWait = false;

        public BTSCharaMoveAndEnemyDestroy(int moveCount_, bool isPlayable = false, bool isMission = false)
        {
            m_btsCharaMoveCount = new BTSCharaMoveCount(moveCount_, 0, false);
            m_btsDestroyEnemyWait = new BTSDestoryEnemyWait(isPlayable, isMission, 1, false);
        }

        override public void Prepare()
        {
            // The destroy step prepares second, so its collider and mask settings, which follow
            // the isPlayable argument, are the ones left in effect.
            m_btsCharaMoveCount.Prepare();
            m_btsDestroyEnemyWait.Prepare();
        }

        override public bool Update()
        {
            // Each finished flag latches, so a finished sub-step is not updated again.
            if (!m_isFinishCharaMove)
            {
                m_isFinishCharaMove = m_btsCharaMoveCount.Update();
            }

            if (!m_isFinishDestroyEnemyWait)
            {
                m_isFinishDestroyEnemyWait = m_btsDestroyEnemyWait.Update();
            }

            return m_isFinishCharaMove && m_isFinishDestroyEnemyWait;
        }

        override public void Exit()
        {
            Manager.enemy.ChangeWaveMode(WaveMode.TutorialWait, true);

            BTCollider.AllChara(false);
            BTCollider.Ground(false);
            BTCollider.ShipArea(false);

            CharaManager.AllChara().ReadonlyForEach((CharaBehavior chara) => {
                chara._animInfo.ChangeStopState(true);
            });

            panelTutorial.MaskColliderEnable(true);
            UIManager.EventMaskSwitch(PanelType.Main, true);
        }
    }
}
