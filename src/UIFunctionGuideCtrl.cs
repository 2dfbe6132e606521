/*
 * Shows a guide bubble with text, a direction arrow, optional finger icons and an optional
 * blocking overlay, driven by three Messenger events that Awake subscribes and OnDestroy removes.
 * OnShow reads a FunctionGuideInfo, unpacks its positional mParams according to the show type and
 * calls Attach. Attach moves the content bubble under the target node, lays out the text through
 * HandleInputText and ParseText, and places the bubble and arrow by direction. Dettach undoes this
 * by returning the content and the fingers to the parent recorded in Awake. The handler stored by
 * the latest OnShow receives the continue and close clicks.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Tips;

public class UIFunctionGuideCtrl : MonoBehaviour
{
    [SerializeField]
    private Transform m_Content;
    [SerializeField]
    private UILabel m_txtData;
    [SerializeField]
    private UISprite m_picBackGround;
    [SerializeField]
    private GameObject m_objArrowT;
    [SerializeField]
    private GameObject m_objArrowB;
    [SerializeField]
    private GameObject m_objArrowL;
    [SerializeField]
    private GameObject m_objArrowR;
    [SerializeField]
    private TweenPosition m_ArrowTween;
    [SerializeField]
    private GameObject m_objHead;
    [SerializeField]
    private GameObject[] m_arrPos;
    [SerializeField]
    private GameObject m_Blocking;
    [SerializeField]
    private GameObject m_ClickFinger;
    [SerializeField]
    private GameObject m_LongPressFinger;
    [SerializeField]
    private GameObject m_ArrowObj;
    [SerializeField]
    private GameObject m_BtnClose;

    /// <summary>
    /// Wrap width for the bubble text, in the same units as the scaled glyph widths. ParseText
    /// breaks lines at this width, and HandleInputText pads with spaces against it.
    /// </summary>
    [SerializeField]
    private float m_ScreenWidth = 150f;

    /// <summary>
    /// Recorded in Awake so that a reset request from FUNCTIONGUIDE_SETCLOSEBTN can put the close
    /// button back where it started.
    /// </summary>
    private Vector3 m_OriCloseBtnPos = Vector3.zero;

    /// <summary>
    /// The original parent of m_Content, recorded before any Attach. Dettach compares against it
    /// and moves the content and both fingers back to it.
    /// </summary>
    private Transform m_parentTrans;
    /// <summary>
    /// Set from the info on each OnShow and read by the continue and close clicks; when it is null,
    /// close falls back to Dettach.
    /// </summary>
    private IFunctionHandler mGuideHandler;

    private void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        // Must be recorded before Dettach runs, so Dettach has a parent to compare against and
        // return to.
        m_parentTrans = m_Content.parent;
        m_OriCloseBtnPos = m_BtnClose.transform.localPosition;
        // Starts everything hidden: Dettach turns off the blocking overlay, both fingers and the
        // close button even though the content is still under its original parent.
        Dettach();
        Messenger<object>.AddListener("FUNCTIONGUIDE_SHOW", OnShow);
        Messenger.AddListener("FUNCTIONGUIDE_HIDE", Dettach);
        Messenger<bool, Vector3>.AddListener("FUNCTIONGUIDE_SETCLOSEBTN", OnSetCloseBtnPos);
    }

    private void OnDestroy()
    {
        Messenger<object>.RemoveListener("FUNCTIONGUIDE_SHOW", OnShow);
        Messenger.RemoveListener("FUNCTIONGUIDE_HIDE", Dettach);
        Messenger<bool, Vector3>.RemoveListener("FUNCTIONGUIDE_SETCLOSEBTN", OnSetCloseBtnPos);
    }

    private void OnSetCloseBtnPos(bool isReset, Vector3 localPos)
    {
        if (m_BtnClose != null)
        {
            if (isReset)
                m_BtnClose.transform.localPosition = m_OriCloseBtnPos;
            else
                m_BtnClose.transform.localPosition = localPos;
        }
    }

    private void OnShow(object obj)
    {
        // Any other payload type gives null, and the event is ignored with the current state left
        // as it is.
        FunctionGuideInfo info = obj as FunctionGuideInfo;
        if (info != null)
        {
            bool isBlocking = false;
            bool isClickFinger = false;
            bool isPressFinger = false;
            // The close button follows mCanStop on every show; Dettach hides it again.
            m_BtnClose.SetActive(info.mCanStop);
            if (info != null)
            {
                var tips = info.mTips;
                Vector3 posTL = Vector3.zero;
                Vector3 posBR = Vector3.zero;
                bool useOwnOffset = false;
                if (info.mShowType == FunctionGuideShowType.Dialog)
                {
                    isBlocking = true;
                    // Dialog layout: [0] is a string appended below the tips, [1] the own-offset
                    // bool, [2] the offset. There is no arrow node, so the bubble stays under this
                    // object. Blocking is still turned on when fewer than three params arrive and
                    // nothing is attached.
                    if (info.mParams.Length >= 3)
                    {
                        string viewName = (string)info.mParams[0];
                        useOwnOffset = (bool)info.mParams[1];
                        posTL = (Vector3)info.mParams[2];
                        Attach(tips, viewName, null, GuideArrowDir.None, false, Vector3.zero, Vector3.zero,
                            GameLayer.UI, useOwnOffset, posTL);
                    }
                }
                else if (info.mShowType == FunctionGuideShowType.DialogWithArrow)
                {
                    // DialogWithArrow layout: [0] target Transform, [1] arrow direction, [2] layer
                    // stored as an int, [3] extra text, [4] own-offset bool, [5] offset, [6] flag
                    // for m_Blocking, [7] position later applied to m_ArrowObj. Attach receives
                    // isBlocking false here, so GuideBlockControl is hidden.
                    if (info.mParams.Length >= 8)
                    {
                        Transform arrowNode = (Transform)info.mParams[0];
                        GuideArrowDir arrowDir = (GuideArrowDir)info.mParams[1];
                        GameLayer layer = (GameLayer)(int)info.mParams[2];
                        string additionalTxt = (string)info.mParams[3];
                        useOwnOffset = (bool)info.mParams[4];
                        posTL = (Vector3)info.mParams[5];
                        isBlocking = (bool)info.mParams[6];
                        posBR = (Vector3)info.mParams[7];
                        Attach(tips, additionalTxt, arrowNode, arrowDir, false, Vector3.zero, Vector3.zero, layer,
                            useOwnOffset, posTL);
                    }
                }
                else if (info.mShowType == FunctionGuideShowType.DialogWithFinger
                    || info.mShowType == FunctionGuideShowType.DialogWithLongPress)
                {
                    // Finger layout: [0] target, [1] and [2] the top-left and bottom-right corners
                    // passed to GuideBlockControl.ShowBlock, [3] direction, [4] layer, [5]
                    // own-offset bool, [6] offset. No extra text is shown.
                    if (info.mParams.Length >= 7)
                    {
                        Transform arrowNode = (Transform)info.mParams[0];
                        Vector3 posTL_Finger = (Vector3)info.mParams[1];
                        Vector3 posBR_Finger = (Vector3)info.mParams[2];
                        GuideArrowDir arrowDir = (GuideArrowDir)info.mParams[3];
                        GameLayer layer = (GameLayer)(int)info.mParams[4];
                        useOwnOffset = (bool)info.mParams[5];
                        posTL = (Vector3)info.mParams[6];
                        Attach(info.mTips, string.Empty, arrowNode, arrowDir, true, posTL_Finger, posBR_Finger, layer,
                            useOwnOffset, posTL);

                        if (info.mShowType == FunctionGuideShowType.DialogWithFinger)
                        {
                            isClickFinger = true;
                            // The finger is moved under the target so it follows it; Dettach moves
                            // it back.
                            m_ClickFinger.transform.parent = arrowNode;
                            m_ClickFinger.transform.localScale = Vector3.one;
                            // 默认添加中心点偏移
                            m_ClickFinger.transform.localPosition = new Vector3(0, -10, -20);
                        }
                        else
                        {
                            isPressFinger = true;
                            m_LongPressFinger.transform.parent = arrowNode;
                            m_LongPressFinger.transform.localScale = Vector3.one;
                            m_LongPressFinger.transform.localPosition = new Vector3(0, 00, -20);
                        }

                    }
                    // This runs after Attach, so whichever arrow Attach turned on for the
                    // direction is hidden again; the finger modes never show an arrow sprite.
                    m_objArrowL.gameObject.SetActive(false);
                    m_objArrowB.gameObject.SetActive(false);
                    m_objArrowT.gameObject.SetActive(false);
                    m_objArrowR.gameObject.SetActive(false);
                }
                else if (info.mShowType == FunctionGuideShowType.DialogWithArrowInBlocking)
                {
                    // Uses the same parameter layout as the finger modes, but no finger is shown
                    // and the arrow Attach turned on stays visible.
                    if (info.mParams.Length >= 7)
                    {
                        Transform arrowNode = (Transform)info.mParams[0];
                        Vector3 blockingObjPosTL = (Vector3)info.mParams[1];
                        Vector3 blockingObjPosBR = (Vector3)info.mParams[2];
                        GuideArrowDir arrowDir = (GuideArrowDir)info.mParams[3];
                        GameLayer layer = (GameLayer)(int)info.mParams[4];
                        useOwnOffset = (bool)info.mParams[5];
                        posTL = (Vector3)info.mParams[6];
                        Attach(info.mTips, string.Empty, arrowNode, arrowDir, true, blockingObjPosTL, blockingObjPosBR, layer,
                            useOwnOffset, posTL);
                    }
                }

                if (m_ArrowObj != null)
                {
                    // posBR is assigned only in the DialogWithArrow branch, so every other type
                    // puts m_ArrowObj back at zero.
                    m_ArrowObj.transform.localPosition = posBR;
                }
                // The three flags start false and are applied after every branch, so a type that
                // does not set them hides the overlay and both fingers.
                m_Blocking.SetActive(isBlocking);
                m_ClickFinger.SetActive(isClickFinger);
                m_LongPressFinger.SetActive(isPressFinger);

                mGuideHandler = info.mHandler;
            }
        }
    }

    private void Dettach()
    {
        if (m_Content != null)
        {
            // The reset runs only when the content was moved away; content still under its
            // original parent is neither moved nor deactivated here.
            if (m_Content.parent != m_parentTrans)
            {
                m_Content.parent = m_parentTrans;
                m_Content.localPosition = Vector3.zero;
                m_Content.localRotation = Quaternion.Euler(0, 0, 0);
                m_Content.localScale = Vector3.one;
                // Sets the layer back to UI after any Attach that chose another layer, such as
                // Scene_UI.
                CommonFunc.SetLayer(gameObject, GameLayer.UI);
                m_Content.gameObject.SetActive(false);
            }
        }
        // Both fingers are reparented back here so they do not stay under the last target.
        m_ClickFinger.transform.parent = m_parentTrans;
        m_LongPressFinger.transform.parent = m_parentTrans;
        m_Blocking.SetActive(false);
        m_ClickFinger.SetActive(false);
        m_LongPressFinger.SetActive(false);
        m_BtnClose.SetActive(false);
        // Also hides the overlay rectangle that Attach may have shown with ShowBlock.
        GuideBlockControl.HideBlock();
    }

    /// <summary>
    /// 设置气泡提示框
    /// </summary>
    /// <param name="strTxt"></param>
    /// <param name="arrowNode"> 挂在那个节点下 </param>
    /// <param name="arrowDir"> 小箭头指向位置，相对 气泡层 的位置 </param>
    /// <param name="posTL"></param>
    /// <param name="posBR"></param>
    /// <param name="gameLayer"> 气泡层设置到哪个层， ngui 就要设置层数为 UI，3d模型则需要设置 Default 层 </param>
    /// <param name="useOwnOffset"> 偏移量是自定义设置的 </param>
    /// <param name="offset"> 自定义偏移设置 </param>
    private void Attach(string strTxt, string addTxt, Transform arrowNode, GuideArrowDir arrowDir, bool isBlocking
        , Vector3 posTL, Vector3 posBR, GameLayer gameLayer, bool useOwnOffset, Vector3 offset)
    {
        // Parenting to this object first means a null arrowNode leaves the bubble here, and the
        // layer is set before the move under the target.
        m_Content.parent = transform;
        CommonFunc.SetLayer(gameObject, gameLayer);
        if (arrowNode != null)
        {
            m_Content.parent = arrowNode;
        }

        // 设置是否翻转
        if (gameLayer == GameLayer.Scene_UI)
        {
            // Bubbles on the Scene_UI layer are turned 180 degrees about Y. All other layers get
            // no rotation, which also clears any flip left from an earlier show.
            m_Content.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            m_Content.localRotation = Quaternion.Euler(0, 0, 0);
        }
        m_Content.localScale = Vector3.one;

        // Text layout runs before the background scale is read, because HandleInputText resizes
        // the background to the line count and the offsets below depend on that size.
        HandleInputText(strTxt, addTxt, m_ScreenWidth, m_txtData.cachedTransform.localScale.x);
        var txtScale = m_picBackGround.cachedTransform.localScale;

        // Half of the background size with a fixed z of -20. For example, a 300 by 90 background
        // gives (150, 45, -20), and an own offset of (10, 0, 0) then makes (160, 45, -20).
        Vector3 txtHalfPos = Vector3.Scale(txtScale, new Vector3(0.5f, 0.5f, 0));
        txtHalfPos.z = -20;
        // 指相对坐标 右正，左负
        Vector3 offsetValue = Vector3.zero;
        if (arrowDir == GuideArrowDir.R2L)
        {
            if (useOwnOffset)
            {
                offsetValue = txtHalfPos + offset;
            }
            else
            {
                // Default placement to the right of the target: x is the full background width
                // plus 50, and y is half the background's y offset, negated. With width 300 and
                // background y -45 this gives (350, 22.5, -20).
                offsetValue = new Vector3(txtScale.x * 1 + 50, m_picBackGround.cachedTransform.localPosition.y * -0.5f, -20);
            }
            m_Content.transform.localPosition = offsetValue;
            m_objArrowL.gameObject.SetActive(true);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(-20, 0, 0);
            // m_arrPos needs at least four entries: indexes 0 to 3 serve R2L, L2R, T2B and B2T,
            // and the no-arrow case reuses index 3.
            m_objHead.transform.position = m_arrPos[0].transform.position;
        }
        // 从左往右，提示框在左边
        else if (arrowDir == GuideArrowDir.L2R)
        {
            if (useOwnOffset)
            {
                offsetValue = txtHalfPos + offset;
            }
            else
            {
                offsetValue = new Vector3(-50, m_picBackGround.transform.localPosition.y * -0.5f, -20);
            }
            m_Content.transform.localPosition = offsetValue;
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(true);
            m_ArrowTween.to = new Vector3(20, 0, 0);
            m_objHead.transform.position = m_arrPos[1].transform.position;
        }
        // 从上到下
        else if (arrowDir == GuideArrowDir.T2B)
        {
            if (useOwnOffset)
            {
                offsetValue = txtHalfPos + offset;
            }
            else
            {
                offsetValue = new Vector3(txtScale.x * 0.5f, txtScale.y + 50, -20);
            }
            m_Content.transform.localPosition = offsetValue;
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(true);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(0, 20, 0);
            Vector3 pos = m_objArrowB.transform.localPosition;
            // Places the bottom arrow 10 units beyond the background height, for example at y -100
            // for a background 90 tall.
            pos.y = -txtScale.y - 10;
            m_objArrowB.transform.localPosition = pos;
            m_objHead.transform.position = m_arrPos[2].transform.position;
        }
        // 从下到上
        else if (arrowDir == GuideArrowDir.B2T)
        {
            if (useOwnOffset)
            {
                offsetValue = txtHalfPos + offset;
            }
            else
            {
                offsetValue = new Vector3(txtScale.x * 0.5f, -50, -20);
            }
            m_Content.transform.localPosition = offsetValue;
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(true);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(0, -20, 0);
            Vector3 pos = m_objArrowT.transform.localPosition;
            // With the background centred at -45 and 90 tall, this gives 10, which puts the top
            // arrow just above the top edge.
            pos.y = m_picBackGround.transform.localPosition.y + txtScale.y * 0.5f  + 10;
            m_objArrowT.transform.localPosition = pos;
            m_objHead.transform.position = m_arrPos[3].transform.position;
        }
        else
        {
            if (useOwnOffset)
            {
                offsetValue = txtHalfPos + offset;
            }
            else
            {
                // Unlike the other directions, this default still adds the offset, so here the
                // offset applies whether or not useOwnOffset is set.
                offsetValue = new Vector3(txtScale.x * 0.5f, txtScale.y * 0.5f, -20) + offset;
            }
            m_Content.transform.localPosition = offsetValue;
            m_objArrowL.gameObject.SetActive(false);
            m_objArrowB.gameObject.SetActive(false);
            m_objArrowT.gameObject.SetActive(false);
            m_objArrowR.gameObject.SetActive(false);
            m_ArrowTween.to = new Vector3(0, 20, 0);
            m_objHead.transform.position = m_arrPos[3].transform.position;
        }

        Vector3 objHeadLocalPos = m_objHead.transform.localPosition;
        // HandleInputText sets the background y to minus half its height, so this always lands on
        // the background's top edge; for example, -45 + 90 * 0.5 = 0.
        objHeadLocalPos.y = m_picBackGround.cachedTransform.localPosition.y + txtScale.y * 0.5f;
        m_objHead.transform.localPosition = objHeadLocalPos;

        if (isBlocking)
        {
            // Only the finger and in-blocking modes pass true, and the rectangle is the pair of
            // positions taken from the params.
            GuideBlockControl.ShowBlock(posTL, posBR, false);
        }
        else
        {
            GuideBlockControl.HideBlock();
        }

        // Reset after the new target is set, so the arrow tween starts over toward it.
        m_ArrowTween.Reset();
        m_Content.gameObject.SetActive(true);
    }

    private void HandleInputText(string text, string addTxt, float screenWidth , float fontSize)
    {
        var htColorText = ParseText(text, screenWidth, fontSize);
        if (!string.IsNullOrEmpty(addTxt))
        {
            // 换行
            float spaceLen = GlobalValue.s_UIFont.CalculatePrintedSize(" ", false, UIFont.SymbolStyle.Uncolored).x * fontSize;
            // A full-width line of spaces serves as a blank separator between the tips and the
            // extra text. For example, a width of 150 and a space 5 units wide gives 30 spaces.
            int spaceCount = (int)(screenWidth / spaceLen);
            htColorText.Add(SpaceLine(spaceCount));

            var addContent = ParseText(addTxt, screenWidth, fontSize);
            if (addContent.Count > 0)
            {
                for(int i = 0; i < addContent.Count; ++i)
                {
                    if (i == 0)
                    {
                        float len = GetLineWidth(addContent[0], fontSize);
                        spaceCount = (int)((screenWidth - (len % screenWidth)) / spaceLen);
                        htColorText.Add(SpaceLine(spaceCount) + addContent[i]);
                    }
                    else
                    {
                        htColorText.Add(addContent[i]);
                    }
                }
            }
        }
        AddText(m_txtData, htColorText);
        //根据行数调整背景框大小
        int totalLineCount = htColorText.Count;
        // The height grows by one scale unit per line plus 30; for example, 3 lines at scale 24
        // give 102.
        float bgHeight = totalLineCount * fontSize;
        Vector3 bgSize = new Vector3(m_picBackGround.cachedTransform.localScale.x, bgHeight + 30, 1.0f);
        m_picBackGround.cachedTransform.localScale = bgSize;

        // 背景框要跟随缩放
        Vector3 bgPos = m_picBackGround.cachedTransform.localPosition;
        // Moves the background down by half its height, so its top stays at y 0 while its bottom
        // grows downward.
        bgPos.y = -bgSize.y / 2;
        m_picBackGround.cachedTransform.localPosition = bgPos;
    }

    // 显示文本
    private void AddText(UILabel label, List<string> lineContents)
    {
        label.font = GlobalValue.s_UIFont;
        StringBuilder strBuilder = new StringBuilder();
        // Joins the lines with newlines so the label shows exactly the breaks ParseText computed;
        // no newline follows the last line.
        for (int i = 0; i < lineContents.Count; ++i)
        {
            if (i == 0)
            {
                strBuilder.Append(lineContents[i]);
            }
            else
            {
                strBuilder.Append("\n" + lineContents[i]);
            }
        }
        label.text = strBuilder.ToString();
    }

    // 根据背景框屏幕宽度解析字符串
    private List<string> ParseText(string chatContent, float screenWidth , float fontScale)
    {
        // Greedy character wrap: each character is measured with the shared font times fontScale,
        // and the line is closed before any character that would overflow the remaining width. For
        // example, a width of 150 and 20-unit characters give seven per line, because after 140
        // only 10 units remain.
        List<string> lineContents = new List<string>();

        string strItem = string.Empty;
        float strLength = 0.0f;

        for (int i = 0; i < chatContent.Length; )
        {
            float itemDealLength = 0.0f;
            string szCurTxt = chatContent[i].ToString();
            itemDealLength = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[i].ToString(), false, UIFont.SymbolStyle.Uncolored).x * fontScale;
            ++i;

            float sumLength = screenWidth - strLength;
            if (sumLength < itemDealLength)
            {
                lineContents.Add(strItem);
                strItem = string.Empty;
                strLength = 0.0f;
            }

            strItem += szCurTxt;
            strLength += itemDealLength;
        }

        // The last partial line is kept; empty input returns an empty list.
        if (!string.IsNullOrEmpty(strItem))
        {
            lineContents.Add(strItem);
        }
        return new List<string>(lineContents);
    }

    private float GetLineWidth(string text, float fontScale)
    {
        // Uses the same per-character measurement as ParseText, so padding computed from it
        // matches the widths of the wrapped lines.
        int i = 0;
        float strLength = 0.0f;
        while (i < text.Length)
        {
            float itemDealLength = 0.0f;
            itemDealLength = GlobalValue.s_UIFont.CalculatePrintedSize(text[i].ToString(), false, UIFont.SymbolStyle.Uncolored).x * fontScale;
            ++i;
            strLength += itemDealLength;
        }
        return strLength;
    }

    /// <summary>
    /// A count of zero or less gives an empty string.
    /// </summary>
    private string SpaceLine(int count)
    {
        StringBuilder strBuilder = new StringBuilder();
        for (int i = 0; i < count; ++i)
        {
            strBuilder.Append(" ");
        }
        return strBuilder.ToString();
    }

    private void OnClickContinue()
    {
        if (mGuideHandler != null)
        {
            mGuideHandler.OnGuideContinue();
        }
    }

    private void OnClickClose()
    {
        if (mGuideHandler != null)
        {
            // The handler decides how to stop; without one, the bubble is detached and hidden
            // here.
            mGuideHandler.OnGuideStop();
        }
        else
        {
            //消失
            Dettach();
        }
    }
}
