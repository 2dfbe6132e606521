/*
 * Decodes a lantern room's stage end in the order the bytes arrive: the shared end data, then each
 * target's masks, then the win flag.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The end of a lantern room's stage: the stage's end data, the targets' masks (behind a ushort
    /// count), then whether the room won.
    /// </summary>
    public class GameMsg_S2C_LanternStageMultiEnd : GameMsgBase
    {
        public LanternEndDataInfo lanternEndData;
        public List<LanternEndMultiTarget> m_MultiTarget = new List<LanternEndMultiTarget>();
        public bool m_IsWin;

        public GameMsg_S2C_LanternStageMultiEnd()
            : base(GameMsgType.MSG_S2C_LanternStageMultiEnd)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Uses the same reader as GameMsg_S2C_LanternStageEnd, so a change to the end data's
            // layout changes both messages.
            lanternEndData = GameMsg_S2C_LanternStageEnd.DecodeEndData(DataIn);
            ushort nNum = DataIn.GetUShort();
            // A count of zero leaves m_MultiTarget empty; each target takes nine bytes (a byte and
            // two uints).
            for (int i = 0; i < nNum; i++)
            {
                LanternEndMultiTarget target = new LanternEndMultiTarget();
                target.m_TargetType = DataIn.GetByte();
                target.m_TargetMask = DataIn.GetUInt();
                target.m_GetMask = DataIn.GetUInt();
                m_MultiTarget.Add(target);
            }
            // Read only after every target, since it follows them on the wire.
            m_IsWin = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LanternStageMultiEnd();
        }
    }
}
