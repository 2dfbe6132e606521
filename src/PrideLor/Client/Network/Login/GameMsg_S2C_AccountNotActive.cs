/*
 * Groups the account messages used around login: the activation notice, the activation check and
 * its result, quick account creation and its result, a server state message, and logout. Requests
 * write their fields in doEncode and replies read theirs in doDecode. Replies that have a static
 * CreateMsg return a new, empty instance for decoding.
 */
using System;
using PrideLor.Client.Network.Login;

namespace PrideLor.Client.Network.Login
{
    public class GameMsg_S2C_AccountNotActive : GameMsgBase
    {
        public GameMsg_S2C_AccountNotActive() : base(GameMsgType.MSG_ACCOUNT_NotActivated)
        {
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AccountNotActive();
        }

        public override bool  doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }

    public class GameMsg_C2S_CheckActivate : GameMsgBase
    {
        public int m_nLine;
        public string strCode = String.Empty;
        public GameMsg_C2S_CheckActivate() : base(GameMsgType.MSG_ACCOUNT_CheckActivate)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The order on the wire is the code string first, then the line integer.
            DataOut.PutString(strCode);
            DataOut.PutInt(m_nLine);
            return true;
        }
    }

    public class GameMsg_S2C_CheckActiveRes : GameMsgBase
    {
        public byte mRes;
        public GameMsg_S2C_CheckActiveRes() : base(GameMsgType.MSG_ACCOUNT_CheckActivateResult)
        {
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CheckActiveRes();

        }

        public override bool  doDecode(NetReadBuffer DataIn)
        {
	        mRes = DataIn.GetByte();
	        return true;
        }
    }

    /// 快速创建账号请求
    public class GameMsg_QuickCreateAccount : GameMsgBase
    {
        public GameMsg_QuickCreateAccount() : base(GameMsgType.MSG_ACCOUNT_QuickCreateAccoout)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

    }

    /// 快速创建账号返回
    public class GameMsg_QuickCreateAccountRes : GameMsgBase
    {
        public int      m_nRes;             // 返回结果,0,成功，其他失败
        public string   m_strAccount;       // 返回的账号
        public string   m_strPwd;           // 返回的密码
        public string   m_strError;         // 错误返回

        public GameMsg_QuickCreateAccountRes() : base(GameMsgType.MSG_ACCOUNT_QuickCreateAccooutResult)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer skips decoding but still reports success, which leaves every field at
            // its default.
            if(DataIn != null)
            {
                // The result is read as one byte and widened to int, so only values 0 to 255 can
                // arrive; per the field comment, 0 means success.
                m_nRes = DataIn.GetByte();
                // The read order is error, account, password, which differs from the order the
                // fields are declared in.
                m_strError = DataIn.GetPerfixString();
                m_strAccount = DataIn.GetPerfixString();
                m_strPwd = DataIn.GetPerfixString();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_QuickCreateAccountRes();
        }
    }

    //服务器状态
    public class GameMsg_ServerStatMsg : GameMsgBase
    {
        public int      m_nLineID;
        public int      m_nStat;
        public string   m_strServerName;

        public GameMsg_ServerStatMsg() : base(GameMsgType.MSG_ACCOUNT_ServerState)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Nothing is read here, so the line, state and name fields keep their defaults after
            // decoding.
            if(DataIn != null)
            {
            }

            return true;
        }
    }

    //玩家登出请求
    public class GameMsg_C2S_PlayerLogout : GameMsgBase
    {
        public GameMsg_C2S_PlayerLogout()
            : base(GameMsgType.MSG_ACCOUNT_C2S_PlayerLogout)
        { }

        public String AccountId { get; set; }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                // A null AccountId is encoded as an empty string, so the message always carries a
                // string field.
                DataOut.PutString( (null==AccountId)?string.Empty:AccountId);
                return true;
            }

            // False is returned only when no buffer is given.
            return false;
        }
    }
}
