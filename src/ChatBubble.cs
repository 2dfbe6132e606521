/*
 * Shows a timed speech bubble above a player's head for that player's own chat messages.
 * CreateChatBubble attaches the bubble to the player's camera-facing pivot, and Start registers
 * handlers for chat and head-emoji messages. Each chat message restarts a delayed coroutine that
 * waits out scene switches, filters by sender, channel and blacklist, and picks a bubble style
 * from the player's gene data. The style's atlas is loaded, the text is wrapped into lines with
 * inline emoticons, the background tween is sized to fit, and a timer hides the bubble after
 * m_TimeScale seconds. Head-emoji events hide the bubble, so emoji and bubble replace each other.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.Gene;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Network;

using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.VIP;

using PrideLor.Client.Data;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.GeneEffect;

using PrideLor.Client.Loader;
using System;

using PrideLor.Client.Common;

public class ChatBubble : NetMonoBehaviour
{
    #region Ref Data
    [SerializeField]
    private Transform m_ChatContentTran = null;
    [SerializeField]
    private UILabel m_ChatBubbleText = null;
    [SerializeField]
    private UISprite m_BackgroundSprite = null;
    /// <summary>
    /// m_TweenScale.from also serves as the minimum background size, and .to is set to the size
    /// computed for each message.
    /// </summary>
    [SerializeField]
    private TweenScale m_TweenScale = null;             //tween group
    [SerializeField]
    private TweenAlpha m_TweenAlpha = null;
    [SerializeField]
    private ChatUI_ContentItem m_ChatItem = null;
    #endregion Ref Data
    /// <summary>
    /// Maximum line width used for wrapping, in the same units as character widths multiplied by
    /// the label scale.
    /// </summary>
    [SerializeField]
    private float m_ScreenWidth = 220.0f;
    /// <summary>
    /// Padding added to the text size to get the background size, before the minimum from
    /// m_TweenScale.from is applied.
    /// </summary>
    [SerializeField]
    private Vector2 m_Offset = new Vector2(40,40);
    [SerializeField]
    private float m_TimeScale = 5f;                         //5s disappeared

    /// <summary>
    /// Atlas of the current bubble style, kept so HideChatBubble can release it by name.
    /// </summary>
    private string m_strAtlasName = string.Empty;
    ///player
    private PlayerBase m_OwnPlayer = null;

    /// <summary>
    /// Width of the text when it fits on one line. ParseText sets it to -1 for zero or several
    /// lines.
    /// </summary>
    private float m_FirstRowWidth = 0;
    /// <summary>
    /// Set when a bubble gene is found for a message, and cleared by HideChatBubble.
    /// </summary>
    private bool m_ChatItemIsShow = false;

    public bool IsShow
    {
        get { return m_ChatItemIsShow; }
    }

    #region Unity Event
    // Use this for initialization
    void Start()
    {
        //net msg
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CHAT, OnRecvChat);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncHeadEmoji, OnGetHeadEmojiSync);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendHeadEmoji, OnSendHeadEmojiRes);

        m_ChatItem.gameObject.SetActive(false);
    }

    #endregion Unity Event

    #region Public Methodapp
    /// <summary>
    /// Only the height depends on gender: 2.116 for boys and 2.0 otherwise. The 180° Y rotation and
    /// the 0.005 scale place the UI-unit widgets under the camera-facing pivot. If the pivot or
    /// attributes are missing, the transform is left alone but the player is still bound.
    /// </summary>
    public void CreateChatBubble(PlayerBase player)
    {
        m_OwnPlayer = player;
        if (player != null)
        {
            PlayerPivot pp = player.RolePivot;
            PlayerAttr attr = player.RoleAttr;

            if (pp != null && attr != null)
            {
                gameObject.layer = (int)GameLayer.Player_Title;

                transform.parent = pp.PivotLookCamera;
                transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
                transform.localScale = new Vector3(0.005f, 0.005f, 1f);

                if (attr.IsBoy)
                {
                    transform.localPosition = new Vector3(0f, 2.116f, 0.4f);
                }
                else
                {
                    transform.localPosition = new Vector3(0f, 2.0f, 0.4f);
                }
            }

            player.HidePlayerEmoji();
        }
        else
        {
            Debug.LogError("Init chat bubble failed.OwnPlayer is null.");
        }
    }

    public void HideChatBubble()
    {
        // Stopping all coroutines also drops a message still waiting for a scene switch and
        // cancels the hide timer.
        StopAllCoroutines();
        // The sprite lets go of its atlas before that atlas is released by name.
        m_BackgroundSprite.atlas = null;
        if (!string.IsNullOrEmpty(m_strAtlasName))
        {
            UIAtlasLoader.ReleaseUIAtlas(m_strAtlasName);
            m_strAtlasName = string.Empty;
        }

        m_ChatItem.gameObject.SetActive(false);
        m_ChatItemIsShow = false;
    }

    #region CallBack
    private IEnumerator OnRecvChatDelay(GameMsgBase pMsg)
    {
        // Messages that arrive during a scene switch are held here until the switch finishes.
        while (SceneSwitchMgr.IsSwitch)
        {
            yield return null;
        }

        GameMsg_S2C_Chat msg = (pMsg as GameMsg_S2C_Chat);
        if (msg != null)
        {
            bool isBlcak = FriendData.IsInBlackList(msg.m_nSenderRoleID);
            // Passes only the bubble owner's own messages on the current channel, from a sender
            // not on the blacklist, and only when the role style asks for a bubble.
            if (!isBlcak && msg.m_nChannel == ChatChannel.Current &&
                m_OwnPlayer != null && m_OwnPlayer.RoleStyle != null &&
                m_OwnPlayer.RoleStyle.NeedChatBubble && m_OwnPlayer.RoleAttr.RoleID == msg.m_nSenderRoleID)
            {
                PlayerGene gene = m_OwnPlayer.RoleGene;
                IEnumerator itor1 = null;
                // Each gene overwrites the flag. The loop stops at the first gene whose ID is
                // 7006, and that gene's nParam1 is used as the bubble style ID.
                foreach (KeyValuePair<ushort, GeneData> gene_Pair in gene.AllGene)
                {
                    m_ChatItemIsShow = (gene_Pair.Value.nGeneID == 7006);
                    if (m_ChatItemIsShow)
                    {
                        if (!msg.m_bIsVoice)
                        {
                            itor1 = ShowChatBubble(msg.m_strText, (ushort)gene_Pair.Value.nParam1);
                        }
                        else
                        {
                            itor1 = ShowChatBubbleVoice((ushort)gene_Pair.Value.nParam1);
                        }
                        // Stepping the inner enumerator by hand keeps it part of this coroutine,
                        // so stopping OnRecvChatDelay by name also stops the bubble setup.
                        while (itor1.MoveNext())
                        {
                            yield return itor1.Current;
                        }
                        break;
                    }
                }
                if (m_ChatItemIsShow)
                {
                    m_OwnPlayer.HidePlayerEmoji();
                }
            }
        }
    }

    private void OnRecvChat(GameMsgBase pMsg)
    {
        // Stopping by name before starting means only the newest message is processed. An earlier
        // one still waiting for the scene switch is discarded.
        StopCoroutine("OnRecvChatDelay");
        StartCoroutine("OnRecvChatDelay", pMsg);
    }

    private void OnGetHeadEmojiSync(GameMsgBase msg)
    {
        GameMSG_S2C_SyncHeadEmoji revMsg = msg as GameMSG_S2C_SyncHeadEmoji;
        if (revMsg != null && m_OwnPlayer != null && m_OwnPlayer.RoleAttr != null && m_OwnPlayer.RoleAttr.RoleID == revMsg.m_RoleId)
        {
            HideChatBubble();
        }
    }

    private void OnSendHeadEmojiRes(GameMsgBase msg)
    {
        GameMSG_S2C_SendHeadEmoji revMsg = msg as GameMSG_S2C_SendHeadEmoji;
        // Only the local player's bubble reacts, and only when the server reports error 0.
        if (m_OwnPlayer != null && m_OwnPlayer == CommonLogicData.MainPlayer && revMsg != null && revMsg.m_Error == 0)
        {
            HideChatBubble();
        }
    }

    #endregion CallBack

    #endregion Public Method

    
    #region BubbleShow
    private IEnumerator ShowChatBubble(string text, ushort geneId)
    {
        // The style setup runs to completion first, yielding a frame per step, so the atlas and
        // colour are in place before the bubble becomes visible.
        IEnumerator itor = SetChatBubble(geneId);
        while (itor.MoveNext())
        {
            yield return null;
        }

        m_ChatItem.gameObject.SetActive(true);
        // Both tweens are re-enabled and reset so that each message replays scale and alpha from
        // their start values.
        m_TweenScale.enabled =
            m_TweenAlpha.enabled = true;

        // tween init
        m_TweenScale.Reset();
        m_TweenAlpha.Reset();

        // handle input text 过滤一次chat内容
        string showTxt = CChatDenyMgr.FilterChatDeny(text);
        // The label's current X scale is used as the font size, so each line is that many units
        // tall.
        HandleInputText(showTxt, m_ScreenWidth, m_ChatBubbleText.cachedTransform.localScale.x);
        ShowContentVoice(false);
    }

    private IEnumerator ShowChatBubbleVoice(ushort geneId)
    {
        IEnumerator itor = SetChatBubble(geneId);
        while (itor.MoveNext())
        {
            yield return null;
        }
        m_ChatItem.gameObject.SetActive(true);
        m_TweenScale.enabled =
            m_TweenAlpha.enabled = true;
        // tween init
        m_TweenScale.Reset();
        m_TweenAlpha.Reset();

        // handle input text 
        HandleInputText(string.Empty, m_ScreenWidth, m_ChatBubbleText.cachedTransform.localScale.x);
        ShowContentVoice(true);
    }

    private void ShowContentVoice(bool show)
    {
        if (m_ChatItem != null && m_ChatItem.VoiceGroup != null)
        {
            m_ChatItem.VoiceGroup.SetActive(show);
            Vector3 pos = Vector3.zero;
            // The voice group's X is set to the negated local X of the content item.
            pos.x = (-1) * m_ChatItem.transform.localPosition.x;
            m_ChatItem.VoiceGroup.transform.localPosition = pos;
        }
    }

    private IEnumerator SetChatBubble(ushort bubbleID)
    {
        // papaw info
        ChatPapawInfo papawInfo = StaticData.EffectInfoMgr.GetPapawInfoByID(bubbleID);
        if (papawInfo != null)
        {
            // Stored before the load so that HideChatBubble has the name to release.
            m_strAtlasName = papawInfo.m_strBGAtlasName;
            UIAtlas papawAtlas = UIAtlasLoader.GetUIAtlas(papawInfo.m_strBGAtlasName);
            // A cached atlas is used directly. Otherwise the async load is stepped inside this
            // coroutine and the cache is read again.
            if (papawAtlas == null)
            {
                IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(papawInfo.m_strBGAtlasName);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                papawAtlas = UIAtlasLoader.GetUIAtlas(papawInfo.m_strBGAtlasName);
            }

            if (papawAtlas != null)
            {
                m_BackgroundSprite.atlas = papawAtlas;
            }
            else
            {
                Debug.LogError("Can not load chat papaw atlas,atlasName=" + papawInfo.m_strBGAtlasName);
            }
            string papawSpriteName = papawInfo.m_strGBSpriteName;
            if (!string.IsNullOrEmpty(papawSpriteName))
            {
                m_BackgroundSprite.spriteName = papawSpriteName;
            }
            else
            {
                Debug.LogError("Papaw sprite name is null.Please check static data.");
            }

            // Static colour bytes are scaled to 0–1; for example, 255,128,0,255 becomes about (1,
            // 0.50, 0, 1).
            m_ChatBubbleText.color = new Color(papawInfo.m_ColorR / 255.0f, papawInfo.m_ColorG / 255.0f, papawInfo.m_ColorB / 255.0f, papawInfo.m_ColorA / 255.0f);
        }
        else
        {
            Debug.LogError("Papaw Info is null.");
        }

        // This final yield means callers always wait at least one frame, even when the atlas was
        // cached.
        yield return null;
    }

    private void HandleInputText(string text, float screenWidth, float fontSize)
    {
        List<string>[] arrayContents = ParseText(text, screenWidth, fontSize);
        List<string> lineContents = arrayContents[0]; //经过换行编排后的文字内容
        AddText(m_ChatItem.ContentLabel, lineContents, fontSize);

        List<string> motions = arrayContents[1]; //文字消息中的动作表情
        AddMotion(m_ChatItem, lineContents, motions, screenWidth, fontSize);

        int lineCount = lineContents.Count;
        Vector2 contentSize = Vector2.zero;
        Vector3 backSize = Vector3.zero;
        Vector3 backMinSize = m_TweenScale.from;
        // Multi-line text fills the whole wrap width, while a single line uses its measured width.
        contentSize.x = lineCount > 1 ? screenWidth : m_FirstRowWidth;
        contentSize.y = lineCount * fontSize;

        backSize.x = (contentSize.x + m_Offset.x) <= backMinSize.x ? backMinSize.x : (contentSize.x + m_Offset.x);
        backSize.y = (contentSize.y + m_Offset.y) <= backMinSize.y ? backMinSize.y : (contentSize.y + m_Offset.y);
        backSize.z = 1f; // keep z = 1

        m_TweenScale.to = backSize;

        Transform bgTrans = m_BackgroundSprite.cachedTransform;
        // Shifting left by half the content width centres the text horizontally. Vertically, the
        // block is raised by half the background height above the sprite's position.
        float offsetX = lineCount > 1 ? -m_ScreenWidth / 2f : -m_FirstRowWidth / 2f;
        m_ChatContentTran.localPosition = new Vector3(offsetX, bgTrans.localPosition.y + backSize.y / 2f, -0.01f);

        // Restarting the timer gives every new message the full display time.
        StopCoroutine("OnWaitingContinue");
        StartCoroutine("OnWaitingContinue");
    }

    private void ControlChatBubbleContinuedTime()
    { }

    private IEnumerator OnWaitingContinue()
    {
        // The owner's title particle queue is set to -1 while the bubble is up and back to 1 when
        // it hides.
        if (m_OwnPlayer != null) m_OwnPlayer.SetTitleParticleQueue(-1);
        yield return new WaitForSeconds(m_TimeScale);
        if (m_OwnPlayer != null) m_OwnPlayer.SetTitleParticleQueue(1);
        m_ChatItem.gameObject.SetActive(false);
    }
    #endregion BubbleShow

    #region EmptyPrefix
    /// <summary>
    /// Emoticon sprites are pooled on the content item, and DisableAll hides the pool first.
    /// Existing sprites are reused from index m_OccupyCount, and new ones are created under
    /// m_ChatContentTran only when the pool runs out. Only atlases that are already loaded are
    /// used; a missing atlas logs an error and that emoticon is skipped.
    /// </summary>
    private void AddMotion(ChatUI_ContentItem item, List<string> lineContents, List<string> motions, float screenWidth, float fontScale)
    {
        if (item == null)
        {
            Debug.Log("Chat Bubble Add Motion Error: item is null");
            return;
        }
        item.DisableAll();
        int motionCount = motions.Count;
        for (int nIndex = 0; nIndex < motionCount; nIndex++)
        {
            // id|line|width
            string[] strArray = motions[nIndex].Split('|');
            string id = strArray[0];
            int line = string.IsNullOrEmpty(strArray[1]) ? 0 : int.Parse(strArray[1]);
            float width = string.IsNullOrEmpty(strArray[2]) ? 0f : float.Parse(strArray[2]);
            short motionID;
            if (!short.TryParse(id, out motionID) || !StaticData.ChatDataMgr.IsEmoticon(motionID))
            {
                Debug.LogError("Can not find motion id," + id);
                continue;
            }
            CChatEmoticonInfo motionInfo = StaticData.ChatDataMgr.GetEmoticonById(motionID);
            if (motionInfo == null)
            {
                Debug.LogError("motionInfo can not be null");
                continue;
            }

            string atlasName = StaticData.ChatDataMgr.GetAtlasNameByEmoticonId(motionID);
            UIAtlas atlas = UIAtlasLoader.GetUIAtlas(atlasName);
            if (atlas != null)
            {
                UISprite sprite = null;
                if (item.m_ItemSprites.Count > 0 && item.m_OccupyCount < item.m_ItemSprites.Count)
                {
                    sprite = item.m_ItemSprites[item.m_OccupyCount];
                    item.m_OccupyCount++;
                    sprite.atlas = atlas;
                    sprite.spriteName = motionInfo.SpriteName;
                    sprite.gameObject.SetActive(true);
                }
                else
                {
                    sprite = NGUITools.AddSprite(m_ChatContentTran.gameObject, atlas, motionInfo.SpriteName);
                    item.m_ItemSprites.Add(sprite);
                    item.m_OccupyCount++;
                }
                sprite.cachedTransform.localPosition = new Vector3(width + fontScale * 0.5f + item.ContentLabel.cachedTransform.localPosition.x,
                                                    (lineContents.Count - 1) * fontScale * 0.5f - line * fontScale, 0);
                sprite.cachedTransform.localScale = new Vector3(fontScale, fontScale, 1);
                sprite.pivot = UIWidget.Pivot.Center;
            }
            else
            {
                Debug.LogError("Atlas: " + atlasName + " not exist");
            }
        }
    }

    /// <summary>
    /// Joins the wrapped lines with newlines and scales the label by the font size; for example,
    /// lines "ab" and "cd" become "ab\ncd".
    /// </summary>
    private void AddText(UILabel label, List<string> lineContents, float fontScale)
    {
        label.font = GlobalValue.s_UIFont;
        label.cachedTransform.localScale = new Vector3(fontScale, fontScale, 1); // keep z = 1
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < lineContents.Count; i++)
        {
            if (i == 0)
            {
                sb.Append(lineContents[i]);
            }
            else
            {
                sb.Append('\n' + lineContents[i]);
            }
        }
        label.text = sb.ToString();
    }

    private List<string>[] ParseText(string chatContent, float screenWidth, float fontScale)
    {
        List<string> lineContents = new List<string>();
        List<string> motions = new List<string>();
        string curLineContent = string.Empty;
        float curLineWidth = 0f;
        int lineCount = 0;
        int index = 0;
        while (index < chatContent.Length)
        {
            float curWidth = 0f;
            bool isMotion = false;
            short motionId = 0;

            bool isPapaw = false;
            ushort papawId = 0;

            string curChar = chatContent[index].ToString();
            string nextChar = chatContent[index].ToString();
            // A '#' opens a token that runs to the next '#'. "#12#" gives idStr "12" and a
            // 4-character token, while "#ab#" fails to parse, so its '#' is measured as a normal
            // character.
            if (nextChar == '#'.ToString() && index + 1 < chatContent.Length)
            {
                int endSignal = chatContent.IndexOf('#', index + 1);
                if (endSignal != -1)
                {
                    string idStr = chatContent.Substring(index + 1, endSignal - index - 1);
                    isMotion = short.TryParse(idStr, out motionId);
                    nextChar = chatContent.Substring(index, endSignal - index + 1);
                }
            }

            if (isMotion && StaticData.ChatDataMgr.IsEmoticon(motionId))
            {
                // A valid emoticon is written as the placeholder ChatUI_Util.MotionStr with a
                // fixed width, and the whole token is consumed.
                curWidth = ChatUI_Util.MotionStrWidth * fontScale;
                curChar = ChatUI_Util.MotionStr;
                index += nextChar.Length;
            }
            else if (isPapaw && papawId > 0 && papawId <= VIPData.Instance.VIPMaxLevel)
            {
                ChatUI_Util.CalcNeedFillString(68f, ref curChar, ref curWidth);
                curWidth = curWidth * fontScale;
                index += nextChar.Length;
            }
            else
            {
                curWidth = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[index].ToString(), false, UIFont.SymbolStyle.Uncolored).x * fontScale;
                index++;
            }

            float restLineWidth = screenWidth - curLineWidth;
            if (restLineWidth < curWidth)
            {
                lineContents.Add(curLineContent);
                curLineContent = string.Empty; // reset
                curLineWidth = 0f;             // reset
                lineCount++;
            }
            // add motion str info
            if (isMotion)
            {
                // Recorded after any wrap, so the line index and start width belong to the line
                // the emoticon actually lands on.
                string motionInfoStr = motionId + "|" + lineCount + "|" + curLineWidth;
                motions.Add(motionInfoStr);
            }
            curLineContent += curChar;
            curLineWidth += curWidth;
        }
        // A trailing partial line is kept, and empty input yields no lines.
        if (!string.IsNullOrEmpty(curLineContent))
        {
            lineContents.Add(curLineContent);
        }

        // HandleInputText uses this value whenever there are fewer than two lines, so empty text
        // gets -1.
        m_FirstRowWidth = lineContents.Count == 1 ? curLineWidth : -1f;
        return new List<string>[] { lineContents, motions };
    }
    #endregion EmptyPrefix

}
