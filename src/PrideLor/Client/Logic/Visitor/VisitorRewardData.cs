/*
 * Holds static tourist reward and bind tip state shared between network handlers and UI code.
 * Network handlers store the reward list and money through SerializeRewardData, and ShowBindReward
 * later turns them into a reward window parameter and opens the reward UI. UpdateVisitorUserTips,
 * fed frame time while NeedTiming is set, raises NeedShowTips once the threshold is reached and
 * may open the tips window.
 */
using System;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Visitor;
using PrideLor.Client.Network;

namespace PrideLor.Client.Logic.Visitor
{
    public class VisitorRewardData
    {
        static private byte          m_ResultType      = 0;
        static private bool          m_bNeedShowReward = false;
        /// <summary>
        /// Null means there is no reward list, and ShowBindReward then adds no items.
        /// </summary>
        static private List<RewardItemElem> m_ItemList        = null;
        static private int           m_nMoney	       = 0;
        static private int           m_nBindMB         = 0;
        static private bool          m_bNeedCallBack   = false;

        static private bool m_bIsInCreatRole = false;

        /// <summary>
        /// Running sum of deltaTime compared against the tips threshold.
        /// </summary>
        static private float m_VisitorBindTipsTime    = 0;
        static private bool m_NeedTiming  = false;
        static private bool m_NeedShowTips  = false;
        
        public static byte ResultType
        {
            get { return m_ResultType; }
            set { m_ResultType = value; }
        }
        public static bool NeedShowReward
        {
            get { return m_bNeedShowReward; }
            set { m_bNeedShowReward = value; }
        }
        public static List<RewardItemElem> ItemList
        {
            get { return m_ItemList; }
        }
        public static int Money
        {
            get { return m_nMoney; }
        }
        public static int BindMCoin
        {
            get { return m_nBindMB; }
        }
        public static bool NeedCallBack
        {
            get { return m_bNeedCallBack; }
            set { m_bNeedCallBack = value; }
        }
        public static bool IsInCreatRole
        {
            get { return m_bIsInCreatRole; }
            set { m_bIsInCreatRole = value; }
        }

        public static bool NeedTiming
        {
            get { return m_NeedTiming; }
            set { m_NeedTiming = value; }
        }
        public static bool NeedShowTips
        {
            get { return m_NeedShowTips; }
            set { m_NeedShowTips = value; }
        }
        
        /// <summary>
        /// Stores the caller's list reference, not a copy, so later changes to that list show
        /// through ItemList.
        /// </summary>
        public static void SerializeRewardData(List<RewardItemElem> itemList, int money, int bindMB)
        {
            m_ItemList              = itemList;
            m_nMoney                = money;
            m_nBindMB               = bindMB;
        }

        /// <summary>
        /// Resets only the reward list and amounts; the result type and the flags keep their
        /// values.
        /// </summary>
        public static void ClearVisitorData()
        {
            m_ItemList              = null;
            m_nMoney                = 0;
            m_nBindMB               = 0;
        }

        public static void ShowBindReward(Callback callbackFun)
        {
            RewardWndParam param = new RewardWndParam();
            param.m_type         = RewardWndType.VisitorReward;
            param.m_str          = string.Empty;
            param.m_OnHideReward = callbackFun;
            if(null != ItemList)
            {
                param.SetReward(ItemList);
            }

            // Amounts of 0 or less are left out, so a reply with only items shows no money
            // entries.
            if (Money > 0)
            {
                param.AddMoney(Money_Type.GoldCoin, (uint)Money);
            }
            
            if (BindMCoin > 0)
            {
                param.AddMoney(Money_Type.MBbind, (uint)BindMCoin);
            }

            // NeedShowReward is cleared before the window opens.
            VisitorRewardData.NeedShowReward = false;
            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_reward, param);
        }

        public static void UpdateVisitorUserTips(float deltaTime)
        {
            if (NeedTiming)
            {
                m_VisitorBindTipsTime += deltaTime;

                // The threshold 2 * 60 * 10 evaluates to 1200, in the same units as deltaTime;
                // timing stops once it is reached, so this branch runs once until NeedTiming is
                // set again.
                if (m_VisitorBindTipsTime >= (2 * 60 * 10))
                {
                    NeedTiming = false;
                    NeedShowTips = true;

                    // NeedShowTips stays set even when the window is not opened here; the window
                    // opens only while the world UI is showing on the DDL or IOS platform.
                    if (CommonLogicData.UnityLogic.IsUIShowing(UIFlag.ui_world))
                    {
                        if(CommonValue.PlatformID == PrideLor.Client.Common.Platform_Type.DDL || CommonValue.PlatformID == PrideLor.Client.Common.Platform_Type.IOS)
                        {
                            VisitorTipsParam param = new VisitorTipsParam();
                            param.tipsType = PrideLor.Client.Common.VisitorTipsType.LoginSuc;
                            CommonLogicData.UnityLogic.ShowUISync(UIFlag.ui_vistiortips, param);
                        }
                    }
                }
            }
        }
    }
}
