/*
 * Wraps the pilot skill rank up request. The request method hands it to the base connector with
 * its own completion handler. That handler caches the typed response on success, then passes the
 * result to the caller's callback.
 */
namespace PilotDesignated.TACTree.TreeView
{
    public class Connect : ConnectBase
    {
        private System.Action<bool> m_onFinishedRequestGamePilotChipSkillRankUp;
        private GamePilotChipSkillRankUpResponse m_responseGamePilotChipSkillRankUp;
        public GamePilotChipSkillRankUpResponse ResponseGamePilotChipSkillRankUp
        {
            get { return m_responseGamePilotChipSkillRankUp; }
        }

        /// <summary>
        /// サーバーにパイロットスキルのランクアップを要求
        /// </summary>
        /// <param name="pilotChipUId_">該当パイロットのUID</param>
        /// <param name="skill_id_">該当スキルID</param>
        /// <param name="isUseCP_">協力ポイントの利用有無</param>
        /// <param name="onFinished_">完了時に呼ばれるコールバック</param>
        public bool RequestGamePilotChipSkillRankUp(long pilotChipUId_, int skill_id_, bool isUseCP_, bool isDiscount_, System.Action<bool> onFinished_)
        {
            // The two flags are sent as 1 or 0. The callback is stored only when the request is
            // accepted; a refused request returns false and leaves any earlier callback in place.
            bool isRequested = base.Request(
                GamePilotChipSkillRankUpRequest.Create( pilotChipUId_, skill_id_, isUseCP_ ? 1 : 0, isDiscount_ ? 1 : 0 ),
                new System.Action<bool, ServerWebResponse>(OnFinishedRequestGamePilotChipSkillRankUp),
                true
            );
            if (isRequested)
            {
                m_onFinishedRequestGamePilotChipSkillRankUp = onFinished_;
            }
            return isRequested;
        }

        /// <summary>
        /// 要求が完了・失敗
        /// </summary>
        /// <param name="isSuccess_"></param>
        /// <param name="response_"></param>
        private void OnFinishedRequestGamePilotChipSkillRankUp(bool isSuccess_, ServerWebResponse response_)
        {
            if (isSuccess_)
            {
                // 結果をキャッシュしておく
                GamePilotChipSkillRankUpResponse res = response_ as GamePilotChipSkillRankUpResponse;
                // A failed request, or a response of another type, keeps the previously cached
                // response.
                if (res != null)
                {
                    m_responseGamePilotChipSkillRankUp = res;
                }
            }
            // The callback receives the success flag and is cleared after it runs, so each
            // accepted request reports once.
            if (m_onFinishedRequestGamePilotChipSkillRankUp != null)
            {
                m_onFinishedRequestGamePilotChipSkillRankUp(isSuccess_);
                m_onFinishedRequestGamePilotChipSkillRankUp = null;
            }
        }
    }
}
