/*
 * Decodes a player-search result into two parts. The first is a flat first-level list. The second
 * is a dictionary of second-level lists with one entry for each FindFriendNameType value 0 to 3,
 * always four entries in order. Each SearchItemInfo decodes itself from the shared buffer. The
 * constructor registers the class under MSG_S2C_FindPlayerSetting.
 */
using System.Collections.Generic;

using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Friend
{
    public class GameMsg_S2C_FindPlayer : GameMsgBase
    {

        /// <summary>
        /// 一级搜索列表
        /// </summary>
        public List<SearchItemInfo> m_SearchFirst = new List<SearchItemInfo>();

     

        /// <summary>
        /// 二级搜索列表
        /// </summary>
        public Dictionary<FindFriendNameType, List<SearchItemInfo>> m_DicSearchSecondLevel = new Dictionary<FindFriendNameType, List<SearchItemInfo>>();

        public GameMsg_S2C_FindPlayer() :
            base(GameMsgType.MSG_S2C_FindPlayerSetting)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            //for safe
            m_SearchFirst.Clear();
            m_DicSearchSecondLevel.Clear();

            ushort haveFirstCount = DataIn.GetUShort();
            for(int i= 0;i<haveFirstCount;i++)
            {
                SearchItemInfo item = new SearchItemInfo();
                item.doDecode(DataIn);
                m_SearchFirst.Add(item);


            }

            // The group count is fixed at four in code, not read from the buffer. Each group still
            // carries its own ushort item count, which may be 0 and gives an empty list.
            for (int i = 0; i < 4; i++)
            {
                List<SearchItemInfo> secondLevelItems = new List<SearchItemInfo>();
                ushort haveSecondCount = DataIn.GetUShort();
                for (int j = 0; j < haveSecondCount; j++)
                {
                    SearchItemInfo item = new SearchItemInfo();
                    item.doDecode(DataIn);
                    secondLevelItems.Add(item);
                }
                m_DicSearchSecondLevel.Add((FindFriendNameType)(byte)i, secondLevelItems);
            }
            
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayer();
        }
    }
}
