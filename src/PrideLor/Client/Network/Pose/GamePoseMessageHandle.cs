/*
 * Messages for pose unlocking: a list of unlocked pose ids, a client unlock request for one
 * byte-sized pose id, and the reply. Unlocked lists are sent as a ushort count followed by one
 * byte per pose.
 */
namespace PrideLor.Client.Network.Pose
{
	/// <summary>
	/// 已解锁的动作Id信息
	/// </summary>
	public class UnLockPoseInfo
	{
		public byte[] m_UnlockedPoseArr;
		public UnLockPoseInfo()
		{

		}
		/// <summary>
		/// Each call replaces the array, so a count of 0 gives an empty array, while
		/// m_UnlockedPoseArr stays null until the first decode.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
        {
            ushort unlockedCount = DataIn.GetUShort();
			m_UnlockedPoseArr = new byte[unlockedCount];
			for (int nIndex = 0; nIndex < unlockedCount; nIndex++)
			{
				m_UnlockedPoseArr[nIndex] = DataIn.GetByte();
            }
		}
	}
	public class GameMsg_S2C_UpdateUnlockedPose : GameMsgBase
	{
		public byte[] m_UnlockedPoseArr;
		public GameMsg_S2C_UpdateUnlockedPose()
			: base(GameMsgType.MSG_S2C_UpdateUnlockedPose)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
            // Same layout as UnLockPoseInfo, but decoded here without that class. For example, a
            // count of 2 reads two pose-id bytes.
            ushort unlockedCount = DataIn.GetUShort();
			m_UnlockedPoseArr = new byte[unlockedCount];
			for (int nIndex = 0; nIndex < unlockedCount; nIndex++)
			{
				m_UnlockedPoseArr[nIndex] = DataIn.GetByte();
			}
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_UpdateUnlockedPose();
		}
	}

	public class GameMsg_C2S_UnlockPose : GameMsgBase
	{
		public byte m_PoseId;
		public GameMsg_C2S_UnlockPose()
			: base(GameMsgType.MSG_C2S_UnlockPose)
		{
		}
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_PoseId);
			return true;
		}
	}

	public class GameMsg_S2C_UnlockPoseRes : GameMsgBase
	{
		public PrideLor.Client.Common.UnlockPoseRes m_Res;
		public byte m_PoseId;
		public GameMsg_S2C_UnlockPoseRes()
			: base(GameMsgType.MSG_S2C_UnlockPoseRes)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The pose id comes before the result byte, the reverse of the field order. The result
			// byte is cast to UnlockPoseRes.
			m_PoseId = DataIn.GetByte();
			m_Res = (PrideLor.Client.Common.UnlockPoseRes)DataIn.GetByte();

			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_UnlockPoseRes();
		}
	}
}
