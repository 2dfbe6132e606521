/*
 * Handles four red packet replies. The config reply replaces all of RedPacketData's settings at
 * once, and the sync reply queues one packet ID. The spending notice updates the running total.
 * The message box reply adds a custom message, tagged with the red packet UI flag, to MsgBoxData.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedPacket;

namespace PrideLor.Client.Logic.RedPacket
{
    /// <summary>
    /// Keeps RedPacketData in step with the red packet settings, the packets announced and the
    /// player's spending, and puts the packet notices the server sends into the message box.
    /// </summary>
    public class RedPacketLogic : BaseLogic
    {
        public RedPacketLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static RedPacketLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new RedPacketLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RedPacketConfig, OnRedPacketConfig);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RedPacketSyn, OnRedPacketSyn);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CumulativeMbCoinNotice, OnCumulativeMbCoinNotice);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RedPacketMsgBoxSyn, OnRedPacketMsgBoxSyn);
        }

        private void OnRedPacketConfig(GameMsgBase msg)
        {
            GameMsg_S2C_RedPacketConfig res = msg as GameMsg_S2C_RedPacketConfig;
            if (res != null)
            {
                // The message's objects are stored as is, so later changes to them show in
                // RedPacketData. A null dictionary from the server falls back to an empty list in
                // the getters.
                RedPacketData.s_IsOpen = res.m_IsOpen;
                RedPacketData.s_DefaultCommonds = res.m_MsgCommond;
                RedPacketData.s_ConfigDict = res.m_ConfigDict;
                RedPacketData.s_AggreConsump = res.m_AggreConsump;
                RedPacketData.s_BlessingProgress = res.m_BlessingProgress;
            }
        }

        private void OnRedPacketSyn(GameMsgBase msg)
        {
            GameMsg_S2C_RedPacketSyn res = msg as GameMsg_S2C_RedPacketSyn;
            if (res != null)
            {
                // Appended at the back; PacketId reads from the front, so this packet waits behind
                // older ones.
                RedPacketData.AddID(res.m_PacketId);
            }
        }

        private void OnCumulativeMbCoinNotice(GameMsgBase msg)
        {
            GameMsg_S2C_CumulativeMbCoinNotice res = msg as GameMsg_S2C_CumulativeMbCoinNotice;
            if (res != null)
            {
                // Overwrites the total set by the config reply with the latest value.
                RedPacketData.s_AggreConsump = res.m_MBCoin;
            }
        }

        private void OnRedPacketMsgBoxSyn(GameMsgBase msg)
        {
            GameMsg_S2C_RedPacketMsgBoxSyn res = msg as GameMsg_S2C_RedPacketMsgBoxSyn;
            // A reply without a parameter adds no message box entry.
            if (res != null && res.m_MsgBoxParam != null)
            {
                MsgBoxData.AddMsg(MsgBoxInfoType.Custom, UIFlag.ui_redpacket, res.m_MsgBoxParam);
            }
        }
    }
}
