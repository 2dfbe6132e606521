/*
 * Server-to-client stage setup. doDecode skips a leading int, reads two player records keyed as
 * Host and then Mentor, and finishes with a CStarMentorParcloseConfig record exposed as
 * IStarMentorStageInfo.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarMentor
{
    public class GameMsg_S2C_SMSyncParcloseInfo : GameMsgBase
    {
        public IStarMentorStageInfo m_Info;

        public Dictionary<StarMentorPlayerPos, IStarMentorPlayer> m_PlayerDic;

        public GameMsg_S2C_SMSyncParcloseInfo()
            : base(GameMsgType.MSG_S2C_SyncParcloseInfo)
            {
                
            }

            public override bool doDecode(NetReadBuffer DataIn)
            {
                if ( DataIn != null )
                {
                    // The int is read and discarded so the cursor moves past it to the player
                    // records.
                    DataIn.GetInt();
                    m_PlayerDic = new Dictionary<StarMentorPlayerPos, IStarMentorPlayer>();
                    // The first record is always stored as Host and the second as Mentor. The
                    // dictionary is new, so Add cannot meet a duplicate key.
                    m_PlayerDic.Add(StarMentorPlayerPos.Host, DataIn.GetIDoDecode<CInvitedPlayer>());
                    m_PlayerDic.Add(StarMentorPlayerPos.Mentor, DataIn.GetIDoDecode<CInvitedPlayer>());
                    // The stage config comes after both players on the wire.
                    m_Info = DataIn.GetIDoDecode<CStarMentorParcloseConfig>();

                    return true;
                }
                return false;
            }
    }
}
