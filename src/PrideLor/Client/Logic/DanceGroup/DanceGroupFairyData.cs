using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 探险岛数据: the number of chapters, whether the fairy land is open and the chapter the group
    /// has reached, as the server last reported them.
    /// </summary>
    public class DanceGroupFairyData
    {
        public static int m_nMaxLevel = 0;
        public static FairyState m_FairyState = FairyState.None;
        public static int m_nCurLevelId = 0;
        public static FairyGuideStep m_CurGuideStep = FairyGuideStep.None;
        public static bool m_HasLastReward = false;
        public static int m_nLeftChallenge = 0;
        public static int m_nMaxChallenge = 0;
        public static byte m_nBuyCostType = 0;
        public static int m_nBuyCost = 0;
        public static string m_strRankRule = string.Empty;

        /// <summary>
        /// The room the player asked for last is the guide's own room.
        /// </summary>
        private static bool s_bGuideRoom = false;

        /// <summary>
        /// The challenges left today, as the server last told.
        /// </summary>
        public static int GetLeftChallege()
        {
            return m_nLeftChallenge;
        }

        /// <summary>
        /// The challenges a day gives.
        /// </summary>
        public static int GetMaxChallenge()
        {
            return m_nMaxChallenge;
        }

        public static void SendLobbyMsg(uint page, uint count)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetFairyRoomList() { m_nPage = page, m_nRoomPerPage = (byte)count });
        }

        public static void SendLevelInfoMsg(int levelId)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_FairyLevelInfo() { m_nLevel = levelId });
        }

        public static void SendRankMsg(DanceGroupFairyRankType rankType)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_FairyRank() { m_nType = (int)rankType });
        }

        public static void SendCheckRewardMsg()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_FairyCheckReward());
        }

        public static void SendStorageCountMsg()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_FairyStorageCount());
        }

        public static void SendAwardMsg()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_FairyAward());
        }

        /// <summary>
        /// A fairy room: the guide's own room while the guide asks for one, else an open one.
        /// </summary>
        public static void SendCreateRoomMsg(bool isGuide)
        {
            s_bGuideRoom = isGuide;
            if (isGuide)
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_NewCreateGuideRoom() { m_nPhoneOS = (byte)CommonValue.PhoneOS });
            }
            else
            {
                NetworkMgr.SendMsg(new GameMsg_C2S_NewCreateRoom()
                {
                    m_StrRoomName = string.Empty,
                    m_StrRoomPwd = string.Empty,
                    m_nRoomType = (byte)CreateRoomType.Fairy,
                    m_nPhoneOS = (byte)CommonValue.PhoneOS,
                });
            }
        }

        public static void SendEnterRoom(uint roomId)
        {
            s_bGuideRoom = false;
            NetworkMgr.SendMsg(new GameMsg_C2S_NewTryEnterRoom()
            {
                m_nRoleRoomType = (byte)RoleRoomType.Dancer,
                m_nPhoneOS = (byte)CommonValue.PhoneOS,
                m_nRoomID = roomId,
                m_nRoomType = (byte)CreateRoomType.Fairy,
            });
        }

        public static bool IsFairyRoomGuide()
        {
            return s_bGuideRoom;
        }

        /// <summary>
        /// One more challenge, bought at the config's price; short of that money, onNoMoney is
        /// called instead (to offer a recharge).
        /// </summary>
        public static void BuyChallengeTimes(Callback onNoMoney)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleAttr != null && GetOwnMoney(player, (Money_Type)m_nBuyCostType) < m_nBuyCost)
            {
                if (onNoMoney != null)
                {
                    onNoMoney();
                }
                return;
            }
            NetworkMgr.SendMsg(new GameMsg_C2S_FairyBugChallenge() { m_nTime = 1 });
        }

        private static long GetOwnMoney(PlayerBase player, Money_Type moneyType)
        {
            switch (moneyType)
            {
                case Money_Type.MB:
                    return player.RoleAttr.Pt;
                case Money_Type.MBbind:
                    return player.RoleAttr.PtBind;
                case Money_Type.GoldCoin:
                    return player.RoleAttr.Money;
                default:
                    return long.MaxValue;
            }
        }

        /// <summary>
        /// The ranking's rule as the server sent it.
        /// </summary>
        public static void TryGetRankRule(Callback<string> showRule)
        {
            if (showRule != null)
            {
                showRule(m_strRankRule);
            }
        }

        /// <summary>
        /// The guide runs again from its start.
        /// </summary>
        public static void ReGuide()
        {
            m_CurGuideStep = FairyGuideStep.StartGuide;
        }

        /// <summary>
        /// Leaving the fairy land's screen: the guide step is not kept.
        /// </summary>
        public static void ClearFairySceneData()
        {
            m_CurGuideStep = FairyGuideStep.None;
            s_bGuideRoom = false;
        }

        /// <summary>
        /// Leaving the fairy land for the world: what the screen knew is asked for again.
        /// </summary>
        public static void ClearFairyData()
        {
            ClearFairySceneData();
            m_nCurLevelId = 0;
        }

        /// <summary>
        /// From a fairy room back to the fairy land's screen: the world scene is entered again
        /// with the fairy window open over it.
        /// </summary>
        public static void RequestGoToFairy(BackToWorldData dataBTW)
        {
            if (CommonLogicData.UnityLogic != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_dancegroup_fairy, dataBTW));
            }
        }

        /// <summary>
        /// Back to nothing known, as before the server's first report (on logout).
        /// </summary>
        public static void ClearAllData()
        {
            m_nMaxLevel = 0;
            m_FairyState = FairyState.None;
            m_nCurLevelId = 0;
            m_CurGuideStep = FairyGuideStep.None;
            m_HasLastReward = false;
            m_nLeftChallenge = 0;
            m_nMaxChallenge = 0;
            m_nBuyCostType = 0;
            m_nBuyCost = 0;
            m_strRankRule = string.Empty;
            s_bGuideRoom = false;
        }
    }
}
