/*
 * Holds the player's VIP state for the client: the current CVIPInfo, a table of per-level
 * privileges decoded from the network, the server-sent rules for the VIP introduction popup, and a
 * set of reward-source codes. LoadVIPData fills the info and the table from one buffer. Lookups
 * such as GetVIPPrivilegeInfoByLevel, GetVIPNameColor and the title-effect helpers then read that
 * table and fall back to defaults when a level is missing. The popup fields are static and set by
 * GetVIPRulesData, and OpenVIPTipsUI consumes them once. Several static helpers go through
 * Instance, so they share the singleton's table.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.MiShu;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.VIP
{
    public sealed class VIPData
    {
        public static bool HasOpenVIP { get; set; }
        static int m_DailyExpBonus = 0;
        static VIPTipsType m_vipTisType = VIPTipsType.None;
		/// <summary>
		/// Stays null until the first rules message arrives, so VIPRulesDic can return null.
		/// </summary>
		static Dictionary<int, int> m_VIPRulesDic = null;
		static bool m_NeedShowFirstTips = false;
        static bool m_HasShowRules = false;
        private ushort m_nVIPMaxLevel;
        private ushort m_nConsumedPtExpBounsRate;
        private List<byte> m_ListRewardFrom = new List<byte>();

        //最终数据缓存
        private XQHashtable m_MapVIPPrivilege = new XQHashtable();
        private CVIPInfo m_vipInfo = new CVIPInfo();

        public List<byte> ListRewardFrom { get { return m_ListRewardFrom; } }

        public int DailyExpBouns
        {
            get { return m_DailyExpBonus; }
            set { m_DailyExpBonus = value; }
        }
        /// <summary>
        /// 是否需要开启Vip图标表现
        /// </summary>
        public static VIPTipsType VipTisType
        {
            get { return VIPData.m_vipTisType; }
        }
        public static bool HasShowRules
        {
            get { return VIPData.m_HasShowRules; }
            set { VIPData.m_HasShowRules = value; }
        }
        /// <summary>
        /// 是否需要显示说明弹框
        /// </summary>
        public static bool NeedShowFirstTips
        {
            get { return VIPData.m_NeedShowFirstTips; } 
        }

        private static VIPData instance = null;
        private static readonly object padlock = new object();

        public static VIPData Instance
        {
            get
            {
                // Uses double-checked locking. The outer test skips the lock once the instance
                // exists, and the inner test stops two threads that both saw null from creating
                // two instances.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                            instance = new VIPData();
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// The constructor is public, so other instances can exist, but they share every static
        /// field with the singleton.
        /// </summary>
        public VIPData()
        {
        }

        public static Dictionary<int, int> VIPRulesDic
        {
            get { return VIPData.m_VIPRulesDic; }
        }

        public XQHashtable VIPPrivilegeData
        {
            get { return m_MapVIPPrivilege; }
        }

        public CVIPInfo VIPInfo
        {
            get { return m_vipInfo; }
            set {m_vipInfo = value;}
        }
		/// <summary>
		/// VIP最高等级
		/// </summary>
        public ushort VIPMaxLevel
        {
            get { return m_nVIPMaxLevel; }
        }
		/// <summary>
		///VIP列表中获取消费点数得经验的比例，乘以10000
		/// </summary>
        public ushort ConsumedPtExpBounsRate
        {
            get { return m_nConsumedPtExpBounsRate; }
        }

        public bool LoadVIPData(NetReadBuffer DataIn)
        {
            // Order matters: both parts read the same buffer in sequence, so the info block must
            // be decoded before the privilege table.
            m_vipInfo.DoDecode(DataIn);
            LoadVIPPrivilege(DataIn);
            return true;
        }

        /// <summary>
        /// 根据等级获得VIP特权
        /// </summary>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public CVIPPrivilegeInfo GetVIPPrivilegeInfoByLevel(ushort nLevel)
        {
            if (m_MapVIPPrivilege != null && m_MapVIPPrivilege.Contains(nLevel))
            {
                return (CVIPPrivilegeInfo)m_MapVIPPrivilege[nLevel];
            }
            return null;
        }

        /// <summary>
        /// Resets HasOpenVIP and empties the privilege table. VIPInfo, the rules and the
        /// reward-source list keep their values.
        /// </summary>
        public void DestroyData()
        {
            HasOpenVIP = false;
            Destroy();
        }

        void Destroy()
        {
            if (m_MapVIPPrivilege != null)
            {
                m_MapVIPPrivilege.Clear();
            }
        }

        /// <summary>
        /// 加载VIP特权数据
        /// </summary>
        /// <param name="DataIn"></param>
        /// <returns></returns>
        private bool LoadVIPPrivilege(NetReadBuffer DataIn)
        {
            // Clears the previous table so a reload does not mix old and new levels.
            Destroy();
            m_nVIPMaxLevel = DataIn.GetUShort();
            m_nConsumedPtExpBounsRate = DataIn.GetUShort();
            ushort nCount = DataIn.GetUShort();
            // Every entry is decoded even if AddVIPPrivilege then rejects it, which keeps the
            // buffer positioned at the next entry.
            for (ushort i = 0; i < nCount; i++)
            {
                CVIPPrivilegeInfo vipData = new CVIPPrivilegeInfo();
                vipData.DoDecode(DataIn);
                AddVIPPrivilege(vipData);
            }
            return true;
        }
        /// <summary>
        /// 加入VIP特权数据
        /// </summary>
        /// <param name="vipInfo"></param>
        private void AddVIPPrivilege(CVIPPrivilegeInfo vipInfo)
        {
            // Level 0 entries are dropped. For a repeated level, the first one read is kept and
            // later ones are ignored.
            if (vipInfo != null && vipInfo.m_nLevel > 0)
            {
                if (!m_MapVIPPrivilege.Contains(vipInfo.m_nLevel))
                {
                    m_MapVIPPrivilege.Add(vipInfo.m_nLevel, vipInfo);
                }
            }
        }

        /// <summary>
        /// 获得VIP的图标信息
        /// 
        /// 已开通-使用"VIP_{#1}",如VIP_1
        /// 已失效-使用"VIP_{#1}_1",如VIP_1_1。      
        /// </summary>
        /// <param name="bValid">是否有效</param>
        /// <param name="nLevel">VIP的等级</param>
        /// <returns>VIP图标的名字</returns>
        public static string GetVIPSpriteName(bool bValid, ushort nLevel)
        {
            string strKey = "VIP_{#1}";
            // The expired variant applies only above level 0; level 0 always uses the plain key.
            if (!bValid && nLevel > 0)
            {
                strKey = "VIP_{#1}_1";
            }

            //当nVIPLevel不在Vip_info的范围时，把nVIPLevel 赋值为最高级
            if (nLevel > Instance.VIPMaxLevel)
            {
                nLevel = Instance.VIPMaxLevel;
            }

            return PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(strKey, string.Empty, nLevel.ToString());
        }

        /// <summary>
        /// VIP特殊名字的颜色设置
        /// </summary>
        public static Color GetVIPNameColor(ushort nVipLevel)
        {
            Color crOrigin = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            return GetVIPNameColor(nVipLevel, crOrigin);
        }

        public static Color GetVIPNameColor(ushort nVipLevel, Color originColor)
        {
            // Goes through Instance, so the singleton is created if it has not been accessed yet.
            CVIPPrivilegeInfo vipInfo = Instance.GetVIPPrivilegeInfoByLevel(nVipLevel);
            if (vipInfo != null)
            {
                // Any positive m_nRoleNameColor picks the same fixed color. A missing level or a
                // zero value keeps originColor.
                if (vipInfo.m_nRoleNameColor > 0)
                {
                    return new Color(0.9098039f, 0.16862746f, 0);
                }
            }

            return originColor;
        }

        /// <summary>
        /// Sets the type of the vip tips.
        /// </summary>
        /// <param name="nowType">Now type.</param>
        public static void SetVipTipsType(VIPTipsType nowType)
        {
            VIPData.m_vipTisType = nowType;
        }

		/// <summary>
		/// 协议指令处理
		/// </summary>
		/// <param name="msg"></param>
		public static void GetVIPRulesData(GameMsg_S2C_GetActiveVipRule msg)
		{
			if (msg != null)
			{
				// The message's dictionary replaces any earlier rules.
				VIPData.m_VIPRulesDic = msg.m_ActiveVipInfoDic;
				VIPData.m_NeedShowFirstTips = msg.m_NeedShowTips;
                VIPData.m_HasShowRules = msg.m_HasShowRules;
			}
		}

        /// <summary>
        /// Opens the VIP tips UI.
        /// </summary>
        /// <param name="type">Type.</param>
        public static void OpenVIPTipsUI(VIPTipsType type)
        {
            // Shows the popup at most once per rules message. All four conditions must hold, and
            // the flag is cleared before showing, so later calls do nothing until GetVIPRulesData
            // sets it again.
            if (!NewGuideData.m_GuideBlocking &&
                !PushFuncData.IsNewProtect &&
                VIPData.NeedShowFirstTips && 
                !Instance.HasBecomeVip())
            {
                m_NeedShowFirstTips = false;
                VIPData.SetVipTipsType(type);
                CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_vipactivetips,null);
            }
        }

		/// <summary>
		/// 是否已经成为Vip
		/// </summary>
		public bool HasBecomeVip()
		{
			// Only a level of 0 with an expiry time of 0 counts as never having been VIP. An
			// expired VIP with a nonzero expiry time still returns true.
			if (VIPInfo.m_nLevel == 0 && VIPInfo.m_nExpiredTime == 0)
				return false;
			else
				return true;			
		}

        public void ClearRewardFromList()
        {
            m_ListRewardFrom.Clear();
        }

        public void PushRewardFromToList(byte rewardFrom)
        {
            // The list behaves as a set: a duplicate code is not added, and removing an absent
            // code does nothing.
            if (!m_ListRewardFrom.Contains(rewardFrom))
            {
                m_ListRewardFrom.Add(rewardFrom);
            }
        }

        public void RemoveRewardFrom(byte rewardFrom)
        {
            if (m_ListRewardFrom.Contains(rewardFrom))
            {
                m_ListRewardFrom.Remove(rewardFrom);
            }
        }

        public string GetTitleEffectName(ushort nVipLevel)
        {
            return ResDataMgr.GetEffectName(GetTitleEffectId(nVipLevel));
        }

        /// <summary>
        /// 称号的特效Scale
        /// </summary>
        public Vector2 GetTitleEffectScale(ushort nVipLevel)
        {
            return ResDataMgr.GetEffectSize(GetTitleEffectId(nVipLevel));
        }

        private uint GetTitleEffectId(ushort nVipLevel)
        {
            // Effect id 0 is passed to ResDataMgr when the level has no privilege entry.
            uint nEffectId = 0;
            CVIPPrivilegeInfo vipInfo = GetVIPPrivilegeInfoByLevel(nVipLevel);

            if (vipInfo != null)
            {
                nEffectId = vipInfo.TitleEffectName;
            }

            return nEffectId;
        }
    }
}
