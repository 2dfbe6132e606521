/*
 * Shows one red envelope in a list, and later the result of opening it. InitItem stores the
 * envelope data and the owning controller, picks one of three states from the received and
 * finished flags, and turns on the background configured for that state in m_ArrayBg.
 * ShowOpenResult redraws the same item from the server's open result and uses the result type to
 * choose the state, message, label position and star animation. Both methods begin with HideAll,
 * so nothing from an earlier display stays visible. Clicks send open or detail requests for the
 * stored envelope id, or ask the controller to close the result.
 */
using System;
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Network.RedEnvelope;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

/// <summary>
/// RedEnvelope_Item
/// </summary>
public class RedEnvelope_Item : MonoBehaviour
{
    /// <summary>
    /// 红包的状态
    /// </summary>
    [Serializable]
    private class RedEnvelopeUIBase
    { 
        /// <summary>
        /// Each inspector entry ties one state to its own background object and sender label;
        /// GetRedEnvelopeUIBase looks entries up by this value.
        /// </summary>
        [SerializeField]
        private RedEnvelopeUIState m_State;

        [SerializeField]
        private GameObject m_Bg;

        [SerializeField]
        private UILabel m_LabelSenderName;

        public RedEnvelopeUIState State
        {
            get
            {
                return m_State;
            }
        }

        public GameObject Bg
        {
            get
            {
                return m_Bg;
            }
        }

        public UILabel SenderNameLabel
        {
            get
            {
                return m_LabelSenderName;
            }
        }


    }

    /// <summary>
    /// Stored as a byte. New is the state used when neither the received flag nor the finished flag
    /// is set.
    /// </summary>
    private enum RedEnvelopeUIState:byte
    {
        /// <summary>
        /// 可领取
        /// </summary>
        New = 0,
        /// <summary>
        /// 已领取
        /// </summary>
        Suc,
        /// <summary>
        /// 红包处理几不足领取
        /// </summary>
        Fail,
    }

    [SerializeField]
    private RedEnvelopeUIBase[] m_ArrayBg;

    [SerializeField]
    private GameObject m_Detail;

    [SerializeField]
    private UILabel m_LabelGetMoney;

    [SerializeField]
    private UILabel m_LabelFail;

    [SerializeField]
    private GameObject m_Blocking;

    [SerializeField]
    private GameObject m_Finish;

    [SerializeField]
    private GameObject m_SpriteSuc;

    [SerializeField]
    private TweenScale[] m_TweenStar;

    private RedEnvelopeInfo m_RedEnvelopeInfo;

    private RedEnvelopeUI_Ctrl m_RedEnvelopeCtrl;

    public uint RedEnvelopeID
    {
        get
        {
            // Returns 0 until InitItem has stored an info.
            if (m_RedEnvelopeInfo != null)
            {
                return m_RedEnvelopeInfo.m_RedEnvelopeId;
            }
            return 0;
        }
    }

    /// <summary>
    /// Item初始化
    /// </summary>
    /// <param name="info"></param>
    public void InitItem(RedEnvelopeInfo info, RedEnvelopeUI_Ctrl ctrl)
    { 
        m_RedEnvelopeInfo = info;
        m_RedEnvelopeCtrl = ctrl;
        // HideAll runs first, so the m_Finish value set a few lines later is not undone.
        HideAll();
        Vector3 labePos = m_LabelFail.cachedTransform.localPosition;
        // Only y is changed, so the fail label keeps its x and z.
        labePos.y = -19f;
        RedEnvelopeUIState state = RedEnvelopeUIState.New;
        m_Finish.SetActive(info.m_HasFinish);
        //是否已领取
        if (info.m_HasReceived)
        {
            //已领取
            state = RedEnvelopeUIState.Suc;
        }
        else if (info.m_HasFinish)
        {
            //红包领取结束
            state = RedEnvelopeUIState.Fail;
        }
        RedEnvelopeUIBase stateBg = GetRedEnvelopeUIBase(state);
        // If a state has no entry in m_ArrayBg, no background or sender name appears, but the
        // state-specific widgets below are still shown.
        if (stateBg != null)
        {
            stateBg.Bg.SetActive(true);
            stateBg.SenderNameLabel.text = SystemTips.GetTipsContent("RedEnvelope_FromSimpleInfo", new string[] { string.Empty, CheckSenderName(info.m_strSenderName) });
        }
        if (state == RedEnvelopeUIState.Fail)
        {
            m_LabelFail.gameObject.SetActive(true);
            m_LabelFail.text = SystemTips.GetTipsContent("RedEnvelope_Finish");
            m_LabelFail.cachedTransform.localPosition = labePos;
        }
        else if (state == RedEnvelopeUIState.Suc)
        {
            m_SpriteSuc.gameObject.SetActive(true);
        }
        else if (state == RedEnvelopeUIState.New)
        {
            //正常状态
            ShowStar(true, false);
        }

    }

    
   


