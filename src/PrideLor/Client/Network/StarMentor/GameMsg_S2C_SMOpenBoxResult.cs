/*
 * Server-to-client reply to opening a box. doDecode reads a result code, one RewardItem and a uint
 * time, in that fixed order, or returns false for a null buffer.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMOpenBoxResult : GameMsgBase
    {
        public StarMentorResult m_Result;

        public RewardItem m_RewardItem;

        public uint m_LastOpenTime;

        public GameMsg_S2C_SMOpenBoxResult()
            : base(GameMsgType.MSG_S2C_OpenStarMentorBoxResult)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if ( DataIn != null )
                {
                    // The order is int result, then the reward record, then the uint time. The
                    // time is read only after the reward record has consumed its bytes.
                    m_Result = (StarMentorResult)DataIn.GetInt();
                    m_RewardItem = DataIn.GetIDoDecode<RewardItem>();
                    m_LastOpenTime = DataIn.GetUInt();
                    return true;
                }
                return false;
            }
    }
}
