/*
 * Failure notice for following a friend. It decodes one byte, cast without a range check, into
 * FriendFollowError; CreateMsg returns a new instance typed as GameMsgBase.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Friend
{
  public  class GameMsg_S2C_FriendFollowFail: GameMsgBase
    {
      public FriendFollowError m_nError;
      public GameMsg_S2C_FriendFollowFail() :
          base(GameMsgType.MSG_S2C_FriendFollowFail)
      {

      }
      public override bool doDecode(NetReadBuffer DataIn)
      {
          m_nError = (FriendFollowError)DataIn.GetByte();
          return true;
      }
      static public GameMsgBase CreateMsg()
      {
          return new GameMsg_S2C_FriendFollowFail();
      }
    }
}
