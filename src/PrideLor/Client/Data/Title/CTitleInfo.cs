/*
 * Describes one player title row and the two icons it shows. CTitleInfo.Load reads the fields in a
 * fixed order, and each IconStruct reads its own flag and name in the middle of that sequence, so
 * the reads here must match the data file exactly. HasGet is not read from the file and starts at
 * 0.
 */
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Title
{
    public class IconStruct
    {
        public int m_nFlag;
        public string m_strName;

        public IconStruct()
        {

        }

        public bool Load(ref XQFileStream file)
        {
            m_nFlag = file.ReadInt();
            m_strName = file.ReadString();
            return true;
        }

        public TitleResFrom GetFlagType
        {
            get
            {
                // Only flag 1 means an atlas sprite; any other value, such as 0 or 2, is treated
                // as a particle resource.
                if (m_nFlag == 1)
                {
                    return TitleResFrom.FromAtlas;
                }

                return TitleResFrom.FormParticle;
            }
        }
    }

    public class CTitleInfo : IStaticDataBase
    {
        /// <summary>
        /// 读取 称号信息
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public bool Load(XQFileStream file)
        {
            m_nId = file.ReadUInt();
            m_strName = file.ReadString();
            m_nRare = file.ReadShort();
            m_strContent = file.ReadString();
            // The table stores line breaks as the two characters "#n"; for example "A#nB" becomes
            // two lines.
            m_strContent = m_strContent.Replace("#n" , "\n");
            // The UI icon is read before the room icon; swapping them would shift every later
            // field.
            m_UIIconName = new IconStruct();
            m_UIIconName.Load(ref file);

            m_RoomIconName = new IconStruct();
            m_RoomIconName.Load(ref file);
            m_TitleEffectWidth = file.ReadShort();
            m_nTabID = file.ReadUShort();

            return true;
        }

        /// <summary>
        /// 称号的 get statue
        /// </summary>
        public int HasGet { get; set; }
        // 称号 ID
        public uint m_nId;
        // 称号名称
        public string m_strName = string.Empty;
        // 称号稀有度
        public short m_nRare;
        // 称号描述信息
        public string m_strContent = string.Empty;

        /// <summary>
        /// sun state 静态属性
        /// </summary>
        public IconStruct m_UIIconName;
        /// <summary>
        /// in dance room 静态属性
        /// </summary>
        public IconStruct m_RoomIconName;

        /// <summary>
        /// 称号效果图宽度
        /// </summary>
        public short m_TitleEffectWidth;

        /// <summary>
        /// 标签ID
        /// </summary>
        public ushort m_nTabID;

        public uint ID
        {
            get { return m_nId; }
        }
    }
}
