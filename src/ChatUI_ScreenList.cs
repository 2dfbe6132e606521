/*
 * Renders a list of chat messages in NGUI, reusing item objects from a pool. Each public Refresh
 * method passes a message list and layout numbers (spacing, line width, font scale) to
 * RefreshList. RefreshList moves items between the used and unused lists and calls ParseText on
 * each message. ParseText wraps the text into lines and records where emoticons, VIP badges, voice
 * clips and titles fall, and the Add helpers then place sprites at those line and offset
 * positions. HandleUsedItems stacks the items vertically, starting from the newest message, and
 * HandleUnusedItems hides the rest. ParseText leaves its measured length in m_ContentLength, which
 * RefreshList reads straight after for the horn background.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Title;

public class ChatUI_ScreenList : MonoBehaviour
{
    [SerializeField]
    private GameObject chatItemPrefab;
    [SerializeField]
    private FriendUI_OptionList friendOptionList;
    [SerializeField]
    private ChatPanelType chatPanelType;
    [SerializeField]
    private ChatType m_ChatType;
    [SerializeField]
    private UIPanel m_Panel;
    /// <summary>
    /// TL and BR are passed to every item's InitDragPanelShow, both when the pool is built in Awake
    /// and again on each layout pass in HandleUsedItems.
    /// </summary>
    [SerializeField]
    private Transform TL;
    [SerializeField]
    private Transform BR;
    /// <summary>
    /// These two transforms are moved by RefreshPanelBoundsPos to the corners of m_Panel's clip
    /// rectangle, and every pooled item gets them through SetPanelBounds.
    /// </summary>
    [SerializeField]
    private Transform m_TransPanelTL;
    [SerializeField]
    private Transform m_TransPanelBR;

    /// <summary>
    /// Used only by ParseText, to measure title icons whose resource comes from an atlas.
    /// </summary>
    [SerializeField]
    private UIAtlas m_HornAtlas;
    /// <summary>
    /// May be left empty in the inspector; GetVipSpriteCalScale then fills it from the prefab's VIP
    /// sprite the first time it is needed.
    /// </summary>
    [SerializeField]
    private UIAtlas m_VipAtlas;

    private Camera m_Cam;

    /// <summary>
    /// When true, RefreshList sizes or adds a BoxCollider on each shown item, and AddVoice passes
    /// the same flag on to SetVoiceInfo.
    /// </summary>
    [SerializeField]
    private bool m_NeedItemCollider = true;

    /// <summary>
    /// Looks up the camera lazily and caches it: first the camera on this object, then cameras on
    /// its ancestors, stopping at the first one found. The result is handed to each item in
    /// InitData.
    /// </summary>
    private Camera Cam
    {
        get
        {
            if (m_Cam == null)
            {
                Transform camTrans = transform;
                m_Cam = transform.camera;
                if (m_Cam == null)
                {
                    for (; camTrans.parent != null; camTrans = camTrans.parent)
                    {
                        if (camTrans.camera != null)
                        {
                            m_Cam = camTrans.camera;
                            break;
                        }
                    }
                }
            }
            return m_Cam;
        }
    }
    /// <summary>
    /// GetOneItem moves items from the unused list to this one, and ResetAllItems moves them back.
    /// Items are added in the order of the chat list, so the last element holds the newest message,
    /// and HandleUsedItems lays that one out at startPosY.
    /// </summary>
    private List<ChatUI_ContentItem> m_UsedList = new List<ChatUI_ContentItem>(); //正在显示的窗口
    private List<ChatUI_ContentItem> m_UnusedList = new List<ChatUI_ContentItem>(); //未使用的窗口列表

    /// <summary>
    /// Written by ParseText and read right afterwards by RefreshList for the horn background width,
    /// so it only ever holds the value from the most recent parse.
    /// </summary>
    private float m_ContentLength = 0.0f; //内容的长度,内容长度有2种:最大的长度+最后一行的长度(非当前行)
    private void Awake()
    {
        // Builds 20 inactive items up front, which matches the 20-message cap in RefreshList. Each
        // item gets the drag-show corners and the panel-bounds transforms before it goes into the
        // unused pool.
        for (int i = 0; i < 20; ++i)
        {
            GameObject obj = NGUITools.AddChild(gameObject, chatItemPrefab);
            ChatUI_ContentItem item = obj.GetComponent<ChatUI_ContentItem>();
            item.InitDragPanelShow(TL, BR);
            item.SetPanelBounds(m_TransPanelTL, m_TransPanelBR);
            m_UnusedList.Add(item);
            item.gameObject.SetActive(false);
        }
        // Runs after the pool is built; the bound transforms it moves are the same objects already
        // handed to every item.
        RefreshPanelBoundsPos();
    }

    /// <summary>
    /// clipRange holds the clip centre in x,y and the clip size in z,w. The two corner transforms
    /// are placed at centre ± half size. For example, a clip of (0, 0, 400, 300) puts TL at (-200,
    /// 150) and BR at (200, -150), both relative to the panel's transform.
    /// </summary>
    public void RefreshPanelBoundsPos()
    {
        if (m_Panel != null)
        {
            Vector4 vRect = m_Panel.clipRange;
            m_TransPanelTL.SetTransOffset(m_Panel.cachedTransform, new Vector3(vRect.x - vRect.z/2, vRect.y + vRect.w/2));
            m_TransPanelBR.SetTransOffset(m_Panel.cachedTransform,  new Vector3(vRect.x + vRect.z/2, vRect.y - vRect.w/2));
        }
    }

    public void RefreshMyDanceGroupList()
    {
        if (chatItemPrefab == null)
        {
            Debug.LogError("ChatPanelType or chatPrefab can not be null!");
            return;
        }

        float startPosY = 0;
        // The list from GetChatsDance is copied before use, because RefreshList trims the list it
        // receives in place and trimming must not shorten the stored dance-group chats.
        List<PrideLor.Client.Logic.Chat.ChatInfo> listChatInfo = PrideLor.Client.Logic.Chat.ChatData.GetChatsDance();
        if (null != listChatInfo)
        {
            listChatInfo = new List<PrideLor.Client.Logic.Chat.ChatInfo>(listChatInfo);
        }
        RefreshList(listChatInfo, startPosY, 4, 390, 20);
    }

    /// <summary>
    /// The caller's list is passed straight through, so RefreshList's trimming to 20 entries
    /// removes the oldest entries from that list itself.
    /// </summary>
    public void RefreshChatList(List<PrideLor.Client.Logic.Chat.ChatInfo> list)
    {
        float startPosY = 0;
        RefreshList(list, startPosY, 3, 664, 24);
    }

    /// <summary>
    /// Rebuilds the whole display. All items go back to the pool, up to the last 20 messages are
    /// drawn into items, and then the items are positioned. spacing is the vertical gap between
    /// messages, screenWidth is the wrapping width in pixels, and fontScale is the pixel height of
    /// one text line.
    /// </summary>
    private void RefreshList(List<PrideLor.Client.Logic.Chat.ChatInfo> list, float startPosY, float spacing, float screenWidth, int fontScale)
    {
        ResetAllItems();

        if (list != null)
        {
            // Removes entries from the front, which is the oldest end, so only the newest 20
            // remain. Awake pre-creates exactly that many pooled items.
            while (list.Count > 20)
            {
                list.RemoveAt(0);
            }
            //聊天种类划分
            int count = list.Count;
            for (int i = 0; i < count; ++i)
            {
                PrideLor.Client.Logic.Chat.ChatInfo info = list[i];
                if (info != null)
                {
                    ChatUI_ContentItem item = GetOneItem(info);
                    // An item returned by GetOneItem may already hold this same ChatInfo from the
                    // previous refresh; in that case the text, icons and collider are left as they
                    // were and only its position is recomputed later.
                    if(item != null && item.CurChatInfo == null || item.CurChatInfo != info)
                    {
                        string strContent = info.GetShowTxt(ChatUI_Util.ParseChatContent(info));

                        float realWidth = screenWidth;
                        // Global and World messages lose BigHornScale.x of wrapping width, which
                        // leaves room for the horn graphic at the start of the line.
                        if(info.Channel == ChatChannel.Global || info.Channel == ChatChannel.World)
                        {
                            realWidth -= ChatParam.BigHornScale.x;
                        }
                        //大喇叭位置处理,缩进
                        ChatItemContent customLabel = ParseText(strContent, realWidth, fontScale, info);

                        List<string> listString = customLabel.m_ContentList;
                        item.InitData(info, listString, fontScale, Cam, m_Panel);
                        if (chatPanelType == ChatPanelType.BigWindow)
                        {
                            item.m_FriendOptionList = friendOptionList;
                        }
                        // The label text is the wrapped lines joined together; its line count must
                        // match listString.Count, because the collider and every icon below are
                        // placed using that count.
                        AddText(item.ContentLabel, listString, info, fontScale);
                        if (m_NeedItemCollider)
                        {
                            BoxCollider box = item.gameObject.GetComponent<BoxCollider>();
                            if (box != null)
                            {
                                // The collider covers the full line width, starting at the item's
                                // x origin. Example: screenWidth 664, two lines, fontScale 24 and
                                // spacing 3 give center (332, 0, -4) and size (664, 49.5, 0).
                                box.center = new Vector3(screenWidth / 2.0f, 0, -4);
                                box.size = new Vector3(screenWidth, listString.Count * fontScale + spacing / 2, 0);
                            }
                            else
                            {
                                NGUITools.AddWidgetCollider(item.gameObject);
                            }
                        }
                        //添加表情
                        List<ChatItemMotion> motions = customLabel.ListMotion;
                        AddMotion(item, listString.Count, motions, fontScale);

                        //添加VIP
                        List<ChatItemVIP> listVip = customLabel.ListVip;
                        AddVIP(item, listString.Count, listVip, fontScale);

                        //添加喇叭特效
                        if (info.Channel == ChatChannel.World)
                        {
                            // The horn effect is chosen by the message's SkinId. If no effect is
                            // found, or its sprite name is empty, the three horn sprites are
                            // hidden instead.
                            PrideLor.Client.Data.GeneEffect.ChatHornInfo hornInfo = PrideLor.Client.Data.StaticData.EffectInfoMgr.GetChatHornInfoByType((byte)info.SkinId);
                            if (hornInfo != null && !string.IsNullOrEmpty(hornInfo.m_HornContentEffect))
                            {
                                // m_ContentLength here is the value ParseText just computed for
                                // this message, so the horn background is sized to this message's
                                // widest measured line.
                                SetHornEffect(item, hornInfo.m_HornContentEffect, m_ContentLength, fontScale, listString.Count);
                            }
                            else
                            {
                                item.HornContentSprite.gameObject.SetActive(false);
                                item.HornContent_TL.gameObject.SetActive(false);
                                item.HornContent_BR.gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            item.HornContentSprite.gameObject.SetActive(false);
                            item.HornContent_TL.gameObject.SetActive(false);
                            item.HornContent_BR.gameObject.SetActive(false);
                        }
                        //添加语音
                        List<ChatItemVoice> listVoice = customLabel.ListVoice;
                        AddVoice(item, listString.Count, listVoice, fontScale, m_NeedItemCollider);

                        //添加服装相关的称号
                        List<ChatItemTransformTitle> listTransform = customLabel.ListTransformTitle;
                        AddClothEffectTranformTitle(item, listString.Count, listTransform, fontScale);
                    }
                }
                else
                {
                    Debug.LogError("ChatUI_ScreenList RefreshList failed.ChatInfo can not be null.");
                }
            }
        }
        //处理正在使用的窗口
        HandleUsedItems(startPosY, spacing, fontScale);
        //处理未使用的窗口
        HandleUnusedItems();
    }

    /// <summary>
    /// Places an emoticon sprite for each recorded motion. Sprites are taken from the item's own
    /// m_ItemSprites pool, using m_OccupyCount as the next free index, and a new sprite is added to
    /// that pool only when it runs out. Ids that are not emoticons are logged and skipped.
    /// </summary>
    private void AddMotion(ChatUI_ContentItem item, int lineCount, List<ChatItemMotion> motions, float fontScale)
    {
        if (item == null)
        {
            Debug.Log("Chat Add Motion Error: item is null");
            return;
        }
        //消除掉item中所有的表情,消除item里的    item.EmoticonSply  item.PaoSply  item.ContentLabel
        item.DisableAll();
        int count = motions.Count;
        for (int i = 0; i < count; i++)
        {
            // 新表情序列
            ChatItemMotion motion = motions[i];
            short id = motion.MotionID;
            int lineNum = motion.LineNum;
            float width = motion.LineWidth;

            if (!PrideLor.Client.Data.StaticData.ChatDataMgr.IsEmoticon(id))
            {
                Debug.LogError("Can not find motion id," + id);
                continue;
            }

            //表情对象修改成NGUI的对象
            PrideLor.Client.Data.Chat.CChatEmoticonInfo motionInfo = PrideLor.Client.Data.StaticData.ChatDataMgr.GetEmoticonById(id);
            if (motionInfo == null)
            {
                Debug.LogError("motionInfo can not be null");
                continue;
            }

            string atlasName = PrideLor.Client.Data.StaticData.ChatDataMgr.GetAtlasNameByEmoticonId(id);
            UIAtlas atlasUse = PrideLor.Client.Loader.UIAtlasLoader.GetUIAtlas(atlasName);
            if (atlasUse != null)
            {
                UISprite sprite = null;
                if (item.m_ItemSprites.Count > 0 && item.m_OccupyCount < item.m_ItemSprites.Count)
                {
                    sprite = item.m_ItemSprites[item.m_OccupyCount];
                    item.m_OccupyCount += 1;
                    sprite.atlas = atlasUse;
                    sprite.spriteName = motionInfo.SpriteName;
                    sprite.gameObject.SetActive(true);
                }
                else
                {
                    sprite = NGUITools.AddSprite(item.gameObject, atlasUse, motionInfo.SpriteName);
                    item.m_ItemSprites.Add(sprite);
                    item.m_OccupyCount += 1;
                }

                //计算添加位置,关键的缩进位置换算
                sprite.cachedTransform.localPosition = new Vector3(width + fontScale / 2 + item.ContentLabel.cachedTransform.localPosition.x, (lineCount - 1) * fontScale / 2 - lineNum * fontScale, -3);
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
    /// Sets the shared UI font and scales the label by fontScale, then joins the lines with
    /// newlines. For example, ["ab", "cd"] becomes "ab\ncd", which keeps one label line per entry
    /// of lineContents.
    /// </summary>
    private void AddText(UILabel label, List<string> lineContents, PrideLor.Client.Logic.Chat.ChatInfo info, float fontScale)
    {
        label.font = GlobalValue.s_UIFont;
        label.transform.localScale = new Vector3(fontScale, fontScale, 1);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < lineContents.Count; i++)
        {
            if (i == 0)
            {
                sb.Append(lineContents[i]);
            }
            else
            {
                sb.Append("\n" + lineContents[i]);
            }
        }
        label.text = sb.ToString();
    }
    //数据序列化
    private ChatItemContent ParseText(string chatContent, float screenWidth, float fontScale, PrideLor.Client.Logic.Chat.ChatInfo info)
    {
        // Turns a message into wrapped display lines and records where each inline marker falls.
        // Markers are tokens fenced by '#', '&', '@' or '$'. Each one is swapped for placeholder
        // text whose width equals the icon that will later be drawn over it, and the icon's line
        // number and pixel offset within that line are saved in the returned ChatItemContent.
        string voiceSecond = string.Empty;
        string voiceUrl = string.Empty;
        if (info.m_nIsVoice)
        {
            // For voice messages, the url and seconds groups are captured from the content. The
            // text is then cut just before the url, unless the url is missing or starts the
            // string, and the seconds are appended as a visible duration.
            Regex _regex = new Regex(@"@12345@(?<url>.+)&voiceSecond=(?<sec>.+)");
            Match match = _regex.Match(chatContent);
            string url = match.Groups["url"].Value;
            voiceSecond = match.Groups["sec"].Value;
            voiceUrl = url;
            int index = chatContent.IndexOf(url);
            if (index != -1 && index != 0)
            {
                chatContent = chatContent.Substring(0, index);
            }
            chatContent = chatContent + " " + voiceSecond + "''";
        }
        ChatItemContent content = new ChatItemContent();
        string lineStr = string.Empty;
        float lineWidth = 0.0f; //正在计算的行已用的宽度
        int lineNum = 0; //已计算的行数
        int i = 0;
        string fullText = string.Empty; //已经扫描过的内容
        m_ContentLength = 0; //内容的长度,内容长度有2种:内容的最大长度+最后一行的长度(非当前行)
        //遍历内容
        while (i < chatContent.Length)
        {
            float characterWidth = 0;   //当前扫描的字符所占有的宽度,显示的文本自动换行处理
            bool isMotion = false;      //是否为表情
            short motionIndex = 0;      //表情的下标
            bool isVIP = false;         //是否为VIP
            ushort vipLevel = 0;        //VIP的等级
            // charCount remembers where this token started, so fullText can later append exactly
            // the raw characters the token consumed.
            int charCount = i;
            bool isVoice = false;
            ushort durationSecond = 0;
            bool isTransform = false;
            ushort titleID = 0;
            //eg.本条内容有2个表情1个换装称号和一个VIP标志,依次递归解析
            //1."#6666#"
            //2."@12345@"
            //3."$12345$"
            //4."&12349&"

            string data = chatContent[i].ToString();
            string key = chatContent[i].ToString();
            CTitleInfo transTitleInfo = null;
            float transTitleWidth = 0.0f;
            //处理#的情况
            if (key == '#'.ToString() && i + 1 < chatContent.Length)
            {
                // If no closing '#' exists, or the text between the fences isn't a short integer,
                // the '#' falls through to the plain-character branch and takes up one character
                // width.
                int endIndex = chatContent.IndexOf('#', i + 1);
                if (endIndex != -1)
                {
                    string temp = chatContent.Substring(i + 1, endIndex - i - 1);
                    isMotion = short.TryParse(temp, out motionIndex);
                    key = chatContent.Substring(i, endIndex - i + 1);
                }
            }
            //处理&的情况
            else if (key == '&'.ToString() && i + 1 < chatContent.Length)
            {
                // Whether a VIP badge is shown is decided by the ChatInfo, using the raw text
                // scanned so far, so the same marker may be honoured in one position and ignored
                // in another.
                bool isVIPEnable = info.NeedShowVIP(fullText);
                if (isVIPEnable)
                {
                    int endIndex = chatContent.IndexOf('&', i + 1);
                    if (endIndex != -1)
                    {
                        string temp = chatContent.Substring(i + 1, endIndex - i - 1);
                        isVIP = ushort.TryParse(temp, out vipLevel);
                        if (isVIP)
                        {
                            // The fenced number is offset by 12345 to get the level. The badge is
                            // kept only when the resulting level is between 1 and VIPMaxLevel.
                            vipLevel = (ushort)(vipLevel - 12345);
                            key = chatContent.Substring(i, endIndex - i + 1);
                            if (vipLevel <= 0 || vipLevel > PrideLor.Client.Logic.VIP.VIPData.Instance.VIPMaxLevel)
                            {
                                isVIP = false;
                            }
                        }
                    }
                }
            }
            //处理@的情况
            else if (key == '@'.ToString() && i + 1 < chatContent.Length && voiceSecond != string.Empty && info.m_nIsVoice)
            {
                int endIndex = chatContent.IndexOf('@', i + 1);
                if (endIndex != -1)
                {
                    string temp = chatContent.Substring(i + 1, endIndex - i - 1);
                    isVoice = ushort.TryParse(temp, out durationSecond);
                    key = chatContent.Substring(i, endIndex - i + 1);
                }
            }
            //处理$的情况
            else if (key == '$'.ToString() && i + 1 < chatContent.Length)
            {
                int endIndex = chatContent.IndexOf('$', i + 1);
                if (endIndex != -1)
                {
                    string temp = chatContent.Substring(i + 1, endIndex - i - 1);
                    isTransform = ushort.TryParse(temp, out titleID);
                    if (isTransform)
                    {
                        // The title id is also offset by 12345 and must resolve to a CTitleInfo;
                        // an unknown id leaves the '$' as ordinary text.
                        titleID = (ushort)(titleID - 12345);
                        key = chatContent.Substring(i, endIndex - i + 1);
                        transTitleInfo = PrideLor.Client.Data.StaticData.TitleDataMgr.GetTitleInfoByID(titleID);
                        if (transTitleInfo == null)
                        {
                            isTransform = false;
                        }
                    }
                }
            }
            //像素长度限制替换
            if (isMotion && PrideLor.Client.Data.StaticData.ChatDataMgr.IsEmoticon(motionIndex))
            {
                characterWidth = ChatUI_Util.MotionStrWidth * fontScale;
                data = ChatUI_Util.MotionStr;
                i += key.Length;
            }
            else if (isVIP)
            {
                // CalcNeedFillString chooses filler text and its unscaled width from the badge
                // sprite width. The width is multiplied by fontScale afterwards, so it can be
                // compared with pixel widths on the line.
                Vector2 vipCalScale = GetVipSpriteCalScale(vipLevel, fontScale);
                ChatUI_Util.CalcNeedFillString(vipCalScale.x, fontScale, ref data, ref characterWidth);
                characterWidth *= fontScale;
                i += key.Length;
            }
            //宽度设置
            else if (isVoice && durationSecond == 12345)
            {
                int s = 0;
                int.TryParse(voiceSecond, out s);
                float value = GetVoiceBgWidth(s);
                ChatUI_Util.CalcNeedFillString(value, ref data, ref characterWidth);
                characterWidth *= fontScale;
                i += key.Length;
            }
            else if (isTransform)
            {
                if (transTitleInfo != null)
                {
                    transTitleWidth = transTitleInfo.m_TitleEffectWidth;
                    //hornInfo ==null 新服装称号预留道具ID
                    PrideLor.Client.Data.Title.IconStruct hornInfo = transTitleInfo.m_UIIconName;
                    if (hornInfo != null)
                    {
                        if (hornInfo.GetFlagType == TitleResFrom.FromAtlas)
                        {
                            Vector3 vv = GlobalFunc.SpriteScale(m_HornAtlas, hornInfo.m_strName);
                            transTitleWidth = vv.x;
                            // Atlas-based title icons use the sprite's own width plus a margin of
                            // two 24-pixel character widths, replacing the width stored on the
                            // title data.
                            transTitleWidth += ChatUI_Util.OneCharScale.x * 24 * 2;//差边距
                        }
                        ChatUI_Util.CalcNeedFillString(transTitleWidth, ref data, ref characterWidth);
                        characterWidth *= fontScale;
                    }
                    else
                    {
                        Debug.LogError("ChatUI_ScreenList.ParseText hornStruct can not be null");
                    }
                }
                else
                {
                    data = string.Empty;
                }
                i += key.Length;
            }
            else
            {
                // Ordinary characters are measured one at a time with the shared UI font at unit
                // scale and then scaled, so the wrapping matches the label's scale set in AddText.
                characterWidth = GlobalValue.s_UIFont.CalculatePrintedSize(chatContent[i].ToString(), false, UIFont.SymbolStyle.Uncolored).x * fontScale;
                i += 1;
            }
            //显示替换后行内容宽度换行处理
            float temWidth = screenWidth - lineWidth;
            // The line is closed before the token is added whenever the token does not fit in the
            // space left. The token then starts the next line at offset 0. Example: screenWidth
            // 664, 650 already used and a 20-pixel token leaves 14 < 20, so the token wraps. The
            // width of the closed line is kept in m_ContentLength.
            if (temWidth < characterWidth)
            {
                content.AddContent(lineStr);
  
                lineStr = string.Empty;
                m_ContentLength = lineWidth;
                lineWidth = 0;
                lineNum += 1;
            }
            //计算是否换行,以及自动行换行
            //容器为content
            if (isMotion)
            {
                // Icons are recorded after any wrap, so lineNum and lineWidth give the icon's
                // final line and its left offset within that line.
                content.AddMotion(motionIndex, lineNum, lineWidth);
            }
            else if (isVIP)
            {
                content.AddVIP(vipLevel, lineNum, lineWidth, Vector2.zero);
            }
            //声音的容器为content
            else if (isVoice)
            {
                content.AddVoice(characterWidth, lineNum, lineWidth, Vector2.zero, voiceSecond, voiceUrl);
            }
            else if (isTransform)
            {
                content.AddTransformTitle((uint)transTitleWidth, lineNum, lineWidth, Vector2.zero);
            }
            lineStr += data;
            lineWidth += characterWidth;
            // fullText grows by the raw characters just consumed, not by the placeholder text,
            // because NeedShowVIP works on the original content.
            fullText += chatContent.Substring(charCount, i - charCount);
        }
        // m_ContentLength ends as the larger of the last closed line and the final partial line.
        // For example, lines of 600 and 300 pixels leave it at 600.
        if (lineWidth > m_ContentLength)
        {
            m_ContentLength = lineWidth;
        }
        // An empty message adds no lines at all, so the item gets a zero line count and a
        // zero-height collider.
        if (!string.IsNullOrEmpty(lineStr))
        {
            content.AddContent(lineStr);
        }

        return content;
    }
    /// <summary>
    /// Takes items from the end of the used list and inserts each one at the front of the unused
    /// list. This keeps their display order and puts them ahead of the idle items, so GetOneItem
    /// finds last refresh's items first.
    /// </summary>
    private void ResetAllItems()
    {
        while (m_UsedList.Count > 0)
        {
            ChatUI_ContentItem item = m_UsedList[m_UsedList.Count - 1];
            m_UsedList.RemoveAt(m_UsedList.Count - 1);
            m_UnusedList.Insert(0, item);
        }
    }

    /// <summary>
    /// Prefers an unused item that already holds an equal ChatInfo, so a message that was shown
    /// before reuses its existing content; otherwise it takes the first unused item. Only when the
    /// pool is empty is a new prefab instance created. That path skips the bounds setup done in
    /// Awake, and HandleUsedItems later applies only the drag-show corners.
    /// </summary>
    private ChatUI_ContentItem GetOneItem(PrideLor.Client.Logic.Chat.ChatInfo info)
    {
        ChatUI_ContentItem item = null;
        if (m_UnusedList.Count > 0)
        {
            int count = m_UnusedList.Count;
            for (int i = 0; i < count; ++i)
            {
                ChatUI_ContentItem temp = m_UnusedList[i];
                if (temp != null)
                {
                    if (info.Equals(temp.CurChatInfo))
                    {
                        item = temp;
                        break;
                    }
                }
                else
                {
                    Debug.LogError("ChatUI_ScreenList GetOneItem failed.ChatUI_ContentItem can not be null.");
                }
            }

            if(item == null)
            {
                item = m_UnusedList[0];
            }
            m_UnusedList.Remove(item);
            m_UsedList.Add(item);
            item.gameObject.SetActive(true);
        }
        else
        {
            GameObject go = NGUITools.AddChild(gameObject, chatItemPrefab);
            item = go.GetComponent<ChatUI_ContentItem>();
            m_UsedList.Add(item);
        }
        return item;
    }

    /// <summary>
    /// Stacks items from the newest (last) to the oldest. Example with fontScale 24 and spacing 3:
    /// a newest item of 1 line goes to y = 12. An older item of 2 lines goes to (2 + 1) × 24 / 2 +
    /// 3 + 12 = 51. The first item adds another spacing / 2 only when it has more than two lines.
    /// </summary>
    private void HandleUsedItems(float startPosY, float spacing, int fontScale)
    {
        //设置聊天框所在位置
        float lastPosY = 0.0f;
        float lastLineCount = 0.0f;
        for (int i = m_UsedList.Count - 1; i >= 0; i--)
        {
            ChatUI_ContentItem item = m_UsedList[i];
            float tempPosY = 0;
            if (i == m_UsedList.Count - 1)
            {
                tempPosY = startPosY + item.m_LineContents.Count * fontScale / 2;
                if (item.m_LineContents.Count > 2)
                {
                    tempPosY += spacing / 2;
                }
            }
            else
            {
                tempPosY = (item.m_LineContents.Count + lastLineCount) * fontScale / 2 + spacing + lastPosY;
            }
            // Up places messages at positive y, going up from startPosY, and Down mirrors them
            // below it. Any other ChatType keeps the item's previous position.
            if (m_ChatType == ChatType.Up)
            {
                item.transform.localPosition = Vector3.up * tempPosY;
            }
            else if(m_ChatType == ChatType.Down)
            {
                item.transform.localPosition = -Vector3.up * tempPosY;
            }
            lastPosY = tempPosY;
            lastLineCount = item.m_LineContents.Count;
            if (m_Panel != null)
            {
                item.InitDragPanelShow(TL, BR);
            }
        }
    }

    /// <summary>
    /// Every item still in the unused list after the refresh is moved back to the origin and
    /// hidden.
    /// </summary>
    private void HandleUnusedItems()
    {
        int count = m_UnusedList.Count;
        for (int i = 0; i < count; ++i)
        {
            ChatUI_ContentItem item = m_UnusedList[i];
            if (item != null)
            {
                item.transform.localPosition = Vector3.zero;
                item.gameObject.SetActive(false);
            }
            else
            {
                Debug.LogError("ChatUI_ScreenList HandleUnusedItems failed.ChatUI_ContentItem can not be null.");
            }
        }
    }
    /// <summary>
    /// 添加VIP图标
    /// </summary>
    private void AddVIP(ChatUI_ContentItem item, int lineCount, List<ChatItemVIP> listVIP, float fontScale)
    {
        if (item == null)
        {
            Debug.Log("Chat Add VIP Error: item is null");
            return;
        }
        UILabel label = item.ContentLabel;
        if (label == null)
        {
            return;
        }
        Transform labelTransform = label.cachedTransform;
        if (labelTransform == null)
        {
            return;
        }
        UISprite sprite = item.VIPSprite;
        if (sprite == null)
        {
            return;
        }
        Transform spriteTransform = sprite.cachedTransform;
        if (spriteTransform == null)
        {
            return;
        }
        sprite.SetActive(false);

        // This is the label's origin corner in the parent's space: the label's size times its
        // pivot offset, scaled by fontScale, plus the label's position. Badge offsets are then
        // measured from it.
        Vector2 labelOffset = Vector2.Scale(label.relativeSize, label.pivotOffset) * fontScale + (Vector2)labelTransform.localPosition;
        int count = listVIP.Count;
        ChatItemVIP itemVip = null;
        ushort vipLevel = 0;
        Vector2 tempPos = Vector3.zero;
        Vector3 vipCalScale = Vector3.one;
        for (int i = 0; i < count; ++i)
        {
            itemVip = listVIP[i];
            if (itemVip == null)
                continue;
            vipLevel = itemVip.VIPLevel;
            if (itemVip.VIPLevel <= 0)
                continue;
            sprite.SetActive(true);
            sprite.spriteName = PrideLor.Client.Logic.VIP.VIPData.GetVIPSpriteName(true, vipLevel);
            vipCalScale = GetVipSpriteCalScale(vipLevel, fontScale);
            spriteTransform.localScale = vipCalScale;
            // Moves right by the recorded pixel offset and down by one line height per line up to
            // and including the marker's line. The sprite's scale times (pivotOffset − up) is then
            // subtracted so the sprite's pivot lines up with that point.
            tempPos = labelOffset + new Vector2(itemVip.LineWidth,  -(itemVip.LineNum + 1) * fontScale) 
                - Vector2.Scale(vipCalScale,(sprite.pivotOffset - Vector2.up));

            spriteTransform.SetTransOffset(labelTransform.parent, tempPos);
            item.SetVIPParticle(vipLevel);
        }
    }

    private void AddClothEffectTranformTitle(ChatUI_ContentItem item, int lineCount, List<ChatItemTransformTitle> listTransform, float fontScale)
    {
        if (item == null)
        {
            Debug.Log("Chat Add VIP Error: item is null");
            return;
        }
        // 24 is the reference font size, so the title is scaled in proportion; a fontScale of 18
        // gives 0.75.
        float scale = fontScale / 24;
        if (item.TransfromTitle != null)
        {
            item.TransfromTitle.gameObject.SetActive(false);
        }
        int count = listTransform.Count;
        for (int i = 0; i < count; ++i)
        {
            ChatItemTransformTitle itemTransform = listTransform[i];
            float width = itemTransform.Width;
            int lineNum = itemTransform.LineNum;
            float lineWidth = itemTransform.LineWidth;
            item.TransfromTitle.gameObject.SetActive(true);
            // Like the VIP badge, there is one title object per item, so with several recorded
            // titles the last one sets its position. x puts the object's centre half the scaled
            // title width past the marker's offset.
            item.TransfromTitle.transform.localPosition = new Vector3(lineWidth + width * scale / 2 + item.ContentLabel.transform.localPosition.x, (lineCount - 1) * fontScale / 2 - lineNum * fontScale, -5);
        }
    }
    private void AddVoice(ChatUI_ContentItem item, int lineCount, List<ChatItemVoice> listVoice, float fontScale, bool needCollider)
    {
        if (item == null)
        {
            Debug.Log("Chat Add Voice Error: item is null");
            return;
        }
        // Also scaled against a 24-pixel font. For example, a 10-second clip at fontScale 18 gets
        // a bar 91 × 0.75 = 68.25 wide and 26 × 0.75 = 19.5 tall.
        float scale = fontScale / 24;
        int count = listVoice.Count;
        for (int i = 0; i < count; ++i)
        {
            ChatItemVoice itemVoice = listVoice[i];
            int lineNum = itemVoice.LineNum;
            float lineWidth = itemVoice.LineWidth;
            string s = itemVoice.Seconds;
            string url = itemVoice.VoiceUrl;
            int second = 0;
            // A seconds string that fails to parse leaves second at 0, which gives the minimum bar
            // width.
            int.TryParse(s, out second); //处理溢出情况，显示最大声音时长
            item.VoiceBg.gameObject.SetActive(true);
            //背景

            item.VoiceBg.cachedTransform.localPosition = new Vector3(lineWidth + GetVoiceBgWidth(second) * scale / 2 + item.ContentLabel.cachedTransform.localPosition.x, (lineCount - 1) * fontScale / 2 - lineNum * fontScale, 0);
            item.VoiceBg.cachedTransform.localScale = new Vector3(GetVoiceBgWidth(second) * scale, 26 * scale, 1);
            item.VoiceBg.pivot = UIWidget.Pivot.Center;

            Vector3 newPos = item.VoiceBg.cachedTransform.localPosition;
            //图标
            float bgPivot = item.VoiceBg.cachedTransform.localScale.x / 2 - item.VoiceSprite.transform.localScale.x;//从bg的左侧开始渲染
            newPos.x -= bgPivot;
            item.VoiceSprite.transform.localPosition = newPos;
            item.VocieAnimation.transform.localPosition = newPos;

            item.SetVoiceInfo(url, second, needCollider);
        }
    }

    /// <summary>
    /// The width grows 2 pixels per second from a base of 71, and durations are capped at 60
    /// seconds. So 10 seconds gives 91, and 90 seconds is clamped to 60, giving 191.
    /// </summary>
    private float GetVoiceBgWidth(int second)
    {
        if (second > 60)
            second = 60;
        return 71 + second * 2;
    }

    /// <summary>
    /// Shows a three-part horn background: a body sprite plus two corner sprites named with the
    /// suffixes "_1" and "_2". The text is then given a white fill and a blue outline.
    /// </summary>
    private void SetHornEffect(ChatUI_ContentItem item,string spritename ,float length,float fontscale,int linecount)
    {
        if (item != null && !String.IsNullOrEmpty(spritename))
        {
            item.HornContentSprite.gameObject.SetActive(true);
            item.HornContent_TL.gameObject.SetActive(true);
            item.HornContent_BR.gameObject.SetActive(true);
            item.HornContentSprite.spriteName = spritename;
            item.HornContent_TL.spriteName = spritename+"_1";
            item.HornContent_BR.spriteName = spritename+"_2";

            Vector3 rectInfo = GlobalFunc.SpriteScale(item.HornContentSprite.atlas, item.HornContentSprite.spriteName);

            // The body is at least as tall as its source sprite. When the text is taller than
            // that, it gets 8 extra pixels of height. For example, three lines at fontScale 18
            // give 54, or 62 with the padding if the sprite is shorter.
            float height = fontscale*linecount;
            if (height <= rectInfo.y)
            {
                height = rectInfo.y;
            }
            else
            {
                height += 8;
            }

            // The body is stretched to the message's measured content length plus 10 pixels.
            item.HornContentSprite.cachedTransform.localScale = new Vector3(length + 10, height, 1);
            item.HornContent_TL.cachedTransform.localScale = GlobalFunc.SpriteScale(item.HornContent_TL.atlas, item.HornContent_TL.spriteName);
            item.HornContent_BR.cachedTransform.localScale = GlobalFunc.SpriteScale(item.HornContent_BR.atlas, item.HornContent_BR.spriteName);

            Vector3 item_1Pos = item.HornContentSprite.cachedTransform.localPosition;
            item_1Pos.x = item.HornSprite.cachedTransform.localPosition.x - 5;
            item_1Pos.y = 0;
            item.HornContentSprite.cachedTransform.localPosition = item_1Pos;

            Vector3 item_2Pos = item_1Pos;
            // The TL corner is centred half its width to the left of the body's x and lowered so
            // its bottom edge lines up with the body's bottom edge.
            item_2Pos.x = item_1Pos.x - item.HornContent_TL.cachedTransform.localScale.x * 0.5f;
            item_2Pos.y = -(item.HornContentSprite.cachedTransform.localScale.y*0.5f - item.HornContent_TL.cachedTransform.localScale.y * 0.5f);
            item.HornContent_TL.cachedTransform.localPosition = item_2Pos;
            
            Vector3 item_3Pos = item_1Pos;
            // The BR corner is centred half its width past body x plus body width, and raised so
            // its top edge lines up with the body's top edge.
            item_3Pos.x = item_1Pos.x + item.HornContentSprite.cachedTransform.localScale.x + item.HornContent_BR.cachedTransform.localScale.x * 0.5f;
            item_3Pos.y =  item.HornContentSprite.cachedTransform.localScale.y*0.5f - item.HornContent_BR.cachedTransform.localScale.y * 0.5f;
            item.HornContent_BR.cachedTransform.localPosition = item_3Pos;

            item.ContentLabel.effectStyle = UILabel.Effect.Outline;
            item.ContentLabel.effectColor = GetColorHelp(0, 5, 217);
            item.ContentLabel.color = Color.white;
        }
        else
        {
            item.HornContentSprite.gameObject.SetActive(false);
            item.ContentLabel.effectStyle = UILabel.Effect.None;
            //文字颜色改变：浅蓝色
            item.ContentLabel.color = GetColorHelp(88, 199, 255);
        }
    }


    /// <summary>
    /// Turns 0–255 channel values into Unity's 0–1 range with full opacity; for example, (0, 5,
    /// 217) becomes about (0, 0.02, 0.85, 1).
    /// </summary>
    private Color GetColorHelp(float r,float g, float b)
    {
       float rPercent = r/255;
       float   gPercent = g/255;
       float   bPercent =b/255;
        return new Color(rPercent,gPercent,bPercent,1);
    }

    /// <summary>
    /// Calls EndVoice on every item currently on screen; pooled items that are hidden are not
    /// touched.
    /// </summary>
    public void StopAllVoice()
    {
        int count = m_UsedList.Count;
        for (int i = 0; i < count; ++i)
        {
            m_UsedList[i].EndVoice();
        }
    }

    public void RefreshSmallWindowList()
    {
        float startPosY = 0;
        RefreshList(PrideLor.Client.Logic.Chat.ChatData.GetSmallWindChats(), startPosY, 4, 260, 18);
    }

    public void RefreshHornWindowList()
    {
        float startPosY = 0;
        RefreshList(PrideLor.Client.Logic.Chat.ChatData.GetSmallWindChatsHorn(), startPosY, 10, 320, 18);
    }

    /// <summary>
    /// Returns the VIP sprite's pixel size for this level, scaled from a 30-pixel reference font to
    /// fontSize. For example, a 60 × 30 sprite at fontSize 24 becomes 48 × 24. z is forced to 1 so
    /// the value can be used directly as a localScale.
    /// </summary>
    private Vector3 GetVipSpriteCalScale(ushort vipLevel, float fontSize)
    {
        if (m_VipAtlas == null && chatItemPrefab != null)
        {
            ChatUI_ContentItem uiContent = chatItemPrefab.GetComponent<ChatUI_ContentItem>();
            if (uiContent != null && uiContent.VIPSprite != null)
            {
                m_VipAtlas = uiContent.VIPSprite.atlas;
            }
        }

        Vector3 scale = GlobalFunc.SpriteScale(m_VipAtlas, PrideLor.Client.Logic.VIP.VIPData.GetVIPSpriteName(true, vipLevel)) * fontSize / 30.0f;
        scale.z = 1.0f;
        return scale;
    }
    /// <summary>
    /// In this class, only BigWindow changes behaviour: it gives each drawn item the friend option
    /// list.
    /// </summary>
    private enum ChatPanelType : byte
    {
        BigWindow,
        HornWindow,
        SmallWindow,
        MyDanceGroup,
    }
}
