/*
 * Wraps three server calls on one pilot chip, named by its unique id: fetching its skill list,
 * ranking it up and setting its skills. Each call follows the same pattern: the request goes
 * through ConnectBase.Request, the caller's callback is stored only if the send was accepted, and
 * the matching handler keeps a successful, correctly typed response for the public getter before
 * calling the callback once and clearing it. Each call kind has its own callback field, so
 * callbacks of different kinds don't overwrite each other.
 */
using System;

namespace PilotDesignated
{
namespace TACTree
{
    public class Connect : ConnectBase
    {
        private Action<bool> m_onFinishedRequestGamePilotChipSkillList = null;

        private GamePilotChipSkillListResponse m_responseGamePilotChipSkillList = null;
        public GamePilotChipSkillListResponse ResponseGamePilotChipSkillList
        {
            get { return m_responseGamePilotChipSkillList; }
        }

        private Action<bool> m_onFinishedRequestGamePilotChipRankUp = null;

        private GamePilotChipRankUpResponse m_responseGamePilotChipRankUp = null;
        public GamePilotChipRankUpResponse ResponseGamePilotChipRankUp
        {
            get { return m_responseGamePilotChipRankUp; }
        }

        private Action<bool> m_onFinishedRequestGamePilotChipSetSkill = null;

        private GamePilotChipSetSkillResponse m_responseGamePilotChipSetSkill = null;
        public GamePilotChipSetSkillResponse ResponseGamePilotChipSetSkill
        {
            get { return m_responseGamePilotChipSetSkill; }
        }


        /// <summary>
        /// Returns false when Request refuses the call; the callback is then neither stored nor
        /// called.
        /// </summary>
        public bool RequestGamePilotChipSkillList(long pilotChipUId_, Action<bool> onFinished_)
        {
            bool result = Request(GamePilotChipSkillListRequest.Create(pilotChipUId_), OnFinishedRequestGamePilotChipSkillList, true);
            if (result)
            {
                m_onFinishedRequestGamePilotChipSkillList = onFinished_;
            }
            return result;
        }

        public bool RequestGamePilotChipRankUp(long pilotChipUId_, bool isUseCP_, Action<bool> onFinished_)
        {
            // isUseCP_ is sent as the integer 1 or 0.
            bool result = Request(GamePilotChipRankUpRequest.Create(pilotChipUId_, isUseCP_ ? 1 : 0), OnFinishedRequestGamePilotChipRankUp, true);
            if (result)
            {
                m_onFinishedRequestGamePilotChipRankUp = onFinished_;
            }
            return result;
        }

        public bool RequestGamePilotChipSetSkill(long pilotChipUId_, int[] skillIdList_, Action<bool> onFinished_)
        {
            // skillIdList_ is handed straight to the request builder.
            bool result = Request(GamePilotChipSetSkillRequest.Create(pilotChipUId_, skillIdList_), OnFinishedRequestGamePilotChipSetSkill, true);
            if (result)
            {
                m_onFinishedRequestGamePilotChipSetSkill = onFinished_;
            }
            return result;
        }

        /// <summary>
        /// On failure, or a response of another type, the previous response stays readable, so the
        /// flag, not the getter, tells whether this request produced data.
        /// </summary>
        private void OnFinishedRequestGamePilotChipSkillList(bool isSuccess_, ServerWebResponse response_)
        {
            if (isSuccess_)
            {
                var param = (response_ as GamePilotChipSkillListResponse);
                if (param != null)
                {
                    m_responseGamePilotChipSkillList = param;
                }
            }

            if (m_onFinishedRequestGamePilotChipSkillList != null)
            {
                // Cleared after the call so the callback runs at most once per stored request.
                m_onFinishedRequestGamePilotChipSkillList(isSuccess_);
                m_onFinishedRequestGamePilotChipSkillList = null;
            }
        }

        /// <summary>
        /// Same handling as the skill-list handler, for the rank-up response.
        /// </summary>
        private void OnFinishedRequestGamePilotChipRankUp(bool isSuccess_, ServerWebResponse response_)
        {
            if (isSuccess_)
            {
                var param = (response_ as GamePilotChipRankUpResponse);
                if (param != null)
                {
                    m_responseGamePilotChipRankUp = param;
                }
            }

            if (m_onFinishedRequestGamePilotChipRankUp != null)
            {
                m_onFinishedRequestGamePilotChipRankUp(isSuccess_);
                m_onFinishedRequestGamePilotChipRankUp = null;
            }
        }

        /// <summary>
        /// Same handling as the skill-list handler, for the set-skill response.
        /// </summary>
        private void OnFinishedRequestGamePilotChipSetSkill(bool isSuccess_, ServerWebResponse response_)
        {
            if (isSuccess_)
            {
                var param = (response_ as GamePilotChipSetSkillResponse);
                if (param != null)
                {
                    m_responseGamePilotChipSetSkill = param;
                }
            }

            if (m_onFinishedRequestGamePilotChipSetSkill != null)
            {
                m_onFinishedRequestGamePilotChipSetSkill(isSuccess_);
                m_onFinishedRequestGamePilotChipSetSkill = null;
            }
        }
    }
}
}