    /// <summary>
    /// 显示领取到红包的结果
    /// </summary>
    /// <param name="msg"></param>
    public void ShowOpenResult(GameMsg_S2C_OpenRedEnvelopeResult msg)
    { 
        HideAll();
        // HideAll turned the blocking object off, and the result view turns it back on.
        m_Blocking.SetActive(true);
        Vector3 labePos = m_LabelFail.cachedTransform.localPosition;
        labePos.y = -19f;
        // The state starts as Suc. A result type that matches none of the branches below keeps Suc
        // and shows the fail label with empty text.
        RedEnvelopeUIState getState = RedEnvelopeUIState.Suc;
        string strLabelFail = string.Empty;
        //数字和货币
        string strNumberMoney = msg.m_MoneyAmount.ToString() + GetMoney((PrideLor.Client.Common.Money_Type)msg.m_MoneyType);
        // The success text is built for every result, but its label stays hidden unless the result
        // is HasOpened or Success.
        string sucCont = SystemTips.GetTipsContent("RedEnvelope_Success", new string[] { string.Empty, strNumberMoney });
        m_LabelGetMoney.text = sucCont;
        m_LabelFail.gameObject.SetActive(true);

        m_LabelGetMoney.gameObject.SetActive(false);
        if (msg.m_ResultType == (byte)OpenRedEnvelopeResultType.NotExist)
        {
            getState = RedEnvelopeUIState.Fail;
            strLabelFail = SystemTips.GetTipsContent("RedEnvelope_NotExist");
        }
        else if (msg.m_ResultType == (byte)OpenRedEnvelopeResultType.DanceGroupError)
        {
            getState = RedEnvelopeUIState.Fail;
            strLabelFail = SystemTips.GetTipsContent("RedEnvelope_DanceGroupError");
        }
        else if (msg.m_ResultType == (byte)OpenRedEnvelopeResultType.HasOpened)
        {
            // Moves the message from y -19 to y 18. HasOpened is the only result that shows both
            // the message and the amount label.
            labePos.y = 18f;
            getState = RedEnvelopeUIState.Suc;
            strLabelFail = SystemTips.GetTipsContent("RedEnvelope_HasOpened");
            m_LabelGetMoney.gameObject.SetActive(true);
            ShowStar(true, true);
        }
        else if (msg.m_ResultType == (byte)OpenRedEnvelopeResultType.AllBeOpen)
        {
            getState = RedEnvelopeUIState.Fail;
            strLabelFail = SystemTips.GetTipsContent("RedEnvelope_AllBeOpen");
        }
        else if (msg.m_ResultType == (byte)OpenRedEnvelopeResultType.Success)
        {
            // Success hides the message label again and shows the amount and the success sprite in
            // its place.
            m_LabelFail.gameObject.SetActive(false);
            m_LabelGetMoney.gameObject.SetActive(true);
            m_SpriteSuc.gameObject.SetActive(true);
            ShowStar(true, true);
        }
        m_LabelFail.text = strLabelFail;
        m_LabelFail.cachedTransform.localPosition = labePos;
        RedEnvelopeUIBase myGetBg = GetRedEnvelopeUIBase(getState);
        if (myGetBg != null)
        {
            myGetBg.Bg.SetActive(true);
            if (m_RedEnvelopeInfo != null)
            {
                // Uses the FromDetail text rather than the FromSimpleInfo text that InitItem
                // writes. Nothing is written when InitItem has not run.
                myGetBg.SenderNameLabel.text = SystemTips.GetTipsContent("RedEnvelope_FromDetail", new string[] { string.Empty, CheckSenderName(m_RedEnvelopeInfo.m_strSenderName) });
            }
        }
        m_Detail.SetActive(true);
       
    }

