/*
 * Decodes ranking reward information into a dictionary keyed by each entry's Index and exposed
 * through the IStarShowRankInfo interface.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
namespace PrideLor.Client.Network.StarShow
{
    /// <summary>
    /// 返回获取领取奖励排名的信息 MSG_S2C_StarShow_GetRankRewardInfoRes
    /// </summary>
    public class GameMsg_S2C_StarShow_GetRankRewardInfo : GameMsgBase
    {
        public IDictionary<uint, IStarShowRankInfo> m_RankRewardInfoDic;

        public GameMsg_S2C_StarShow_GetRankRewardInfo()
            : base(GameMsgType.MSG_S2C_StarShow_GetRankRewardInfoRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer makes doDecode return false and leaves the dictionary untouched.
            // Otherwise it returns true even if some entries fail.
            if (null != DataIn)
            {
                int infoLen = DataIn.GetUShort();
                // With a length of 0 the dictionary is never created and stays null.
                if (infoLen > 0)
                {
                    StarShowRankRewardInfo info = null;
                    m_RankRewardInfoDic = new Dictionary<uint, IStarShowRankInfo>();
                    for (int i = 0; i < infoLen; ++i)
                    {
                        info = new StarShowRankRewardInfo();
                        // Entries whose DoDecode returns false are dropped, and a repeated Index
                        // silently keeps only the first entry; for example, indices 1, 2, 1 give
                        // two keys.
                        if (info.DoDecode(DataIn))
                        {
                            if (!m_RankRewardInfoDic.ContainsKey(info.Index))
                            {
                                m_RankRewardInfoDic.Add(info.Index, info);
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_GetRankRewardInfo();
        }
    }
}
