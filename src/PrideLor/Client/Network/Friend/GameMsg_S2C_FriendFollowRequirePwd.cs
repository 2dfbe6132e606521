/*
 * Notice that following a friend needs a room password. It decodes only the followed role id, and
 * CreateMsg returns a new instance as GameMsgBase.
 */
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.Friend
{
  public  class GameMsg_S2C_FriendFollowRequirePwd: GameMsgBase
    {
      public uint m_nFollowRoleId;
      public GameMsg_S2C_FriendFollowRequirePwd() :
          base(GameMsgType.MSG_S2C_FriendFollowRequirePwd)
      {

      }
      public override bool doDecode(NetReadBuffer DataIn)
      {
          m_nFollowRoleId = DataIn.GetUInt();
          return true;
      }
      static public GameMsgBase CreateMsg()
      {
          return new GameMsg_S2C_FriendFollowRequirePwd();
      }
    }
}
