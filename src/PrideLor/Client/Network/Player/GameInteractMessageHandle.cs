/*
 * Message classes for player motion, movement, movement type, personal settings and closing a
 * new-function point. Outgoing C2S classes write their fields in doEncode. Incoming S2C classes
 * read them in doDecode and have a static CreateMsg that returns an empty instance. Some methods
 * return false on a null buffer, while the rest use it without a check.
 */
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Player
{
	// 人物动作需求
	public class GameMsg_C2S_PlayerMotion : GameMsgBase
	{
		public GameMsg_C2S_PlayerMotion()
			: base(GameMsgType.MSG_C2S_PlayerMotion)
		{
		}
		/// <summary>
		/// 变身id
		/// </summary>
		public UInt16 TransformId
		{
			get;
			set;
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			if (null != DataOut)
			{
				// TransformId is written as a single ushort and is the whole payload.
				DataOut.PutUShort(TransformId);
				return true;
			}
			return false;
		}

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_PlayerMotion();
        }
	}

	public class GameMsg_S2C_PlayerMotion: GameMsgBase
	{
        public GameMsg_S2C_PlayerMotion()
            : base(GameMsgType.MSG_S2C_PlayerMotion)
        {
        }
		/// <summary>
		/// 人物id
		/// </summary>
		public UInt32  RoleId
		{
			get;set;
		}
		/// <summary>
		/// 变身id
		/// </summary>
		public UInt16  TransformId
		{
			get;
			set;
		}
        public override bool doDecode(NetReadBuffer DataIn)
		{
			if(null != DataIn)
			{
			    // Reads the role id as a uint first, then the transform id as a ushort.
			    RoleId = DataIn.GetUInt();
			    TransformId = DataIn.GetUShort();
				return true;
			}
			return false;
		}
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerMotion();
        }
	}

	/// <summary>
	/// Move request: scene id, facing, a direction with only X and Z parts, and a full X/Y/Z
	/// position.
	/// </summary>
	public class GameMsg_C2S_PlayerMoveTo : GameMsgBase
	{
		public ushort m_SceneId;
		public float m_fOrient;			//人物朝向
		public float m_fDirectionX;
		public float m_fDirectionZ;
		public float m_fPosX;
		public float m_fPosY;
		public float m_fPosZ;


		public GameMsg_C2S_PlayerMoveTo()
			: base(GameMsgType.MSG_C2S_PlayerMoveTo)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// Writes one ushort followed by six floats: orientation, direction X, direction Z,
			// then position X, Y and Z.
			DataOut.PutUShort(m_SceneId);
			DataOut.PutFloat(m_fOrient);
			DataOut.PutFloat(m_fDirectionX);
			DataOut.PutFloat(m_fDirectionZ);
			DataOut.PutFloat(m_fPosX);
			DataOut.PutFloat(m_fPosY);
			DataOut.PutFloat(m_fPosZ);

			return true;
		}
	}

	/// <summary>
	/// Incoming move for a role. Its layout differs from the request: a role id follows the scene
	/// id and there is no orientation float.
	/// </summary>
	public class GameMsg_S2C_PlayerMoveTo : GameMsgBase
	{
		public ushort m_nSceneID;
		public uint m_nRoleID;
		public float m_fDirectionX;
		public float m_fDirectionZ;
		public float m_fPosX;
		public float m_fPosY;
		public float m_fPosZ;

		public GameMsg_S2C_PlayerMoveTo()
			: base(GameMsgType.MSG_S2C_PlayerMoveTo)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Reads one ushort, one uint and five floats; decoding with the request's layout would
			// misread every value after the scene id.
			m_nSceneID = DataIn.GetUShort();
			m_nRoleID = DataIn.GetUInt();
			m_fDirectionX = DataIn.GetFloat();
			m_fDirectionZ = DataIn.GetFloat();
			m_fPosX = DataIn.GetFloat();
			m_fPosY = DataIn.GetFloat();
			m_fPosZ = DataIn.GetFloat();

			return true;
		}

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerMoveTo();
        }
	}

	// 角色的移动类型
	public class GameMsg_C2S_PlayerMoveType : GameMsgBase
	{
		public ushort m_nSceneID;
		public byte m_nMoveType;

		public GameMsg_C2S_PlayerMoveType()
			: base(GameMsgType.MSG_C2S_PlayerMoveType)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort(m_nSceneID);
			// The move type goes out as one byte after the ushort scene id.
			DataOut.PutByte(m_nMoveType);
			return true;
		}
	}

	// 角色的移动类型
	public class GameMsg_S2C_PlayerMoveType : GameMsgBase
	{
		public ushort m_nSceneID;
		public uint m_nRoleID;
		public byte m_nMoveType;

		public GameMsg_S2C_PlayerMoveType()
			: base(GameMsgType.MSG_S2C_PlayerMoveType)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Scene id, role id, then the move-type byte.
			m_nSceneID = DataIn.GetUShort();
			m_nRoleID = DataIn.GetUInt();
			m_nMoveType = DataIn.GetByte();

			return true;
		}

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerMoveType();
        }
	}

    // 同步玩家个人设置信息
    public class GameMSG_S2C_SendPlayerSetting : GameMsgBase
	{
		/// <summary>
		/// The settings object is created with the message, and doDecode fills it in place.
		/// </summary>
		public CGameSettingData m_data = new CGameSettingData();
		public GameMSG_S2C_SendPlayerSetting()
            : base(GameMsgType.MSG_S2C_SendPlayerSetting)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The nested decode reads the whole payload, and true is returned once it finishes.
			m_data.doDecode(DataIn);
			return true;
		}

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_SendPlayerSetting();
        }
    }

	// 个人设置变更
    public class GameMSG_C2S_OptionSetting : GameMsgBase
	{
		public byte m_nOption;
		public Int32 m_bState;
		public GameMSG_C2S_OptionSetting()
            : base(GameMsgType.MSG_C2S_OptionSetting)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_nOption);
			// The state is sent as an Int32 with PutInt, not as a bool.
			DataOut.PutInt(m_bState);
			return true;
		}
	}

	// 个人设置响应
	public class GameMSG_S2C_OptionSettingSuc : GameMsgBase
	{
		public byte m_nOption;
		public Int32 m_bState;
		public GameMSG_S2C_OptionSettingSuc()
			: base(GameMsgType.MSG_S2C_OptionSettingSuc)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// Same layout as the request: the option byte, then the Int32 state.
			m_nOption = DataIn.GetByte();
			m_bState = DataIn.GetInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMSG_S2C_OptionSettingSuc();
		}
	}

	// 个人设置操作失败
	public class GameMSG_S2C_OptionSettingFail : GameMsgBase
	{
		public byte m_nOption;
		public String m_strErr = string.Empty;
		public GameMSG_S2C_OptionSettingFail()
			: base(GameMsgType.MSG_S2C_OptionSettingFail)
		{

		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The option byte comes first, then the error text as a string.
			m_nOption = DataIn.GetByte();
			m_strErr = DataIn.GetPerfixString();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMSG_S2C_OptionSettingFail();
		}
	}

	public class GameMSG_C2S_CloseNewFuntionPoint : GameMsgBase
	{
		public byte m_FunctionType;

		public GameMSG_C2S_CloseNewFuntionPoint()
			: base(GameMsgType.MSG_C2S_CloseNewFuntionPoint)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// The payload is a single byte.
			DataOut.PutByte(m_FunctionType);
			return true;
		}
	}




}
