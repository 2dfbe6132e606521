/*
 * Gathers the content of one chat cell: either text lines or a single big emotion that replaces
 * them, plus positioned extras such as motions, VIP badges, voice clips and title entries. Each
 * extra is tagged with the line number and line width it sits on. The Add methods append in call
 * order, RealText joins the lines with newlines on demand, and HornInfo and VIPInfo return the
 * first non-null entry of their lists. The smaller classes below are plain records built by those
 * Add methods.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Common
{
    #region 聊天格子内容

    public class ChatItemContent
    {

        //单行内容
        public List<string> m_ContentList;

        public List<ChatItemMotion> ListMotion = new List<ChatItemMotion>();
        public List<ChatItemVIP> ListVip = new List<ChatItemVIP>();
        public List<ChatItemVoice> ListVoice = new List<ChatItemVoice>();
        public List<ChatItemTransformTitle> ListTransformTitle = new List<ChatItemTransformTitle>();
        #region 属性

        /// <summary>
        /// Returns null when the list is null, empty or holds only nulls.
        /// </summary>
        public ChatItemTransformTitle HornInfo
        {
            get
            {
                if (null != ListTransformTitle)
                {
                    for (int i = 0; i < ListTransformTitle.Count; ++i)
                    {
                        if (ListTransformTitle[i] != null)
                        {
                            return ListTransformTitle[i];
                        }
                    }
                }

                return null;
            }
        }

        //显示VIP的数据
        public ChatItemVIP VIPInfo
        {
            // Uses the same first-non-null search as HornInfo, over ListVip.
            get
            {
                if (null != ListVip)
                {
                    for (int i = 0; i < ListVip.Count; i++)
                    {
                        if (ListVip[i] != null)
                        {
                            return ListVip[i];
                        }
                    }
                }
                return null;
            }
        }

        //内容大小
        public Vector2 ContentSize
        {
            get { return m_ContentSize; }
            set { m_ContentSize = value; }
        }
        public short BigEmotion
        {
            get { return m_BigEmotion; }
            // A positive value drops the text lines, so only the emotion remains.
            set { m_BigEmotion = value; if (m_BigEmotion > 0) { m_ContentList = null; } }
        }

        public string RealText
        {
            get
            {
                // The text is built on the first read that finds lines and then kept, and
                // AddContent does not clear it, so lines added later are left out. For example,
                // lines "hi" and "there" give one string with a newline between them.
                if (null == m_CacheText && null != m_ContentList)
                {
                    m_CacheText = string.Join("\n", m_ContentList.ToArray());
                }

                return m_CacheText;
            }
        }
        #endregion

        #region 公共方法

        public void AddContent(string content)
        {
            // Any nonzero BigEmotion, negative included, makes this call do nothing. The list is
            // created on the first accepted line.
            if (0 == m_BigEmotion)
            {
                if (null == m_ContentList)
                {
                    m_ContentList = new List<string>();
                }

                m_ContentList.Add(content);
            }
        }

        /// <summary>
        /// Each Add method wraps its arguments in a new record and appends it, without duplicate or
        /// range checks.
        /// </summary>
        public void AddMotion(short motionID, int lineNum, float lineWidth)
        {
            ListMotion.Add(new ChatItemMotion(motionID, lineNum, lineWidth));
        }

        //添加VIP
        public void AddVIP(ushort vipLevel, int lineNum, float lineWidth, Vector2 offset)
        {
            ListVip.Add(new ChatItemVIP(vipLevel, lineNum, lineWidth, offset));
        }

        public void AddVoice(float voiceWidth, int lineNum, float lineWidth, Vector2 offset, string seconds, string voiceUrl)
        {
            ListVoice.Add(new ChatItemVoice(voiceWidth, lineNum, lineWidth, offset, seconds, voiceUrl));
        }

        public void AddTransformTitle(uint width, int lineNum, float lineWidth, Vector2 offset)
        {
            ListTransformTitle.Add(new ChatItemTransformTitle(width, lineNum, lineWidth, offset));
        }

        #endregion




        #region 变量

        private Vector2 m_ContentSize = Vector2.zero;

        private short m_BigEmotion;

        private string m_CacheText;

        private string m_PrefixTxt;

        #endregion

    }

    /// <summary>
    /// Plain record of a motion id with the line number and line width it is placed on.
    /// </summary>
    public class ChatItemMotion
    {

        public short MotionID;
        public int LineNum;
        public float LineWidth;

        public ChatItemMotion(short motionID, int lineNum, float lineWidth)
        {
            MotionID = motionID;
            LineNum = lineNum;
            LineWidth = lineWidth;
        }
    }

    public class ChatItemVIP
    {
        public ushort VIPLevel;
        public int LineNum;
        public float LineWidth;
        public Vector2 Offset { get; private set; }

        /// <summary>
        /// Offset has a private setter, so only this constructor assigns it.
        /// </summary>
        public ChatItemVIP(ushort vipLevel, int lineNum, float lineWidth, Vector2 offset)
        {
            VIPLevel = vipLevel;
            LineNum = lineNum;
            LineWidth = lineWidth;
            Offset = offset;
        }


    }

    public class ChatItemVoice
    {

        public int LineNum;
        public float LineWidth;
        public string Seconds;
        public string VoiceUrl;
        public float VoiceWidth { get; private set; }

        public Vector2 Offset { get; private set; }

        /// <summary>
        /// Also keeps the clip width, the seconds label as text and the URL. VoiceWidth and Offset
        /// can only be set here.
        /// </summary>
        public ChatItemVoice(float voiceWidth, int lineNum, float lineWidth, Vector2 offset, string seconds, string voiceUrl)
        {
            VoiceWidth = voiceWidth;
            LineNum = lineNum;

            LineWidth = lineWidth;

            Seconds = seconds;

            VoiceUrl = voiceUrl;

            Offset = offset;
        }

    }
    #endregion
}
