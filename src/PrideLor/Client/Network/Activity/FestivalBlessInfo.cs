/*
 * Decodes festival blessing state from a network buffer: one int, then three lists, each a ushort
 * count followed by that many fixed-shape entries. Every list is cleared first, so decoding again
 * replaces earlier contents instead of appending.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// The festival blessings: how often the player was blessed, the bless words, the blessings
    /// received (newest first) and the gifts for being blessed, each list a ushort count.
    /// </summary>
    public class FestivalBlessInfo
    {
        public int m_BeBlessed;
        public List<FestivalBlessWord> m_BlessWordList = new List<FestivalBlessWord>();
        public List<FestivalBlessItem> m_BlessItemList = new List<FestivalBlessItem>();
        public List<FestivalBlessGiftItem> m_BlessGiftItemList = new List<FestivalBlessGiftItem>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_BeBlessed = DataIn.GetInt();

            m_BlessWordList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FestivalBlessWord word = new FestivalBlessWord();
                // Each word entry is a byte index then a prefixed string, read in that order.
                word.m_WordIndex = DataIn.GetByte();
                word.m_WordContent = DataIn.GetPerfixString();
                m_BlessWordList.Add(word);
            }

            m_BlessItemList.Clear();
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FestivalBlessItem bless = new FestivalBlessItem();
                // Each blessing is the sender's name string then a byte word value; e.g. a count
                // of 2 consumes two string/byte pairs.
                bless.m_RoleName = DataIn.GetPerfixString();
                bless.m_BlessWord = DataIn.GetByte();
                m_BlessItemList.Add(bless);
            }

            m_BlessGiftItemList.Clear();
            count = DataIn.GetUShort();
            for (int i = 0; i < count; i++)
            {
                FestivalBlessGiftItem gift = new FestivalBlessGiftItem();
                // Each gift entry is a byte index followed by a bool for whether it was already
                // taken.
                gift.m_Index = DataIn.GetByte();
                gift.m_AlreadyGet = DataIn.GetBool();
                m_BlessGiftItemList.Add(gift);
            }
        }
    }
}
