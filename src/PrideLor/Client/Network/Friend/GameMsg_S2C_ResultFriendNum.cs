
/*
 * Decodes one ushort into m_nMaxNum, so the maximum friend count it can carry is 65535. CreateMsg
 * returns a new instance typed as GameMsgBase.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Friend
{
   public class GameMsg_S2C_ResultFriendNum: GameMsgBase
    {
       public ushort m_nMaxNum;
       public GameMsg_S2C_ResultFriendNum() :
            base(GameMsgType.MSG_S2C_ResultFriendNum)
        {
        }

       public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMaxNum = DataIn.GetUShort();
            return true;
        }

       static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ResultFriendNum();
        }
    }
}
