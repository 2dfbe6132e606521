/*
 * Holds one announcement row read from an XQFileStream: a ushort id, a type byte, a level byte, a
 * title and a content string, in that order.
 */
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowAnnounceInfo : IStaticDataBase, IXQFileLoadable
    {
        private ushort m_nId;
        private StarShowAnnType m_Type;
        private byte m_nLevel;
        private string m_StrTitle;
        private string m_StrContent;

        public CStarShowAnnounceInfo() : base()
        {
        }

        public uint ID
	    {
            // The ushort id is widened to uint, so IDs range from 0 to 65535.
            get { return m_nId; }
	    }

        public byte Level
        {
            get { return m_nLevel; }
        }

        public String Title
        {
            get { return m_StrTitle; }
        }

        public String Content
        {
            get { return m_StrContent; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                // The read order must match the file; a wrong order would garble every field that
                // follows.
                m_nId = file.ReadUShort();
                m_Type = (StarShowAnnType)file.ReadByte();
                m_nLevel = file.ReadByte();
                m_StrTitle = file.ReadString();
                m_StrContent = file.ReadString();
                
                return true;
            }

            return false;
        }

    }

}
