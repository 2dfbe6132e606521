/*
 * Asks the server to place the player at a scene location by sending an enter-zone message.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.Scene
{
    public class SceneZoneManager
    {
        /// <summary>
        /// 申请玩家进入场景位置
        /// </summary>
        public static void SendZoneReq(RoleLocation location)
        {
            GameMsg_C2S_EnterZone msg = new GameMsg_C2S_EnterZone();
            // The message carries the location as a single byte taken from the enum's value.
            msg.m_nLocation = (byte)location;
            NetworkMgr.SendMsg(msg);
        }
    }
}