    /// <summary>
    /// 获得金钱图标
    /// </summary>
    /// <param name="moneyType"></param>
    /// <returns></returns>
    private string GetMoney(PrideLor.Client.Common.Money_Type moneyType)
    {
        // Returns localized currency text, which is appended directly after the amount with no
        // separator.
        if (moneyType == PrideLor.Client.Common.Money_Type.GoldCoin)
        {
            return SystemTips.GetTipsContent("Goods_Gold");
        }
        else if (moneyType == PrideLor.Client.Common.Money_Type.MB)
        {
            return SystemTips.GetTipsContent("Goods_Mcoin");
        }
        return SystemTips.GetTipsContent("Goods_MbindCoin");
    }

    private void HideAll()
    {
        // Every state background is turned off, not only the current one.
        for (int i = 0; i < m_ArrayBg.Length; i++)
        {
            m_ArrayBg[i].Bg.SetActive(false);
        }
        m_Detail.SetActive(false);
        m_LabelGetMoney.gameObject.SetActive(false);
        m_LabelFail.gameObject.SetActive(false);
        m_Blocking.SetActive(false);
        m_Finish.SetActive(false);
        m_SpriteSuc.SetActive(false);
        ShowStar(false, false);
    }

    /// <summary>
    /// 获取对应状态的背景
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    private RedEnvelopeUIBase GetRedEnvelopeUIBase(RedEnvelopeUIState state)
    {
        for (int i = 0; i < m_ArrayBg.Length; i++)
        {
            // The first entry with a matching state wins, so a later duplicate for the same state
            // is never shown.
            if (m_ArrayBg[i].State == state)
            {
                return m_ArrayBg[i];
            }
        }
        return null;
    }

    private void OnClickItem()
    {
        if (m_RedEnvelopeInfo != null)
        {
            // Does nothing until InitItem has given this item an envelope.
            NetworkMgr.SendMsg(new GameMsg_C2S_OpenRedEnvelope() { m_RedEnvelopeId = m_RedEnvelopeInfo.m_RedEnvelopeId });
        }
    }

    private void OnClickDetail()
    {
        if (m_RedEnvelopeInfo != null)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_GetRedEnvelopeDetail() { m_RedEnvelopeId = m_RedEnvelopeInfo.m_RedEnvelopeId });
        }
    }

    private void OnClickEmpty()
    {
        if (m_RedEnvelopeCtrl != null)
        {
            // Closing is left to the controller, and nothing happens when no controller was passed
            // in.
            m_RedEnvelopeCtrl.OnCloseOpenResult();
        }
    }

    /// <summary>
    /// 显示星星
    /// </summary>
    /// <param name="show"></param>
    /// <param name="showAni"></param>
    private void ShowStar(bool show, bool showAni)
    {
        for (int i = 0; i < m_TweenStar.Length; i++)
        {
            // The tween runs only when both flags are true. The scale is snapped to the tween's
            // end value first, so a star shown without animation sits at its final size, and a
            // hidden star is also reset to that size.
            m_TweenStar[i].enabled = show && showAni;
            m_TweenStar[i].transform.localScale = m_TweenStar[i].to;
            m_TweenStar[i].gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// 确认投放人的名字，空返回默认名称
    /// </summary>
    /// <param name="senderName"></param>
    /// <returns></returns>
    private string CheckSenderName(string senderName)
    {
        if (string.IsNullOrEmpty(senderName))
        {
            return SystemTips.GetTipsContent("RedEnvelope_NoName");
        }
        return senderName;
    }
}
