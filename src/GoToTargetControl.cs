/*
 * Turns a JumpType into a navigation action for the assistant panel. A lazily built static table
 * maps each jump target to a handler, and GotoTarget looks the target up and runs it, doing
 * nothing for targets not in the table. Most handlers open a screen through OpenOtherUI, some with
 * extra data such as a room type or settings page. Others first check a feature switch or open
 * flag and show a "Jump_Error" tip box when it is off, and a few send a network request instead of
 * opening a screen directly.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.MiShu;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.MiShu;
using PrideLor.Client.Logic.Guide;

public class GoToTargetControl : MonoBehaviour
{

    /// <summary>
    /// Shared by every instance; built on first access to JumpDic and never rebuilt.
    /// </summary>
    private static Dictionary<JumpType, Callback> s_JumpDic = null;
    private Dictionary<JumpType, Callback> JumpDic
    {
        get
        {
            // The method groups and lambdas added here are bound to whichever instance first reads
            // the property. The handlers use no instance fields, so calls made through any
            // instance behave the same.
            if (s_JumpDic == null)
            {
                s_JumpDic = new Dictionary<JumpType, Callback>();

                // Dictionary.Add throws on a duplicate key, so each JumpType may appear only once
                // in this table.
                s_JumpDic.Add(JumpType.Target_Activity, SwitchToActivity);
                s_JumpDic.Add(JumpType.Target_Amusement, SwitchToAmusement);
                s_JumpDic.Add(JumpType.Target_CatTreasure, SwitchToCatTreasure);
                s_JumpDic.Add(JumpType.Target_DanceGroup, SwitchToDanceGroup);
                // Both lobby targets share SwitchToLobby and differ only in the room type passed
                // on as extra data.
                s_JumpDic.Add(JumpType.Target_Lobby, () => SwitchToLobby(LobbyRoomType.NormalRoom));
                s_JumpDic.Add(JumpType.Target_MagicArray, SwitchToMagicArray);

                s_JumpDic.Add(JumpType.Target_Mall, SwitchToMall);
                s_JumpDic.Add(JumpType.Target_Puzzle, SwitchToPuzzle);
                s_JumpDic.Add(JumpType.Target_Ranking, SwitchToRanking);
                s_JumpDic.Add(JumpType.Target_Setting, SwitchToSetting);
                s_JumpDic.Add(JumpType.Target_SettingTutorial, SwitchToTutorial);  //新手引导对应游戏设置中的操作说明
                s_JumpDic.Add(JumpType.Target_SevenGoal, SwitchToSevenGoal);
                s_JumpDic.Add(JumpType.Target_SevenReward, SwitchToSevenReward);

                s_JumpDic.Add(JumpType.Target_SignIn, SwitchToSignIn);
                s_JumpDic.Add(JumpType.Target_StarShow, SwitchToStarShow);
                s_JumpDic.Add(JumpType.Target_VIP, SwitchToVIP);
                s_JumpDic.Add(JumpType.Target_Wedding, SwitchToWedding);
                s_JumpDic.Add(JumpType.Target_Welfare, SwitchToWelfare);
                s_JumpDic.Add(JumpType.Target_World, SwitchToWorld);


                //新跳转
                s_JumpDic.Add(JumpType.Target_StarShowMall, SwitchToStarShowMall);
                s_JumpDic.Add(JumpType.Target_SpecialMall, SwitchToSpecialMall);
                s_JumpDic.Add(JumpType.Target_LanternMall, SwitchToLanternMall);
                s_JumpDic.Add(JumpType.Target_DancGroupMall, SwitchToDancGroupMall);

                s_JumpDic.Add(JumpType.Target_LanternLobby, () => SwitchToLobby(LobbyRoomType.LanternRoom));

            }
            return s_JumpDic;
        }
    }

    public void GotoTarget(JumpType jumpTarget)
    {
        var dic = JumpDic;
        // The getter never returns null; ContainsKey covers targets with no entry, such as
        // JumpType.None, which then do nothing.
        if (dic != null && dic.ContainsKey(jumpTarget))
        {
            var jumpfunc = dic[jumpTarget];
            if (jumpfunc != null)
            {
                jumpfunc();
            }
        }
    }

    #region 跳转方式

    private void SwitchToDancGroupMall()
    {
        OpenOtherUI(UIFlag.ui_dancegroupshop);
    }

    private void SwitchToLanternMall()
    {
        OpenOtherUI(UIFlag.ui_lanternshop);

    }

    private void SwitchToSpecialMall()
    {
        OpenOtherUI(UIFlag.ui_specialmall);
    }

    private void SwitchToStarShowMall()
    {
        OpenOtherUI(UIFlag.ui_starshow_mall);
    }

    /// <summary>
    /// 跳到世界
    /// </summary>
    private void SwitchToWorld()
    {
        OpenOtherUI(UIFlag.ui_world);
    }

    /// <summary>
    /// 跳到福利
    /// </summary>
    private void SwitchToWelfare()
    {
        OpenOtherUI(UIFlag.ui_welfare);
    }

    /// <summary>
    /// 跳到婚庆厅
    /// </summary>
    private void SwitchToWedding()
    {
        OpenOtherUI(UIFlag.ui_weddinghall);
    }

    /// <summary>
    /// 跳到公主坊
    /// </summary>
    private void SwitchToVIP()
    {
        // Unlike the other screens, the VIP screen is opened with true as its extra data.
        OpenOtherUI(UIFlag.ui_vip, true);
    }

    /// <summary>
    /// 跳转到星光大道
    /// </summary>
    private void SwitchToStarShow()
    {
        // Opens no screen here; this target only sends the headline request.
        StarShowMsgSender.SendHeadlineMsg();
    }

    /// <summary>
    /// 跳转到每日签到
    /// </summary>
    private void SwitchToSignIn()
    {
        OpenOtherUI(UIFlag.ui_signin);
    }

    /// <summary>
    /// 七日奖励
    /// </summary>
    private void SwitchToSevenReward()
    {
        // Missing fresher reward data is treated the same as a closed event.
        if (AllActivityData.m_FresherRewardDataInfo != null && AllActivityData.m_FresherRewardDataInfo.m_bIsOpen)
        {
            OpenOtherUI(UIFlag.ui_fresherreward);
        }
        else
        {
            ShowErrorTips();
        }
    }

    /// <summary>
    /// 七日目标
    /// </summary>
    private void SwitchToSevenGoal()
    {
        if (FresherQuestData.m_bIsOpen)
        {
            OpenOtherUI(UIFlag.ui_fresherquest);
        }
        else
        {
            ShowErrorTips();
        }
    }

    /// <summary>
    /// 导航
    /// </summary>
    private void SwitchToTutorial()
    {
        // Same screen as SwitchToSetting, but with SettingType.Guide as extra data rather than
        // none.
        OpenOtherUI(UIFlag.ui_allgamesetting, SettingType.Guide);
    }

    /// <summary>
    /// 设置
    /// </summary>
    private void SwitchToSetting()
    {
        OpenOtherUI(UIFlag.ui_allgamesetting);
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    private void SwitchToRanking()
    {
        OpenOtherUI(UIFlag.ui_ranking);
    }

    /// <summary>
    /// 拼图
    /// </summary>
    private void SwitchToPuzzle()
    {
        if (PuzzleData.m_PuzzleOpen)
        {
            OpenOtherUI(UIFlag.ui_puzzle);
        }
        else
        {
            ShowErrorTips();
        }
    }

    /// <summary>
    /// 占星
    /// </summary>
    private void SwitchToMagicArray()
    {
        // When the feature switch is on, an analytics event is sent, then the config request, and
        // the client waits for the sync reply; no screen is opened directly.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicArray))
        {
            GlobalFunc.SendUmengEventName("xingyun_mf");
            GameMsg_C2S_RequestMagicArrayConfig msg = new GameMsg_C2S_RequestMagicArrayConfig();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SyncMagicArrayConfig);
        }
        else
        {
            ShowErrorTips();
        }
    }

    private void SwitchToLobby(LobbyRoomType roomType)
    {
        OpenOtherUI(UIFlag.ui_lobby, roomType);
    }

    private void SwitchToDanceGroup()
    {
        OpenOtherUI(UIFlag.ui_dancegrouphall);
    }

    private void SwitchToCatTreasure()
    {
        // The treasure type is set before the request so it is already in place when
        // RequestTreasureInfo runs; the bound-currency treasure wins whenever it is open.
        if (CatTreasureData.IsOpenBindMB)
            CatTreasureData.TreasureType = CatTreasureType.BindMBTreasure;
        else
            CatTreasureData.TreasureType = CatTreasureType.MoneyTreasure;

        CatTreasureLogic.RequestTreasureInfo();
    }

    private void SwitchToAmusement()
    {
        OpenOtherUI(UIFlag.ui_amusementhall);
    }

    private void SwitchToActivity()
    {
        OpenOtherUI(UIFlag.ui_activity);
    }

    private void SwitchToMall()
    {
        OpenOtherUI(UIFlag.ui_mall);
    }

    private void OpenOtherUI(UIFlag flag, object exData = null)
    {
        // Every screen jump goes through here, with ui_mishu passed alongside the target in both
        // of ShowUISync's other flag slots and exData forwarded unchanged.
        UIMgr.ShowUISync(flag, UIFlag.ui_mishu, exData, UIFlag.ui_mishu);
    }

    private void ShowErrorTips()
    {
        // The tip text is read by key, so the same message is shown for every closed or disabled
        // target.
        string tips = SystemTips.GetTipsContent("Jump_Error");

        TipsBoxControl.ShowOKTipsBox(tips);
    }

    #endregion
}
