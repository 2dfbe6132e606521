/*
 * Face-selection messages. The request writes the chosen style byte. The reply decodes a result
 * byte, then a ushort count of RewardItemElem entries, each decoding itself from the shared
 * buffer.
 */
using System.Collections.Generic;

using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_C2S_SelectFace : GameMsgBase
    {
        public byte m_style;
        public GameMsg_C2S_SelectFace() :
            base(GameMsgType.MSG_C2S_SelectFace)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_style);
            return true;
        }
    }

    public class GameMsg_S2C_SelectFaceRes : GameMsgBase
    {
        public byte m_result;

        public ushort count = 0;//最大为2个
        public List<RewardItemElem> allRewarldItems = new List<RewardItemElem>();

        public GameMsg_S2C_SelectFaceRes() :
            base(GameMsgType.MsG_S2C_SelectFaceRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_result = DataIn.GetByte();
            // count is stored in the public field before the loop and bounds it. The items are
            // appended to allRewarldItems, which is created with the instance, so each message
            // needs a fresh instance.
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                RewardItemElem rewardItemElem = new RewardItemElem();
                rewardItemElem.doDecode(DataIn);

                allRewarldItems.Add(rewardItemElem);
            }

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectFaceRes();
        }
    }
}
