/*
 * Fetches the pilot-chip price flag from the server and keeps the last successful response for the
 * caller to read once its callback fires.
 */
using System;

namespace PilotDesignated
{
namespace AbilityDetail
{
    public class Connect : ConnectBase
    {
        private Action<bool> m_onFinishedRequestGamePilotChipGetPriceFlg = null;

        private GamePilotChipGetPriceFlgResponse m_responseGamePilotChipGetPriceFlg = null;
        public GamePilotChipGetPriceFlgResponse ResponseGamePilotChipGetPriceFlg
        {
            get { return m_responseGamePilotChipGetPriceFlg; }
        }

        /// <summary>
        /// The callback is stored only when Request accepts the call; on false the caller gets no
        /// callback and has to handle the failure itself.
        /// </summary>
        public bool RequestGamePilotChipGetPriceFlg(Action<bool> onFinished_)
        {
            bool result = Request(GamePilotChipGetPriceFlgRequest.Create(), OnFinishedRequestGamePilotChipGetPriceFlg, true);
            if (result)
            {
                m_onFinishedRequestGamePilotChipGetPriceFlg = onFinished_;
            }
            return result;
        }

        /// <summary>
        /// A failed or differently typed response leaves the previous response in place; the stored
        /// callback gets the success flag once and is then cleared.
        /// </summary>
        private void OnFinishedRequestGamePilotChipGetPriceFlg(bool isSuccess_, ServerWebResponse response_)
        {
            if (isSuccess_)
            {
                var param = (response_ as GamePilotChipGetPriceFlgResponse);
                if (param != null)
                {
                    m_responseGamePilotChipGetPriceFlg = param;
                }
            }

            if (m_onFinishedRequestGamePilotChipGetPriceFlg != null)
            {
                m_onFinishedRequestGamePilotChipGetPriceFlg(isSuccess_);
                m_onFinishedRequestGamePilotChipGetPriceFlg = null;
            }
        }
    }
}
}
