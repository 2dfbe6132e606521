/*
 * Decodes the server's summary of the lantern mode. It reads a list of zone briefs, then fixed
 * fields for vitality claims, current and next draw prices, a ten-draw timer, best progress, the
 * last guide step and sweep settings. Read order differs from declaration order: the list comes
 * first, then each scalar in a fixed sequence, so reordering any Get call shifts every later
 * field.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_S2C_GetLanternSimpleInfo : GameMsgBase
    {
        public uint                 m_nOnceGetVitNum            = 0; //一次获取的体力值
        public uint                 m_nDailyMaxGetVitNum        = 0; //单日最大次数
        public uint                 m_nGetVitNum                = 0; //已经领取次数
        public uint                 m_nGiveGetVitResetTime      = 0; //领取重置时间
        public byte                 m_nCurMoneyType             = 0; //当前货币类型
        public uint                 m_nCurMoneyCount            = 0; //当前价格
        public byte                 m_nNextMoneyType            = 0; //下次货币类型
        public uint                 m_nNextMoneyCount           = 0; //下次价格
        public uint                 m_nTenTimeResetTime         = 0; //十连抽计时器
        public List<LanternInstanceZoneBriefInfo> m_StageList   = new List<LanternInstanceZoneBriefInfo>();
        public byte                 m_nBestZone                 = 0;
        public byte                 m_nBestStage                = 0;
        /// <summary>
        /// Max is only the default until decoding overwrites it with a byte from the buffer.
        /// </summary>
        public LanternGuideStep     m_LastGuide                 = LanternGuideStep.Max;
        public bool                 m_SweepSwitch               = false;    //扫荡开关
        public uint                 m_SweepTicketId             = 0;        //扫荡券id
        public ushort               m_SweepTicketCount          = 0;        //扫荡券数量


        public GameMsg_S2C_GetLanternSimpleInfo() : base(GameMsgType.MSG_S2C_GetLanternSimpleInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            LanternInstanceZoneBriefInfo info = null;
            UInt16 nNum = DataIn.GetUShort();
            // The zone list is prefixed by a 16-bit count, and each brief decodes itself from the
            // shared buffer before any scalar field is read.
            for (int i = 0; i < nNum; i++ )
            {
                info = new LanternInstanceZoneBriefInfo();
                info.DoDecode(DataIn);
                m_StageList.Add(info);
            }
            m_nOnceGetVitNum        = DataIn.GetUInt();
            m_nDailyMaxGetVitNum    = DataIn.GetUInt();
            m_nGetVitNum            = DataIn.GetUInt();
            m_nGiveGetVitResetTime  = DataIn.GetUInt();
            m_nCurMoneyType         = DataIn.GetByte();
            m_nCurMoneyCount        = DataIn.GetUInt();
            m_nNextMoneyType        = DataIn.GetByte();
            m_nNextMoneyCount       = DataIn.GetUInt();
            m_nTenTimeResetTime     = DataIn.GetUInt();
            m_nBestZone             = DataIn.GetByte();
            m_nBestStage            = DataIn.GetByte();
            // The byte is cast directly to the enum, so a value outside its defined members is
            // stored as it is.
            m_LastGuide             = (LanternGuideStep)DataIn.GetByte();
            m_SweepSwitch           = DataIn.GetBool();
            m_SweepTicketId         = DataIn.GetUInt();
            m_SweepTicketCount      = DataIn.GetUShort();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternSimpleInfo();
        }
    }
}
