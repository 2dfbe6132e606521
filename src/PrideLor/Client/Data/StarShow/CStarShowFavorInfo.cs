/*
 * Holds one favor level row: the favor byte that serves as ID, a description and a list of action
 * ids read from a counted byte list.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.StarShow
{
    public class CStarShowFavorInfo : IStaticDataBase, IXQFileLoadable
    {
        private byte m_nFavor;
        private string m_StrDescription;
        private List<byte> m_GreedArr;

        public CStarShowFavorInfo()
            : base()
        { }

        public uint ID
        {
            get { return m_nFavor; }
        }

        public string Description
        {
            get { return m_StrDescription; }
        }

        public List<byte> GreedArr
        {
            get { return m_GreedArr; }
        }

        public bool Load(XQFileStream file)
        {
            if (file != null && file.IsOpen())
            {
                this.m_nFavor = file.ReadByte();
                this.m_StrDescription = file.ReadString();
                ushort typeNum = file.ReadUShort();
                byte actionId = 0;
                m_GreedArr = new List<byte>();
                for (ushort i = 0; i < typeNum; i++)
                {
                    actionId = file.ReadByte();

                    // Zero ids and repeated ids are skipped, but every byte is still read. For
                    // example, the stored bytes 3, 0, 3, 5 give the list [3, 5].
                    if (actionId > 0 && !m_GreedArr.Contains(actionId))
                    {
                        m_GreedArr.Add(actionId);
                    }
                }

                return true;
            }

            return false;
        }
    }

}
