
/*
 * Experience-card messages. The request writes no payload. The response and the notify both decode
 * the same layout: an ExperienceCardInfo record followed by a uint countdown. Each message owns
 * its own ExperienceCardInfo, created with the instance, which doDecode fills in place. Their
 * CreateMsg factories return new instances typed as GameMsgBase.
 */
namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_C2S_ExperienceCardInfo : GameMsgBase
    {
        public GameMsg_C2S_ExperienceCardInfo() :
            base(GameMsgType.MSG_C2S_ExperienceCardInfo)
        {

        }

        /// <summary>
        /// Writes nothing and returns true.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {

            return true;
        }
        
    }

    public class GameMsg_S2C_ExperienceCardInfoRes : GameMsgBase
    {
        public Experience.ExperienceCardInfo m_ExperienceCardInfo = new Experience.ExperienceCardInfo();

        public uint m_nCountDownTime;	//体验卡随机弹出倒计时  (秒)

        public GameMsg_S2C_ExperienceCardInfoRes() :
            base(GameMsgType.MSG_S2C_ExperienceCardInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The card record must be decoded first; the countdown uint follows its last byte in
            // the buffer.
            m_ExperienceCardInfo.doDecode(DataIn);
            m_nCountDownTime = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExperienceCardInfoRes();
        }
    }

    public class GameMsg_S2C_ExperienceCardInfoNotify : GameMsgBase
    {
        public Experience.ExperienceCardInfo m_ExperienceCardInfo = new Experience.ExperienceCardInfo();

        public uint m_nCountDownTime;	//体验卡随机弹出倒计时  (秒)

        public GameMsg_S2C_ExperienceCardInfoNotify() :
            base(GameMsgType.MSG_S2C_ExperienceCardInfoNotify)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ExperienceCardInfo.doDecode(DataIn);
            m_nCountDownTime = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExperienceCardInfoNotify();
        }
    }
}
