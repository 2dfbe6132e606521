using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// 舞团大妈: the group's big mama activity as the server reports it (state 0 not open, 1 open, 2
    /// beaten; who beat it; the reward: 1 to take, 2 taken; the stage to dance), and the big mama
    /// room the player stands in (its NPC players and the player's own model).
    /// </summary>
    public class DanceGroupBigMamaData
    {
        public static byte m_nCurActivityState = 0;
        public static byte m_nRewardState = 0;
        public static byte m_nBeaterType = 0;
        public static string m_strRoleName = string.Empty;
        public static string m_strRule = string.Empty;
        public static byte m_nCurRound = 0;
        public static byte m_nCurMode = 0;
        public static uint m_nTargetScore = 0;
        public static bool m_bCurStageWin = false;

        public static bool m_bHadRoom = false;
        public static bool m_bInGuide = false;
        public static bool m_bSkipGuide = false;
        public static bool m_bGetGuideReward = false;
        public static PlayerBase m_MainPlayer = null;
        public static List<PlayerBase> m_ListBigMamaPlayer = new List<PlayerBase>();

        /// <summary>
        /// The group chat is told once when the activity opens and once when it is beaten; the
        /// hint waits for the frame loop (MainLogic's Update) to send it.
        /// </summary>
        private static bool s_bOpenChatPending = false;
        private static bool s_bSucChatPending = false;

        public static void NoticeBigMamaState(byte state)
        {
            if (state == (byte)BigMamaState.InProgress && m_nCurActivityState != (byte)BigMamaState.InProgress)
            {
                s_bOpenChatPending = true;
            }
            m_nCurActivityState = state;
        }

        public static void SyncBigMamaSuccessInfo(byte beaterType, string roleName, byte rewardState)
        {
            if (m_nBeaterType != beaterType || m_strRoleName != roleName)
            {
                s_bSucChatPending = true;
            }
            m_nBeaterType = beaterType;
            m_strRoleName = roleName;
            m_nRewardState = rewardState;
        }

        public static void SyncBigMamaStageInfo(byte round, byte mode, uint targetScore)
        {
            m_nCurRound = round;
            m_nCurMode = mode;
            m_nTargetScore = targetScore;
        }

        public static void SendBigMamaOpenChat(float deltaTime)
        {
            if (s_bOpenChatPending)
            {
                s_bOpenChatPending = false;
                ChatData.AddChatHint(ChatChannel.DanceGroup, SystemTips.GetTipsContent("BigMama_Open"));
            }
        }

        public static void SendBigMamaSucChat(float deltaTime)
        {
            if (s_bSucChatPending)
            {
                s_bSucChatPending = false;
                ChatData.AddChatHint(ChatChannel.DanceGroup, SystemTips.GetTipsContent("BigMama_Success", string.Empty, m_strRoleName));
            }
        }

        /// <summary>
        /// The guide runs until the player has finished it once.
        /// </summary>
        public static bool CheckNeedGuid()
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            m_bInGuide = mainPlayer != null && mainPlayer.RoleAttr != null && !mainPlayer.RoleAttr.HasFinishGuide(GuideType.BigMamaComplete);
            return m_bInGuide;
        }

        /// <summary>
        /// Out of the group: its activity is no longer the player's.
        /// </summary>
        public static void ClearBigMamaInfo()
        {
            m_nCurActivityState = 0;
            m_nRewardState = 0;
            m_nBeaterType = 0;
            m_strRoleName = string.Empty;
            m_nCurRound = 0;
            m_nCurMode = 0;
            m_nTargetScore = 0;
            m_bCurStageWin = false;
            s_bOpenChatPending = false;
            s_bSucChatPending = false;
        }

        /// <summary>
        /// Destroys the NPC players one after the other; the player's own model is only detached.
        /// </summary>
        public static IEnumerator DestroyBigMamaPlayer()
        {
            List<PlayerBase> players = new List<PlayerBase>(m_ListBigMamaPlayer);
            m_ListBigMamaPlayer.Clear();
            for (int i = 0; i < players.Count; i++)
            {
                if (players[i] != null)
                {
                    IEnumerator itor = players[i].DestroyPlayer();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
            if (m_MainPlayer != null && CommonLogicData.UnityLogic != null)
            {
                CommonLogicData.UnityLogic.RemoveChild(m_MainPlayer);
            }
            m_MainPlayer = null;
        }

        /// <summary>
        /// The room is left: no room, no guide.
        /// </summary>
        public static void DestroyRoom()
        {
            m_bHadRoom = false;
            m_bInGuide = false;
            m_bSkipGuide = false;
        }

        /// <summary>
        /// Leaves the room and goes back to the world with backTo open; with showDanceGroup the
        /// dance group hall opens after it.
        /// </summary>
        public static IEnumerator QuitBigMamaRoom(UIFlag backTo, bool showDanceGroup)
        {
            IEnumerator itor = DestroyBigMamaPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            DestroyRoom();

            if (CommonLogicData.UnityLogic != null)
            {
                BackToWorldData data = new BackToWorldData();
                if (showDanceGroup)
                {
                    data.m_SecondFlagToWorld = new BigMamaSwitchInfo(UIFlag.ui_dancegrouphall, null);
                }
                itor = CommonLogicData.UnityLogic.BackToWorld(backTo, data);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Leaves the room for a switch that goes elsewhere itself (a friend followed, a match).
        /// </summary>
        public static IEnumerator QuitBigMamaOnly(object data)
        {
            IEnumerator itor = DestroyBigMamaPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            DestroyRoom();
        }

        /// <summary>
        /// On leaving the character: nothing of the room or the activity is kept.
        /// </summary>
        public static void DestroyWholeRoom()
        {
            for (int i = 0; i < m_ListBigMamaPlayer.Count; i++)
            {
                if (m_ListBigMamaPlayer[i] != null)
                {
                    MainCoroutine.mainCoroutine.StartCoroutine(m_ListBigMamaPlayer[i].DestroyPlayer());
                }
            }
            m_ListBigMamaPlayer.Clear();
            m_MainPlayer = null;
            DestroyRoom();
            ClearBigMamaInfo();
            m_strRule = string.Empty;
            m_bGetGuideReward = false;
        }
    }
}
