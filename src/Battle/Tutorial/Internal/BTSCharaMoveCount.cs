/*
 * Counts player unit moves until a target count is reached and shows the progress in one mission
 * counter. Prepare releases alive units, sets touch and the event mask from isPlayable, and clears
 * the snapshot. The first Update records each player unit's starting grid cell. A unit's move
 * counts once it has been seen walking and is later seen waiting on a cell other than its recorded
 * one; that cell then becomes its new origin.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle.Tutorial.Internal
{
    public class BTSCharaMoveCount : BTSBase
    {
        /// <summary>
        /// Per-unit tracking record, keyed by the unit's index: the last counted grid cell and
        /// whether the unit was last seen walking.
        /// </summary>
        private class CharaState
        {
            public int tgtIdx;
            public int originX;
            public int originZ;
            public eCharaState state;
        }

        /// <summary>
        /// When false, Exit does nothing; BTSCharaMoveAndEnemyDestroy builds the step this way and
        /// does the cleanup itself.
        /// </summary>
        private bool m_isExit = true;
        private int m_moveTgtCount = 0;
        private int m_moveCount = 0;
        private int m_missionUIIdx = 0;
        private List<CharaState> m_stateList = null;

        public BTSCharaMoveCount(int targetCount_ = 1, int missionUIIdx_ = 0, bool isExit_ = true)
        {
            m_moveTgtCount = targetCount_;
            m_moveCount = 0;

            m_missionUIIdx = missionUIIdx_;

            m_isExit = isExit_;

            // Shows "0/target" as soon as the step is built, before Prepare runs.
            panelTutorial.RenewMissionCount(m_missionUIIdx, m_moveCount, m_moveTgtCount);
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

            m_stateList = null;
        }

        override public bool Update()
        {
            var charaSearch = CharaManager.Search(TagChara.Player, TagMove.All, TagStatus.AliveActive);

            // Built on the first Update after Prepare. Units that appear later have no record, so
            // Find returns null for them and their moves are never counted.
            if (m_stateList == null)
            {
                m_stateList = new List<CharaState>();

                foreach (CharaBehavior chara in charaSearch.Copy())
                {
                    CharaState state = new CharaState();
                    state.tgtIdx = chara._charaParamInfo.index;
                    state.originX = GroundManager.GetGroundX(chara._transform.position);
                    state.originZ = GroundManager.GetGroundZ(chara._transform.position.z);
                    state.state = eCharaState.Wait;

                    m_stateList.Add(state);
                }
            }

            foreach (CharaBehavior _chara in charaSearch.Copy())
            {
                if (_chara._animInfo.state == eCharaState.Walk)
                {
                    var state = m_stateList.Find(state_ => state_.tgtIdx == _chara._charaParamInfo.index);

                    if (state != null)
                    {
                        state.state = eCharaState.Walk;
                    }
                }
                else if (_chara._animInfo.state == eCharaState.Wait)
                {
                    var state = m_stateList.Find(state_ => state_.tgtIdx == _chara._charaParamInfo.index);

                    // Only a unit marked as walking is checked, so a waiting unit is not counted
                    // twice. If it stopped back on its origin cell, it stays marked and counts
                    // only when it later stops on another cell.
                    if (state != null && state.state == eCharaState.Walk)
                    {
                        int x = GroundManager.GetGroundX(_chara._transform.position);
                        int z = GroundManager.GetGroundZ(_chara._transform.position.z);

                        if (x != state.originX || z != state.originZ)
                        {
                            state.originX = x;
                            state.originZ = z;
                            state.state = eCharaState.Wait;

                            // Example with a target of 2: one unit walks from (0,0) to (1,0) and
                            // stops, giving "1/2"; a second stop on a new cell gives "2/2", and
                            // the step ends.
                            m_moveCount++;

                            panelTutorial.RenewMissionCount(m_missionUIIdx, m_moveCount, m_moveTgtCount);
                        }
                    }
                }
            }

            if (m_moveCount >= m_moveTgtCount)
            {
                panelTutorial.MissionCountAnimation(m_missionUIIdx, "tutorial_theme_CLEAR");
                return true;
            }

            return false;
        }

        override public void Exit()
        {
            if (m_isExit)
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

        private void UpdateUIObjects()
        {
        }
    }
}
