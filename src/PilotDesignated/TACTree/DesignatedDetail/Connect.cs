/*
 * Sends the personalize request for one pilot chip and keeps the last successful response for
 * reading after the callback.
 */
using System;

namespace PilotDesignated
{
namespace TACTree
{
namespace DesignatedDetail
{
    public class Connect : ConnectBase
    {
        private Action<bool> m_onFinishedRequestPilotChipPersonalize = null;

        private GamePilotChipPersonalizeResponse m_responsePilotChipPersonalize = null;
        public GamePilotChipPersonalizeResponse ResponsePilotChipPersonalize
        {
            get { return m_responsePilotChipPersonalize; }
        }

        /// <summary>
        /// The callback is stored only when Request returns true; false means nothing is stored and
        /// no callback follows.
        /// </summary>
        public bool RequestGamePilotChipPersonalize(long pilotChipUId_, Action<bool> onFinished_)
        {
            bool result = Request(GamePilotChipPersonalizeRequest.Create(pilotChipUId_), OnFinishedRequestPilotChipPersonalize, true);
            if (result)
            {
                m_onFinishedRequestPilotChipPersonalize = onFinished_;
            }
            return result;
        }

        /// <summary>
        /// Failure or another response type keeps the earlier response; the callback gets the flag
        /// once and is then cleared.
        /// </summary>
        private void OnFinishedRequestPilotChipPersonalize(bool isSuccess_, ServerWebResponse response_)
        {
            if (isSuccess_)
            {
                var param = (response_ as GamePilotChipPersonalizeResponse);
                if (param != null)
                {
                    m_responsePilotChipPersonalize = param;
                }
            }

            if (m_onFinishedRequestPilotChipPersonalize != null)
            {
                m_onFinishedRequestPilotChipPersonalize(isSuccess_);
                m_onFinishedRequestPilotChipPersonalize = null;
            }
        }
    }
}
}
}
