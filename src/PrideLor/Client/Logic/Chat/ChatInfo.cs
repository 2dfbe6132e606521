/*
 * Holds one chat line: sender, receiver, channel, raw text and display flags, plus cached shown
 * text that has newlines removed and denied words filtered. For the Current channel the stored
 * skin value packs two bytes that SkinId and TxtColor read apart. VIP markers are kept as a
 * distinct list of strings that NeedShowVIP matches exactly.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Chat;

namespace PrideLor.Client.Logic.Chat
{
    public class ChatInfo
    {
        public ChatChannel Channel;
        public uint SendRoleId;
        public string SendRoleName;
        public uint RecRoleId;
        public string RecRoleName;
        public string Txt;
        public string PrefixTxt; //前缀
        public Sex_Type ClickSex;
        public byte ExtraType; //0正常1舞团公告2系统信息
        public bool m_bIsVIP;
        public ushort m_nVIPLevel;
        public bool m_nIsVoice;
        public ushort m_TitleID = 0;

        private short m_nSkinId; //高位技能字体颜色，低位技能皮肤id

        /// <summary>
        /// For the Current channel the high byte is returned as the skin and the low byte by
        /// TxtColor, e.g. 0x0302 gives skin 3 and colour 2; other channels return the raw value.
        /// The setter stores the value unpacked.
        /// </summary>
        public short SkinId
        {
            get
            {
                if (Channel == ChatChannel.Current)
                {
                    return (short) ((m_nSkinId >> 8) & 0xFF);
                }
                else
                {
                    return m_nSkinId;
                }
            }

            set { m_nSkinId = value; }
        }

        public short TxtColor
        {
            get
            {
                if (Channel == ChatChannel.Current)
                {
                    return (short) (m_nSkinId & 0xFF);
                }
                else
                {
                    return 0;
                }
            }
        }

        // 公告类型,服务靠公告类型索引字典,做优先级判定
        public ushort m_AnncounceType;

        // 喜报显示风格
        public HorseRaceSkin m_SkinType;

        // 预缓存ShowTxt
        private string m_PrefixShowTxt;
        private string m_NormalShowTxt;

        // 缓存VIP
        private List<string> mVIPTxtList = new List<string>();
        public int m_VipIndex = -1;

        /// <summary>
        /// Ignores a string already present, so the list holds each marker once.
        /// </summary>
        public void AddShowVIPTxt(string vipTxt)
        {
            if (!mVIPTxtList.Contains(vipTxt))
            {
                mVIPTxtList.Add(vipTxt);
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the stored markers; null or empty text is never a
        /// match.
        /// </summary>
        public bool NeedShowVIP(string txt)
        {
            if (string.IsNullOrEmpty(txt))
            {
                return false;
            }

            var iCount = mVIPTxtList.Count;
            for (var i = 0; i < iCount; i++)
            {
                if (txt.Equals(mVIPTxtList[i]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 先去屏蔽后去空白
        /// </summary>
        public string GetShowTxt(bool needPrefix)
        {
            if (needPrefix)
            {
                // Any non-empty Txt rebuilds the cache on every call, so the prefixed text follows
                // PrefixTxt changes. With Txt null or empty, only PrefixTxt is shown.
                if ((string.IsNullOrEmpty(m_PrefixShowTxt) && !string.IsNullOrEmpty(PrefixTxt)) ||
                    !string.IsNullOrEmpty(Txt))
                {
                    m_PrefixShowTxt = PrefixTxt + (string.IsNullOrEmpty(Txt) ? string.Empty :
                        CChatDenyMgr.FilterChatDeny(Txt.Replace("\n", string.Empty)));
                }

                return m_PrefixShowTxt;
            }
            else
            {
                // Filled once on the first call with non-empty Txt; later changes to Txt are not
                // reflected, and null or empty Txt returns null until then.
                if (string.IsNullOrEmpty(m_NormalShowTxt) && !string.IsNullOrEmpty(Txt))
                {
                    m_NormalShowTxt = CChatDenyMgr.FilterChatDeny(Txt.Replace("\n", string.Empty));
                }

                return m_NormalShowTxt;
            }
        }

        /// <summary>
        /// 使用指定前缀
        /// </summary>
        public string GetShowTxt(string prefix)
        {
            // Filters on every call with no caching; Txt must not be null, since Replace on null
            // throws.
            return prefix + CChatDenyMgr.FilterChatDeny(Txt.Replace("\n", string.Empty));
        }

    }
}
