/*
 * Client-server messages for an investment fund feature. The C2S classes send empty bodies, except
 * GetInvestmentReward, which writes one fund index. The S2C classes read fixed fields and
 * ushort-counted lists from a NetReadBuffer in wire order, and callers read the public fields
 * after decoding. Each S2C class has a static CreateMsg that builds a fresh, undecoded instance
 * typed as GameMsgBase. FundRewardBaseInfo decodes one reward config record and is reused by the
 * configuration message; the other small classes are plain holders.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.LoveFund
{
    /// <summary>
    /// One entry of the receive-state list; GameMsg_S2C_InvestorReceiveStateResult fills it inline
    /// rather than through a decoder of its own.
    /// </summary>
    public class FundReceiceStateInfo
    {
        public uint m_FundRewardID;
        public byte m_ReceiveState;
    }

    public class FundRewardBaseInfo
    {
        public uint m_nFundRewardIndex = 0u;
        public byte m_FundRewardType = 0;
        public uint m_nNeedPeolpleCount = 0u;
        public uint m_NeedTime = 0u;
        public uint m_MB = 0;
        public uint m_BindMB = 0;

        
        /// <summary>
        /// Reads six fields in fixed order: a uint index, a byte type, three uints, then the bind
        /// uint. It is virtual so a subclass can read more fields after calling it. Reading in any
        /// other order would shift every later field of the record and of the records after it.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_nFundRewardIndex = DataIn.GetUInt();
            m_FundRewardType = DataIn.GetByte();
            m_nNeedPeolpleCount = DataIn.GetUInt();
            m_NeedTime = DataIn.GetUInt();
            m_MB = DataIn.GetUInt();
            m_BindMB = DataIn.GetUInt();        
        }
    }

    /// <summary>
    /// Plain holders with no decoding of their own; m_FundState starts at the enum value 0.
    /// </summary>
    public class DurationRewardInfo
    {
        public uint m_nFundRewardIndex;
        public uint m_NeedTime;
        public uint m_MB;
        public PrideLor.Client.Common.FundReceiveState m_FundState = 0;
    }

    public class PeapleCountReward
    {
        public uint m_nFundRewardIndex;
        public uint m_nNeedPeolpleCount;
        public uint m_BindMB;
        public PrideLor.Client.Common.FundReceiveState m_FundState = 0;
    }


    /// <summary>
    /// Request with no body: doEncode writes nothing and reports success.
    /// </summary>
    public class GameMsg_C2S_InvestorsCount : GameMsgBase
    {
        public GameMsg_C2S_InvestorsCount()
            : base(GameMsgType.MSG_C2S_InvestorsCount)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_InvestorsCountResult : GameMsgBase
    {
        public byte m_Error;
        public uint m_AllCount;
     
        public GameMsg_S2C_InvestorsCountResult()
            : base(GameMsgType.MSG_S2C_InvestorsCountResult)
        {
        }

        /// <summary>
        /// A byte error code comes first, then the uint total count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Error = DataIn.GetByte();
            m_AllCount = DataIn.GetUInt();              
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InvestorsCountResult();
        }
    }


    public class GameMsg_C2S_ChangeInvestNew : GameMsgBase
    {
        public GameMsg_C2S_ChangeInvestNew()
            : base(GameMsgType.Msg_C2S_ChangeInvestNew)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_InvestIsNew : GameMsgBase
    {
        public bool m_IsNew = false;

        public GameMsg_S2C_InvestIsNew()
            : base(GameMsgType.Msg_S2C_InvestIsNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsNew = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InvestIsNew();
        }
    }

    public class GameMsg_C2S_RequestInvest : GameMsgBase
    {     
        public GameMsg_C2S_RequestInvest()
            : base(GameMsgType.MSG_C2S_RequestInvest)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_RequestInvestResult : GameMsgBase
    { 
        public byte m_Error;
        
        public GameMsg_S2C_RequestInvestResult()
            : base(GameMsgType.MSG_S2C_RequestInvestResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Error = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestInvestResult();
        }
    }


    public class GameMsg_C2S_GetInvestmentReward : GameMsgBase
    {
        /// <summary>
        /// The only field this request writes; set it before the message is encoded.
        /// </summary>
        public uint m_FundIndex;
        public GameMsg_C2S_GetInvestmentReward()
            : base(GameMsgType.MSG_C2S_GetInvestmentReward)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_FundIndex);
            return true;
        }
    }

    public class GameMsg_S2C_GetInvestmentRewardResult : GameMsgBase
    {
        public byte m_Error;
        public uint m_FundIndex;
        public GameMsg_S2C_GetInvestmentRewardResult()
            : base(GameMsgType.MSG_S2C_GetInvestmentRewardResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer leaves both fields at their previous values and still returns true.
            if (DataIn != null)
            {
                m_Error = DataIn.GetByte();
                m_FundIndex = DataIn.GetUInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvestmentRewardResult();
        }
    }



    public class GameMsg_C2S_GetInvestorReceiveState : GameMsgBase
    {
        public GameMsg_C2S_GetInvestorReceiveState()
            : base(GameMsgType.MSG_C2S_GetInvestorReceiveState)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_InvestorReceiveStateResult : GameMsgBase
    {
        public uint m_InvestTime;
        public uint m_CurTime;
        public byte m_IsInvest;
        public List<FundReceiceStateInfo> m_FundStateList;
        public GameMsg_S2C_InvestorReceiveStateResult()
            : base(GameMsgType.MSG_S2C_InvestorReceiveStateResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_InvestTime = DataIn.GetUInt();
                m_CurTime = DataIn.GetUInt();
                m_IsInvest = DataIn.GetByte();
                // A new list is made on each decode, so no earlier entries survive; a count of
                // zero leaves it empty.
                m_FundStateList = new List<FundReceiceStateInfo>();
                // The ushort count caps the list at 65535 entries. Each entry is a uint reward ID
                // followed by a byte state.
                ushort FundStateListLen = DataIn.GetUShort();
                for (int i = 0; i < FundStateListLen; i++)
                {
                    FundReceiceStateInfo temp = new FundReceiceStateInfo();
                    temp.m_FundRewardID = DataIn.GetUInt();
                    temp.m_ReceiveState = DataIn.GetByte();
                    m_FundStateList.Add(temp);
                }

            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InvestorReceiveStateResult();
        }
    }

    public class GameMsg_S2C_GetInvestmentConfige : GameMsgBase
    {
        public uint m_InvestNeedMoney;
        public uint m_InvestRewardMoney;
        public List<FundRewardBaseInfo> m_FundRewardInfoList;
        public List<byte> m_PlatformTypeList;

        public GameMsg_S2C_GetInvestmentConfige()
            : base(GameMsgType.MSG_S2C_GetInvestmentConfige)
        {
        }

        /// <summary>
        /// Layout: two uints, a ushort-counted run of FundRewardBaseInfo records, then a second
        /// ushort count of single platform-type bytes. For example, counts 2 and 3 mean two full
        /// reward records followed by three bytes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_InvestNeedMoney = DataIn.GetUInt();
                m_InvestRewardMoney = DataIn.GetUInt();
                m_FundRewardInfoList = new List<FundRewardBaseInfo>();
                ushort FundRewardInfoListLen = DataIn.GetUShort();
                for (int i = 0; i < FundRewardInfoListLen; i++)
                {                   
                    FundRewardBaseInfo rewardInfo = new FundRewardBaseInfo();
                    rewardInfo.DoDecode(DataIn);
                    m_FundRewardInfoList.Add(rewardInfo);
                }

                m_PlatformTypeList = new List<byte>();
                // The same local is reused to hold the second list's count.
                FundRewardInfoListLen = DataIn.GetUShort();
                for (int i = 0; i < FundRewardInfoListLen; i++)
                {             
                    byte type = DataIn.GetByte();
                    m_PlatformTypeList.Add(type);
                }



            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInvestmentConfige();
        }
    }

    public class GameMsg_S2C_UpdateRewardState : GameMsgBase
    {
        public uint m_AllCount;
        public List<uint> m_RewardIndexList;
        public GameMsg_S2C_UpdateRewardState()
            : base(GameMsgType.MSG_S2C_UpdateRewardState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {                
                // m_AllCount comes before the ushort count of uint reward indices; the list is
                // rebuilt on each decode.
                m_AllCount = DataIn.GetUInt();
                m_RewardIndexList = new List<uint>();
                ushort fundRewardIndexListLen = DataIn.GetUShort();
                for (int i = 0; i < fundRewardIndexListLen; i++)
                {
                    uint fundRewardIndex = DataIn.GetUInt();
                    m_RewardIndexList.Add(fundRewardIndex);
                 
                }

            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateRewardState();
        }
    }


}
