/*
 * Writes the trial card state into ExperienceData. The requested reply and the pushed notice both
 * write the same two fields in the same way, so whichever message arrives last decides the stored
 * card and countdown.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Guide;

namespace PrideLor.Client.Logic.Experience
{
    /// <summary>
    /// Takes the trial-card state, asked for at login or pushed on change, into ExperienceData.
    /// </summary>
    public class ExperienceLogic : BaseLogic
    {
        public ExperienceLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ExperienceLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ExperienceLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExperienceCardInfoRes, OnExperienceCardInfoRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExperienceCardInfoNotify, OnExperienceCardInfoNotify);
        }

        private void OnExperienceCardInfoRes(GameMsgBase msg)
        {
            GameMsg_S2C_ExperienceCardInfoRes res = msg as GameMsg_S2C_ExperienceCardInfoRes;
            if (res != null)
            {
                // The card object from the reply is stored whole, replacing any earlier one.
                ExperienceData.m_ExperienceCardInfo = res.m_ExperienceCardInfo;
                ExperienceData.m_fCountDownTime = res.m_nCountDownTime;
            }
        }

        private void OnExperienceCardInfoNotify(GameMsgBase msg)
        {
            GameMsg_S2C_ExperienceCardInfoNotify res = msg as GameMsg_S2C_ExperienceCardInfoNotify;
            if (res != null)
            {
                // Same writes as the reply handler, so a push overrides an earlier request result.
                ExperienceData.m_ExperienceCardInfo = res.m_ExperienceCardInfo;
                ExperienceData.m_fCountDownTime = res.m_nCountDownTime;
            }
        }
    }
}
