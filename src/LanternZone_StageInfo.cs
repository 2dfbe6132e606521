/*
 * Shows the detail panel for the lantern stage currently held in LanternData and sends the request
 * to play it. InitStageInfo fills the labels, stars, rewards and sweep panel from
 * LanternData.m_CurStageInfo, then switches buttons by whether the panel was opened from the
 * multi-player choose screen. In that mode the next button sends a stage-change message. Otherwise
 * it, or the ten-times button, goes through RequestNext, which checks crystals and sends the
 * enter-stage request. Network handlers registered in Start answer the purchase and state-change
 * replies for ten-times chances by showing tips and refreshing the ten-times display.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Room;
using static PrideLor.Client.Data.StaticData;

public class LanternZone_StageInfo : NetMonoBehaviour
{
  	// Use this for initialization
  	void Start ()
  	{
        // Handlers are registered once when the component starts, so replies arriving before Start
        // runs are not handled here.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateFail, OnChangeLanternTenTimeFail);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyTenTimesSuc, OnBuyTenTimesSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestBuyTenTimesFail, OnBuyTenTimesFail);
  	}  
    
    //stage message
    [SerializeField]
    private UILabel m_StageSong;
    [SerializeField]
    private UILabel m_StageMode;
    [SerializeField]
    private UILabel m_StageLevel;
    [SerializeField]
    private UILabel m_StageTarget;
    [SerializeField]
    private UISprite[] m_Stars;    
    [SerializeField]
    private LanternZone_StageRewardList m_RewardList;
    [SerializeField]
    private LanternZone_StageSweep m_StageSweep;
    [SerializeField]
    private UIImageButton m_BtnNext;
    [SerializeField]
    private UILabel m_LabelNext;
    [SerializeField]
    private UILabel m_LabelSure;
    [SerializeField]
    private UIImageButton m_TenEvenBtn;
    [SerializeField]
    private UILabel m_LabelTenEven;
    [SerializeField]
    private GameObject m_FreeTag;
    [SerializeField]
    private Vector3 m_MultiPos = Vector3.zero;
    [SerializeField]
    private Vector3 m_NotMultiPos = Vector3.zero;
    //which UI jump to this UI
    private UIFlag m_FromUI;

    /// <summary>
    /// fromUI is stored first because RefreshStageSweep and the click handlers read m_FromUI to
    /// pick between the multi-player and single-player behaviour. If no current stage is set,
    /// nothing on the panel is updated.
    /// </summary>
    public void InitStageInfo(UIFlag fromUI)
    {
        m_FromUI = fromUI;
        if(LanternData.m_CurStageInfo == null)
        {
            Debug.Log("Init Stage Info Error: CurStageInfo is null");
            return;
        }

        RefreshStageSweep();
        m_StageSong.text = LanternData.m_CurStageInfo.m_SongName;
        string songMod = string.Empty;
        // A mode of 0 shows the shared "all modes" tip; any other value is looked up as a model
        // ID, and an unknown ID leaves the label empty.
        if (LanternData.m_CurStageInfo.m_SongMode == 0)
        {
            songMod = SystemTips.GetTipsContent("Room_ModeAll");
        }
        else
        {
            CModelInfo model = ModelDataMgr.GetModelByID(LanternData.m_CurStageInfo.m_SongMode);
            if (model != null)
            {
                songMod = model.m_strModelName;
            }
        }
        m_StageMode.text = songMod;
        string songLevel = string.Empty;
        // Only levels 1, 2 and 3 have a tip; any other value leaves the level label empty.
        if (LanternData.m_CurStageInfo.m_SongLevel == 1)
        {
            songLevel = SystemTips.GetTipsContent("Room_LevelEasy");
        }
        else if (LanternData.m_CurStageInfo.m_SongLevel == 2)
        {
            songLevel = SystemTips.GetTipsContent("Room_LevelNormal");
        }
        else if (LanternData.m_CurStageInfo.m_SongLevel == 3)
        {
            songLevel = SystemTips.GetTipsContent("Room_LevelHard");
        }
        m_StageLevel.text = songLevel;
        string multiTarget = string.Empty;
        // Targets are joined with newlines but none after the last one, e.g. two targets "A" and
        // "B" become "A\nB"; an empty list gives an empty label.
        for (int i = 0; i < LanternData.m_CurStageInfo.m_TargetInfo.Count; ++i)
        {
            multiTarget += LanternData.m_CurStageInfo.m_TargetInfo[i];
            if (i != LanternData.m_CurStageInfo.m_TargetInfo.Count - 1)
            {
                multiTarget += "\n";
            }
        }
        m_StageTarget.text = multiTarget;
        
        // Every star is hidden first so that a stage with fewer stars than a previously shown one
        // does not keep the old stars visible.
        int length = m_Stars.Length;
        for (int i = 0; i < length; ++i)
        {
            UISprite star = m_Stars[i];
            if (star != null)
            {
                star.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("LanternZone_StageInfo InitStageInfo failed.UISprite can not be null.");
            }
        }
        int starCount = LanternData.m_CurStageInfo.m_StarGained;
        // Stars are then shown from the start of the array, one per star gained, e.g. 2 stars
        // gained lights m_Stars[0] and m_Stars[1].
        for (int i = 0; i < starCount; ++i)
        {
            UISprite star = m_Stars[i];
            if (star != null)
            {
                star.gameObject.SetActive(true);
            }
            else
            {
                Debug.LogError("LanternZone_StageInfo InitStageInfo failed.UISprite can not be null.");
            }
        }

        m_RewardList.InitItemList(LanternData.m_CurStageInfo.m_RewardList, LanternData.m_CurStageInfo.m_PieceRewardList, LanternData.m_CurStageInfo.m_Money);

        // Any source screen other than the multi-player choose screen counts as single-player
        // mode.
        bool notMulti = fromUI != UIFlag.ui_lantern_multi_choose;
        if (m_BtnNext != null)
        {
            // In multi-player mode only the room host can press next; in single-player mode it is
            // always enabled.
            m_BtnNext.isEnabled = (notMulti || RoomData.IsHost);
            m_BtnNext.transform.localPosition = notMulti ? m_MultiPos : m_NotMultiPos;
        }
        RefreshTenInfo(notMulti);
        // The next label and the confirm label are mutually exclusive, and the ten-times button
        // only exists in single-player mode.
        UIUtils.SetActive(m_LabelNext, notMulti);
        UIUtils.SetActive(m_LabelSure, !notMulti);
        UIUtils.SetActive(m_TenEvenBtn, notMulti);
    }

    public void RefreshStageSweep()
    {
        m_StageSweep.InitStageSweep(m_FromUI);
    }

    private void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIFlag.ui_lantern_stage_info);
    }

    /// <summary>
    /// From the multi-player choose screen, next sends the chosen stage and zone to the server and
    /// waits for the matching success or fail reply. A missing stage or zone is only logged, and
    /// the message is still sent with that field unset.
    /// </summary>
    private void OnClickNextBtn()
    {
        if (m_FromUI == UIFlag.ui_lantern_multi_choose)
        {
            GameMsg_C2S_ChangeLanternStageInfo stageInfo = new GameMsg_C2S_ChangeLanternStageInfo();
            if (LanternData.m_CurStageInfo != null)
            {
                //chosed stage id
                stageInfo.m_nStageID = LanternData.m_CurStageInfo.m_StageIndex;
            }
            else
            {
                Debug.LogError("LanternZone_StageInfo.OnClickNextBtn LanternData.m_CurStageInfo can not be null");
            }

            if (LanternData.m_CurZoneInfo != null)
            {
                //current zone id
                stageInfo.m_nZoneID = LanternData.m_CurZoneInfo.m_ZoneIndex;
            }
            else
            {
                Debug.LogError("LanternZone_StageInfo.OnClickNextBtn LanternData.m_CurZoneInfo can not be null");
            }
            NetworkMgr.SendMsg(stageInfo);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc, GameMsgType.MSG_S2C_ChangeLanternStageInfoFail);
        }
        else
        {
            // In single-player mode the crystal cost of one run comes from the current stage, or 0
            // if there is none.
            ushort needCrystal = 0;
            if (LanternData.m_CurStageInfo != null)
                needCrystal = (ushort)LanternData.m_CurStageInfo.m_CrystalNeed;
            RequestNext(needCrystal, false);
        }
        
    }

    /// <summary>
    /// The ten-times cost is ten single runs, e.g. a stage needing 5 crystals needs 50. Chances are
    /// checked before crystals, so with no free and no paid chances the player is offered more
    /// chances even if crystals are also short.
    /// </summary>
    private void OnClickTenEvenBtn()
    {
        ushort needCrystal = 0;
        if (LanternData.m_CurStageInfo != null)
            needCrystal = (ushort)(LanternData.m_CurStageInfo.m_CrystalNeed * 10);
        string tips = null;
        if (LanternData.m_nFreeTenTimeCount <= 0 && LanternData.m_nTenTimeCount <= 0)
        {
            tips = SystemTips.GetTipsContent("LanternTenTimeNoChance");
            TipsBoxMgr.ShowYesNoTipsBox(tips, OnClickBuyTenTimeBtn);
        }
        else if (LanternData.m_CurCrystalCount < needCrystal)
        {
            tips = SystemTips.GetTipsContent("LanternTenTimeNoVit");
            TipsBoxMgr.ShowYesNoTipsBox(tips, DoButCrystal);
        }
        else
        {
            RequestNext(needCrystal, true);
        }
    }

    /// <summary>
    /// RequestNext checks crystals again because it is also reached from the single next button.
    /// IsTenTimes is stored in LanternData before sending so the flag stays available after this
    /// call returns. The stage index sent is LanternData.m_ChoosedStage, the stage picked on the
    /// map, not the index of m_CurStageInfo.
    /// </summary>
    private void RequestNext(ushort needCrystal, bool isTenTime)
    {
        if (LanternData.m_CurStageInfo != null && LanternData.m_CurCrystalCount >= needCrystal)
        {
            LanternData.IsTenTimes = isTenTime;
            NetworkMgr.SendMsg(new GameMsg_C2S_RequestEnterStage()
            {
                //choose data plot or main plot
                m_IsMainStage = LanternData.m_IsChooseMainPlot,
                //zone index
                m_ZoneIndex = LanternData.m_CurZoneInfo.m_ZoneIndex,
                //stage id
                m_StageIndex = LanternData.m_ChoosedStage, 
                //have ten continious challenges
                m_IsTenTime = LanternData.IsTenTimes
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_EnterStageSuc, GameMsgType.MSG_S2C_EnterStageFail);
        }
        else
        {
            // When crystals are short, or no stage is set, a yes/no box shows the required amount
            // and its buy button opens the crystal trade window.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("LanternCrystal_NotEnough", needCrystal), SystemTips.GetTipsContent("All_Buy"), BuyCrystal, null);
        }
            
    }

    private void BuyCrystal(object ob)
    {
        UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade);
    }

    /// <summary>
    /// In single-player mode the free tag appears only while free ten-times chances remain, and the
    /// label shows the paid ten-times count. In multi-player mode both the tag and the label are
    /// hidden.
    /// </summary>
    private void RefreshTenInfo(bool notMulit)
    {
        if (notMulit)
        {
            bool isFree = LanternData.m_nFreeTenTimeCount > 0? true : false;
            UIUtils.SetActive(m_FreeTag, isFree);
            UIUtils.SetActive(m_LabelTenEven, true);
            UIUtils.LabelShow(m_LabelTenEven, "TenChallengeCount", LanternData.m_nTenTimeCount);
        }
        else
        {
            UIUtils.SetActive(m_FreeTag, false);
            UIUtils.SetActive(m_LabelTenEven, false);
            UIUtils.LabelShow(m_LabelTenEven, "TenChallengeCount", LanternData.m_nTenTimeCount);
        }
    }

    private void OnClickBuyTenTimeBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_lantern_buytentime);
    }

    private void DoButCrystal()
    {
        UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade);
    }

    /// <summary>
    /// After a successful purchase the ten-times display is refreshed with the same mode test
    /// InitStageInfo used.
    /// </summary>
    private void OnBuyTenTimesSuc(GameMsgBase Msg)
    {
        TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ChangeLanternTenTimeSuc"));
        RefreshTenInfo(m_FromUI != UIFlag.ui_lantern_multi_choose);
    }

    private void OnBuyTenTimesFail(GameMsgBase msg)
    {
        GameMsg_S2C_RequestBuyTenTimesFail fail = msg as GameMsg_S2C_RequestBuyTenTimesFail;
        if (fail != null)
        {
            // The tip key ends with the server's error type, e.g. error type 3 reads
            // "BuyLanternTenTimeFail_3". A message of another type shows nothing.
            string tips = SystemTips.GetTipsContent("BuyLanternTenTimeFail_" + fail.m_nErrorType);
            TipsBoxMgr.ShowOKTipsBox(tips);
        }
    }

    private void OnChangeLanternTenTimeFail(GameMsgBase Msg)
    {
        GameMsg_S2C_ChangeLanternTenTimesStateFail fail = Msg as GameMsg_S2C_ChangeLanternTenTimesStateFail;
        if (fail != null)
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("ChangeLanternTenTimeFail_" + fail.m_nErrorType));
    }
}
