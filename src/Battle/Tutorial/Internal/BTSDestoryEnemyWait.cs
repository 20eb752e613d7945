/*
 * Waits until no alive, active enemy remains, then lets three more seconds pass before finishing.
 * Prepare releases alive units and sets touch and the event mask from isPlayable. In mission mode
 * it also records the enemy count and drives a mission counter from it. With isExit set, the last
 * kill sets the wave mode to TutorialWait, and Exit restores the locked state.
 */
using UnityEngine;

namespace Battle.Tutorial.Internal
{
    public class BTSDestoryEnemyWait : BTSBase
    {
        private float explosionWaitTimer = 3f;
        private bool isExit = true;
        private bool enemyDestroied = false;
        private bool isMission = false;
        private int missionUIIdx = 0;
        /// <summary>
        /// Number of enemies at Prepare; stays 0 outside mission mode.
        /// </summary>
        private int m_tgtCount = 0;

        public BTSDestoryEnemyWait(bool isPlayable = false, bool isMission = false, int missionUIIdx = 0, bool isExit_ = true)
        {
            this.isPlayable = isPlayable;
            this.isMission = isMission;
            this.missionUIIdx = missionUIIdx;
            isExit = isExit_;
        }

        override public void Prepare()
        {
            CharaManager.Search(TagChara.All, TagMove.All, TagStatus.AliveActive).ReadonlyForEach((CharaBehavior chara) =>
            {
                chara._animInfo.ChangeStopState(false);
            });

            BTCollider.AllChara(isPlayable);
            BTCollider.Ground(isPlayable);
            BTCollider.ShipArea(isPlayable);

            panelTutorial.MaskColliderEnable(!isPlayable);
            UIManager.EventMaskSwitch(PanelType.Main, isPlayable);

            if (isMission)
            {
                var charaSearch = CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.AliveActive);

                m_tgtCount = charaSearch.Count();

                panelTutorial.RenewMissionCount(missionUIIdx, 0, m_tgtCount);
            }
        }

        override public bool Update()
        {
            if (enemyDestroied)
            {
                // The three-second countdown starts only on the update after the kill is seen, so
                // the step always ends at least one update after the last enemy is gone.
                explosionWaitTimer -= DeltaTime;

                if(explosionWaitTimer <= 0f)
                {
                    return true;
                }
            }
            else
            {
                var charaSearch = CharaManager.Search(TagChara.Enemy, TagMove.All, TagStatus.AliveActive);

                int curEnemyNum = charaSearch.Count();

                if (isMission)
                {
                    // Kills are derived from the live count: with 3 enemies at Prepare and 1 left,
                    // the counter reads "2/3".
                    panelTutorial.RenewMissionCount(missionUIIdx, m_tgtCount - curEnemyNum, m_tgtCount);

                    // This equality holds only when curEnemyNum is 0, so the clear animation plays
                    // in the same update as the final kill.
                    if (m_tgtCount - curEnemyNum == m_tgtCount)
                    {
                        panelTutorial.MissionCountAnimation(missionUIIdx, "tutorial_theme_CLEAR");
                    }
                }

                if (curEnemyNum == 0)
                {
                    if (isExit)
                    {
                        Manager.enemy.ChangeWaveMode(WaveMode.TutorialWait, true);
                    }

                    enemyDestroied = true;
                    // Reset here, so the wait starts from three seconds at the moment of the kill.
                    explosionWaitTimer = 3f;
                }
            }

            return false;
        }

        override public void Exit()
        {
            if (isExit)
            {
                BTCollider.AllChara(false);
                BTCollider.Ground(false);
                BTCollider.ShipArea(false);

                CharaManager.AllChara().ReadonlyForEach((CharaBehavior chara) =>
                {
                    chara._animInfo.ChangeStopState(true);
                });

                panelTutorial.MaskColliderEnable(true);

                UIManager.EventMaskSwitch(PanelType.Main, true);
            }
        }
    }
}
