/*
 * Two small decoders for star friends. StarFriendProgress reads a condition code, a progress value
 * and a finished flag. StarFriendCondition reads an index, a tip, a parameter and a second string
 * named head. Each class has a static Empty instance built with default values.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// 明星好友进度
    /// </summary>
    public class StarFriendProgress
    {
        public StarFriendCompeleteCondition m_Condition;
        public uint m_Progress;
        public bool m_Finished;

        public StarFriendProgress()
            : base()
        {

        }

        /// <summary>
        /// One shared instance with default field values: zero progress, a false finished flag and
        /// the enum's zero value.
        /// </summary>
        public static readonly StarFriendProgress Empty = new StarFriendProgress();

        public void doDecode(NetReadBuffer DataIn)
        {
            // The ushort is cast straight to StarFriendCompeleteCondition with no range check, so
            // unknown codes are kept as unnamed enum values.
            m_Condition = (StarFriendCompeleteCondition)DataIn.GetUShort();
            m_Progress = DataIn.GetUInt();
            m_Finished = DataIn.GetBool();
        }
    }

    /// <summary>
    /// 明星好友条件
    /// </summary>
    public class StarFriendCondition
    {
        public uint m_Index;
        public string m_Tip;
        public uint m_Param;
        public string head;
        public StarFriendCondition()
            : base()
        {

        }

        /// <summary>
        /// One shared instance with zero index and parameter and null strings.
        /// </summary>
        public static readonly StarFriendCondition Empty = new StarFriendCondition();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_Index = DataIn.GetUInt();
            m_Tip = DataIn.GetPerfixString();
            m_Param = DataIn.GetUInt();
            head = DataIn.GetPerfixString();

        }
    }
}
