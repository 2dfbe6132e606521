/*
 * Decodes keyword lists keyed by a ushort quest ID. The payload is a ushort entry count, then for
 * each entry the quest ID, a ushort keyword count and that many strings.
 */
namespace PrideLor.Client.Network.Chat
{
    using System.Collections.Generic;

    public class GameMSG_S2C_SyncChatKeyword : GameMsgBase
    {
        public Dictionary<ushort, string[]> m_Keywords;

        public GameMSG_S2C_SyncChatKeyword() : base(GameMsgType.MSG_S2C_SendChatQuestInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            // With a zero count the dictionary is not created, so m_Keywords keeps its prior
            // value, which is null on a fresh instance.
            if (count > 0)
            {
                this.m_Keywords = new Dictionary<ushort, string[]>(count);
                ushort questId = 0;
                ushort keywordCount = 0;
                string[] keywordArray = null;
                for (int i = 0; i < count; i++)
                {
                    questId = DataIn.GetUShort();
                    keywordCount = DataIn.GetUShort();
                    keywordArray = new string[keywordCount];
                    for (int j = 0; j < keywordCount; j++)
                    {
                        keywordArray[j] = DataIn.GetPerfixString();
                    }
                    // When a quest ID repeats, the first array is kept. The repeat's strings were
                    // still read, so the buffer stays aligned for the next entry.
                    if (!this.m_Keywords.ContainsKey(questId))
                    {
                        this.m_Keywords.Add(questId, keywordArray);
                    }
                }
            }
            return true;
        }
    }
}
