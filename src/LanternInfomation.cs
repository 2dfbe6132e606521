/*
 * Drives the lantern info panel: it shows the star, dust and crystal counts held in the static
 * LanternData, opens the dust, star-reward and piece sub-panels, and keeps a rub-count input
 * within range. InitLanternInfo or InitToHide set what is visible. SetStarInfo, SetDustInfo and
 * SetCrystalInfo copy LanternData into labels and derive the rub cap, the can-rub flag and whether
 * the crystal countdown runs. Handlers registered in Start re-run those setters or show error tips
 * when server results arrive, and Update redraws the countdown while its flag is set. The add
 * button, OnSubmit and OnRubSuc share m_RealyRubOnceMax, m_RubOnceMin and m_ClickRubAddBtnNum to
 * step, clamp and send the rub count.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// 功能说明：
/// 摩法星愿种子界面
/// </summary>
public class LanternInfomation : NetMonoBehaviour
{
    #region CtrlItems

    [SerializeField]
    private LanternStarDust m_StarDust;

    [SerializeField]
    private LanternStarReward m_StarReward;

    [SerializeField]
    private LanternPiece m_Piece;

    #endregion CtrlItems

    [SerializeField]
    private GameObject m_InfoContent;
    [SerializeField]
    private GameObject m_GoWishStar;
    [SerializeField]
    private GameObject m_GoPieces;
    [SerializeField]
    private GameObject m_GoStarEffect;
    [SerializeField]
    private GameObject m_GoDustEffect;
    [SerializeField]
    private UILabel m_LabelStarCount;
    [SerializeField]
    private UILabel m_LabelDustCount;
    [SerializeField]
    private UILabel m_LabelDustTips;
    [SerializeField]
    private UILabel m_RubUpLimit;
    [SerializeField]
    private UILabel m_LabelCrystalCount;
    [SerializeField]
    private UILabel m_LabelCrystalCD;
    [SerializeField]
    private UIInput m_InputDustCount;
    /// <summary>
    /// Step table for the add button, read in array order: each entry whose Bound the press count
    /// has reached sets the step to its Spacing. The scan stops at the first entry not yet reached,
    /// so a later entry with a smaller Bound is never used.
    /// </summary>
    [SerializeField]
    private RubNumRound[] m_AddNumBound;
    [SerializeField]
    private UIImageButton m_AddBtn;

    /// <summary>
    /// Serializable so the step table can be edited in the inspector: Bound is a press-count
    /// threshold, and Spacing is the step used once that threshold is reached.
    /// </summary>
    [Serializable]
    public class RubNumRound
    {
        [SerializeField]
        private int m_Bound;

        [SerializeField]
        private int m_Spacing;

        public int Bound { get { return m_Bound; } }
        public int Spacing { get { return m_Spacing; } }
    }

    /// <summary>
    /// Hides all three sub-panels, shows the info content and refreshes the star, dust and crystal
    /// data. isMainPlot picks the wish-star entry (true) or the pieces entry (false), never both.
    /// </summary>
    public void InitLanternInfo(bool isMainPlot)
    {
        m_StarDust.gameObject.SetActive(false);
        m_StarReward.gameObject.SetActive(false);
        m_Piece.gameObject.SetActive(false);
        m_InfoContent.SetActive(true);

        SetStarInfo();
        SetDustInfo();
        SetCrystalInfo();
        m_GoWishStar.SetActive(isMainPlot);
        m_GoPieces.SetActive(!isMainPlot);
    }

    /// <summary>
    /// Hides the sub-panels and the info content without refreshing any data.
    /// </summary>
    public void InitToHide()
    {
        m_StarDust.gameObject.SetActive(false);
        m_StarReward.gameObject.SetActive(false);
        m_Piece.gameObject.SetActive(false);
        m_InfoContent.SetActive(false);
    }

    /// <summary>
    /// Quick-finish success reuses OnRubLanternRewardSuc, so it refreshes dust exactly like a rub
    /// success. Crystal purchase, crystal recovery and the friend result all just re-run
    /// SetCrystalInfo.
    /// </summary>
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetStarRewardSuc, OnGetStarRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSF_S2C_GetStarRewardFail, OnGetStarRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RubLanternSuc, OnRubLanternRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSF_S2C_RubLanternFail, OnRubLanternRewardFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BuyCrystalSuc, OnBuyCrystalSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CrystalRecover, OnCrystalRecover);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangePieceRewardSuc, OnExchangePieceSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExchangePieceRewardFail, OnExchangePieceFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetVitFromFrinedResult,OnGetVitFromFrined);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_QuickFinishParcloseSuc, OnRubLanternRewardSuc);
    }

    // 倒计时的标志
    private bool m_bNeedCountdown = false;

    /// <summary>
    /// Re-renders the countdown every frame from LanternData.m_CrystalCountdown while
    /// SetCrystalInfo leaves the flag on; the value is only read here, not decremented.
    /// </summary>
    private void Update()
    {
        if (m_bNeedCountdown == true)
        {
            SetRemaindTime(LanternData.m_CrystalCountdown);
        }
    }


    /// <summary>
    /// Shows the star count and turns on the star effect when LanternData.AchieveStarReward returns
    /// true.
    /// </summary>
    private void SetStarInfo()
    {
        m_LabelStarCount.text = LanternData.m_StarCount.ToString();
        m_GoStarEffect.SetActive(LanternData.AchieveStarReward());
    }

    /// <summary>
    /// Refreshes everything the rub controls depend on. It resets the press count to 0 and the
    /// input to its default text, so each dust refresh restarts the step table.
    /// </summary>
    private void SetDustInfo()
    {
        m_ClickRubAddBtnNum = 0;
        if(m_InputDustCount != null)
            m_InputDustCount.text = m_InputDustCount.defaultText;

        // Counts above m_DustCountMax show as the max with a plus sign: 12000 dust with the
        // default 9999 shows 9999+.
        m_LabelDustCount.text = LanternData.m_StarDustCount > m_DustCountMax ? (m_DustCountMax + "+") : LanternData.m_StarDustCount.ToString();
        // m_RubOnceMin comes from the input's default text; TryParse leaves it 0 when that text is
        // not a number. OnSubmit uses it as the lowest accepted count.
        int.TryParse(m_InputDustCount.defaultText, out m_RubOnceMin);
        // Integer division gives the whole rubs the dust pays for: 25 dust at 10 each gives 2, and
        // 9 dust gives 0.
        int rubTimes = LanternData.m_StarDustCount / LanternData.m_StarDustDemanded;
        m_LabelDustTips.text = SystemTips.GetTipsContent("LanternDust_RubTips",string.Empty,LanternData.m_StarDustName, LanternData.m_StarDustDemanded.ToString(), LanternData.m_StarDustName);
        // The per-request cap is the smaller of affordable rubs and m_RubOnceMax: 2500 dust at 10
        // each gives min(250, 999) = 250. The add button, OnSubmit and OnClickDustBtn all compare
        // against this value.
        m_RealyRubOnceMax = Mathf.Min(rubTimes, m_RubOnceMax);
        UIUtils.LabelShow(m_RubUpLimit, SystemTips.GetTipsContent("LanternDust_RubUpLimit",m_RealyRubOnceMax));
        // With no affordable rub, the dust effect and add button are turned off, and
        // OnClickDustBtn shows a tip instead of opening the panel.
        m_bCanRubLantern = rubTimes > 0 ? true : false;
        m_GoDustEffect.SetActive(m_bCanRubLantern);
        UIUtils.SetButtonEnable(m_AddBtn, m_bCanRubLantern);
    }

    /// <summary>
    /// Shows current/max crystals and decides whether Update runs the countdown. A full stock, or a
    /// countdown at or below zero, shows --:-- and stops it; otherwise a positive countdown starts
    /// it.
    /// </summary>
    public void SetCrystalInfo()
    {
        m_LabelCrystalCount.text = LanternData.m_CurCrystalCount.ToString() + "/" + LanternData.m_MaxCrystalCount.ToString();

        // 判断是否需要倒计时显示
        if (LanternData.m_CurCrystalCount >= LanternData.m_MaxCrystalCount)
        {
            m_bNeedCountdown = false;
            m_LabelCrystalCD.text = "--:--";                
        }
        else if (LanternData.m_CrystalCountdown > 0)
        {
            m_bNeedCountdown = true;
        }
        else
        {
            m_bNeedCountdown = false;
            m_LabelCrystalCD.text = "--:--";
        }
    }

    // 搓星尘
    [SerializeField]
    private int m_DustCountMax = 9999;
    /// <summary>
    /// Upper bound on rubs per request, applied even when more dust is available.
    /// </summary>
    [SerializeField]
    private int m_RubOnceMax = 999;

    private bool m_bCanRubLantern = false;
    /// <summary>
    /// Number of add-button presses since the last reset; it selects the step in m_AddNumBound.
    /// SetDustInfo, OnClickDustBtn and a non-empty OnSubmit reset it.
    /// </summary>
    private int m_ClickRubAddBtnNum = 0;

    private int m_RealyRubOnceMax = 0;
    private int m_RubOnceMin = 0;
    
    /// <summary>
    /// Builds the rub request from the input text. Non-numeric text makes TryParse set the count to
    /// 0, and empty text leaves the message's own initial value. The request is refused locally
    /// with a tip when count times dust per rub exceeds the stock; for example, 30 rubs at 10 each
    /// needs 300 dust. After sending, the dust guide flag in LanternData is cleared.
    /// </summary>
    public void OnRubSuc()
    {
        GameMsg_C2S_RequestRubLantern rubLantern = new GameMsg_C2S_RequestRubLantern();
        if (m_InputDustCount != null && !string.IsNullOrEmpty(m_InputDustCount.text))
        {
            int.TryParse(m_InputDustCount.text, out rubLantern.m_Count);
        }
        
        if(rubLantern.m_Count * LanternData.m_StarDustDemanded > LanternData.m_StarDustCount)
        {
            string content = SystemTips.GetTipsContent("EDungeonError_DustNotEnough");
            TipsBoxControl.ShowOKTipsBox(content, null);
            return;
        }

        NetworkMgr.SendMsg(rubLantern);
        LanternData.m_StarDustGuide = false;
    }

    /// <summary>
    /// Formats a non-negative time through GameTime as zero-padded minutes:seconds; negative values
    /// fall back to --:--.
    /// </summary>
    private void SetRemaindTime(float times)
    {
        if (times >= 0)
        {
            GameTime Time = new GameTime(times);
            m_LabelCrystalCD.text = Time.Minute.ToString("D2") + ":" + Time.Second.ToString("D2");
        }
        else
        {
            m_LabelCrystalCD.text = "--:--";
        }
    }

    /// <summary>
    /// Reports an event name through GlobalFunc, then shows the piece panel and has it build its
    /// list.
    /// </summary>
    private void OnClickPiecesBtn()
    {
        GlobalFunc.SendUmengEventName("mofa_sd_suipian");
        m_Piece.gameObject.SetActive(true);
        m_Piece.InitPieceList();
    }

    /// <summary>
    /// Reports an event name, then opens the star reward panel, initialised with the index from
    /// LanternData.GetCurStarRewardIndex().
    /// </summary>
    private void OnClickStarBtn()
    {
        GlobalFunc.SendUmengEventName("mofa_sd_xunyuan");
        m_StarReward.gameObject.SetActive(true);
        m_StarReward.InitRewardList(LanternData.GetCurStarRewardIndex());
    }

    /// <summary>
    /// When a rub is affordable and LanternData.m_StarDustStroy is set, it requests the dust story
    /// and waits for the story result or failure message. Otherwise it resets the input and press
    /// count and opens the dust panel. The add button stays enabled only if the default count is
    /// below the cap: a default of 1 with a cap of 1 disables it. Without an affordable rub, a tip
    /// names the dust needed per rub.
    /// </summary>
    private void OnClickDustBtn()
    {
        GlobalFunc.SendUmengEventName("mofa_sd_cuo");
        if (m_bCanRubLantern == true)
        {
            if (LanternData.m_StarDustStroy)
            {
                GameMsg_C2S_RequestLanternStory story = new GameMsg_C2S_RequestLanternStory();
                story.m_StoryType = (byte)LanternStroyType.StarDust; // 月夜搓星尘的剧情ID固定为1
                NetworkMgr.SendMsg(story);
                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_RequestLanternStoryRes, GameMsgType.MSG_S2C_RequestLanternStoryFail);
            }
            else
            {
                int count = 0;
                if (m_InputDustCount != null)
                {
                    m_InputDustCount.text = m_InputDustCount.defaultText;
                    int.TryParse(m_InputDustCount.text, out count);
                }
                m_ClickRubAddBtnNum = 0;
                UIUtils.SetButtonEnable(m_AddBtn, count < m_RealyRubOnceMax);

                m_StarDust.gameObject.SetActive(true);
                m_StarDust.SetRubGuide();
            }
        }
        else
        {
            string content = SystemTips.GetTipsContent("LanternDust_CanNotRub", string.Empty, LanternData.m_StarDustDemanded.ToString(), LanternData.m_StarDustName);
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnClickCrystalBtn()
    {
        UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade);
    }

    /// <summary>
    /// Each press adds a step chosen from m_AddNumBound using the presses counted so far, then
    /// counts this press. With entries (Bound 5, Spacing 10) and (Bound 10, Spacing 100), presses
    /// 1–5 add 1, presses 6–10 add 10 and later presses add 100. An empty table makes every press
    /// add 1.
    /// </summary>
    private void OnClickAddRubNum()
    {
        int addStep = 1;

        for (int i = 0; i < m_AddNumBound.Length; i++)
        {
            if (m_ClickRubAddBtnNum >= m_AddNumBound[i].Bound)
            {
                addStep = m_AddNumBound[i].Spacing;
            }
            else
            {
                break;
            }
        }

        m_ClickRubAddBtnNum++;

        if (m_InputDustCount != null)
        {
            int count = 0;
            int addTimes = 0;
            // Empty input counts as 0, so it becomes the step itself; this branch re-enables the
            // button without comparing against the cap.
            if (string.IsNullOrEmpty(m_InputDustCount.text))
            {
                addTimes = count + addStep;
                m_InputDustCount.text = addTimes.ToString();
                UIUtils.SetButtonEnable(m_AddBtn, true);
            }
            else if (int.TryParse(m_InputDustCount.text, out count))
            {
                addTimes = count + addStep;
                // Sums below the cap are kept. Reaching or passing the cap pins the input to it
                // and disables the button: 245 + 10 with a cap of 250 shows 250.
                if (addTimes < m_RealyRubOnceMax)
                {
                    m_InputDustCount.text = (addTimes).ToString();
                }
                else
                {
                    m_InputDustCount.text = m_RealyRubOnceMax.ToString();
                    UIUtils.SetButtonEnable(m_AddBtn, false);
                }
            }
            else
            {
                // Non-numeric text is left unchanged and a tip is shown, but the press has already
                // been counted.
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("LanternDust_RubInputError"), null);
            }
        }
    }

    /// <summary>
    /// Only a message of the expected type triggers the refresh. The reward list is reset with the
    /// server's index only while its panel is open.
    /// </summary>
    private void OnGetStarRewardSuc(GameMsgBase msg)
    {
        GameMsg_S2C_GetStarRewardSuc netMsg = msg as GameMsg_S2C_GetStarRewardSuc;
        if (netMsg != null)
        {
            SetStarInfo();
            if (m_StarReward.gameObject.activeSelf)
            {
                m_StarReward.ResetRewardInfo(netMsg.m_RewardIndex);
            }
        }
    }

    /// <summary>
    /// The server's error string is used as the tip key.
    /// </summary>
    private void OnGetStarRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetStarRewardFail netMsg = msg as GameMsg_S2C_GetStarRewardFail;
        if (netMsg != null)
        {
            string content = SystemTips.GetTipsContent(netMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    /// <summary>
    /// Recomputes limits from the new dust count and resets the input; the guide is re-applied only
    /// while the dust panel is showing.
    /// </summary>
    private void OnRubLanternRewardSuc(GameMsgBase msg)
    {
        SetDustInfo();

        if (m_StarDust.gameObject.activeSelf)
        {
            m_StarDust.SetRubGuide();
        }
    }

    /// <summary>
    /// Shows the server error as a tip, recomputes the dust info and closes the dust panel.
    /// </summary>
    private void OnRubLanternRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_RubLanternFail netMsg = msg as GameMsg_S2C_RubLanternFail;
        if (netMsg != null)
        {
            string content = SystemTips.GetTipsContent(netMsg.m_strError);
            TipsBoxMgr.ShowOKTipsBox(content, null);
            SetDustInfo();
            m_StarDust.gameObject.SetActive(false);
        }
    }

    private void OnBuyCrystalSuc(GameMsgBase msg)
    {
        SetCrystalInfo();
    }

    private void OnCrystalRecover(GameMsgBase msg)
    {
        SetCrystalInfo();
    }

    /// <summary>
    /// Shows a fixed tip and refreshes the piece list only if that panel is open; the message body
    /// is not read.
    /// </summary>
    private void OnExchangePieceSuc(GameMsgBase msg)
    {
        string content = SystemTips.GetTipsContent("Lantern_ExchangePieceSuc");
        TipsBoxMgr.ShowOKTipsBox(content, null);
        if (m_Piece.gameObject.activeSelf)
        {
            m_Piece.RefreshPieceList();
        }
    }

    /// <summary>
    /// The tip key is a fixed prefix plus the error type, so each error type needs its own tip
    /// entry.
    /// </summary>
    private void OnExchangePieceFail(GameMsgBase msg)
    {
        GameMsg_S2C_ExchangePieceRewardFail netMsg = msg as GameMsg_S2C_ExchangePieceRewardFail;
        if (netMsg != null)
        {
            string content = SystemTips.GetTipsContent("Lantern_ExchangePieceError_" + netMsg.m_nErrorType);
            TipsBoxMgr.ShowOKTipsBox(content, null);
        }
    }

    private void OnGetVitFromFrined( GameMsgBase Msg )
    {
        SetCrystalInfo();
    }

    /// <summary>
    /// A number is raised to m_RubOnceMin and pinned to m_RealyRubOnceMax. With a minimum of 1 and
    /// a cap of 250, 0 becomes 1, 300 becomes 250 with the add button disabled, and 100 stays with
    /// the button enabled. Non-numeric text shows an input error tip. Empty text restores the
    /// default text and re-enables the button. Any non-empty text resets the press count.
    /// </summary>
    private void OnSubmit(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            m_ClickRubAddBtnNum = 0;
            int dustCount = 0;
            if (int.TryParse(text, out dustCount))
            {
                dustCount = Mathf.Max(dustCount, m_RubOnceMin);

                bool enableBtn = dustCount < m_RealyRubOnceMax;
                UIUtils.SetButtonEnable(m_AddBtn, enableBtn);

                if (enableBtn)
                {
                    UIUtils.InputShow(m_InputDustCount, dustCount.ToString());
                }
                else
                {
                    UIUtils.InputShow(m_InputDustCount, m_RealyRubOnceMax.ToString());
                }
            }
            else
            {
                TipsBoxControl.ShowOKTipsBox(SystemTips.GetTipsContent("LanternDust_RubInputError"), null);
            }
        }
        else
        {
            if (m_InputDustCount != null)
            {
                m_InputDustCount.text = m_InputDustCount.defaultText;
            }
            UIUtils.SetButtonEnable(m_AddBtn, true);
        }
    }
}
