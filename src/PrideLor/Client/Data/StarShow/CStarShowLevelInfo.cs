/*
 * Reads one star level row: a level byte, an honour string, an unlock-pose byte, then one
 * announcement entry per announcement type. Each entry comes from a CStarShowLevelAnnInfo whose
 * layout depends on the type passed to its constructor.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    /// <summary>
    /// One announcement entry for a level. Its type must be set through the constructor before
    /// Load, because the type decides how many bytes Load reads.
    /// </summary>
    public class CStarShowLevelAnnInfo : IXQFileLoadable
    {
        public CStarShowLevelAnnInfo(StarShowAnnType t)
        {
            type=t;
        }
        public StarShowAnnType type { get; private set; }

        public byte AnnLevel { get; private set; }
        public int RareRate { get; private set; }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                // International entries have no level byte in the stream; for them AnnLevel stays
                // 0 and only RareRate is read.
                if (type != StarShowAnnType.International)
                {
                    AnnLevel = file.ReadByte();
                }
                RareRate = file.ReadInt();
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// The level byte serves as both ID and Level.
    /// </summary>
    public class CStarShowLevelInfo : IStaticDataBase, IXQFileLoadable
    {
        private byte m_nLevel;
        private string m_StrHonour;
        private byte m_nUnLockPose;
        private Dictionary<StarShowAnnType, CStarShowLevelAnnInfo> m_AnnInfoDic;

        public CStarShowLevelInfo()
            : base()
        { }

        public uint ID
        {
            get { return m_nLevel; }
        }

        public byte Level
        {
            get { return m_nLevel; }
        }

        public string Honour
        {
            get { return m_StrHonour; }
        }

        public byte UnLockPose
        {
            get { return m_nUnLockPose; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                this.m_nLevel = file.ReadByte();
                this.m_StrHonour = file.ReadString();
                this.m_nUnLockPose = file.ReadByte();

                m_AnnInfoDic = new Dictionary<StarShowAnnType, CStarShowLevelAnnInfo>();
                CStarShowLevelAnnInfo tempInfo = null;
                // Reads one entry for each enum value from Normal up to numeric value 3, in
                // ascending numeric order. The file must store the entries in that same order.
                for (StarShowAnnType i = StarShowAnnType.Normal; (byte)i < 4; i++)
                {
                    tempInfo = new CStarShowLevelAnnInfo(i);
                    tempInfo.Load(file);

                    // Each loop value is distinct, so this guard only matters if the enum steps
                    // repeated a key.
                    if (!m_AnnInfoDic.ContainsKey(i))
                    {
                        m_AnnInfoDic.Add(i, tempInfo);
                    }
                }

                return true;
            }

            return false;
        }

        public CStarShowLevelAnnInfo GetAnnInfo(StarShowAnnType type)
        {
            // Returns null before Load or for a type with no entry.
            if (m_AnnInfoDic != null && m_AnnInfoDic.ContainsKey(type))
            {
                return m_AnnInfoDic[type];
            }
            return null;
        }
    }

}
