/*
 * Holds one gene record and decodes it from the buffer in field order: id, type, two ints, a
 * prefixed string.
 */
using System;

using PrideLor.Client.Common;


namespace PrideLor.Client.Network.Gene
{
   public class GeneData : ICloneable
    {
        public ushort nGeneID = 0;
        public byte nType = 0;
        public int nParam1 = 0;
        public int nParam2 = 0;
	    public String strCmdParam = string.Empty;
	
        /// <summary>
        /// Copies every field into a new GeneData. The string reference is shared, but strings are
        /// immutable, so later changes to one copy cannot affect the other.
        /// </summary>
        public object Clone()
        {
            GeneData msg = new GeneData();
            msg.nGeneID = nGeneID;
            msg.nType = nType;
            msg.nParam1 = nParam1;
            msg.nParam2 = nParam2;
            msg.strCmdParam = strCmdParam;
            return msg;
        }

      public void doDecode(NetReadBuffer DataIn)
        {
            nGeneID = DataIn.GetUShort();
            nType = DataIn.GetByte();
            nParam1 = DataIn.GetInt();
            nParam2 = DataIn.GetInt();
            strCmdParam = DataIn.GetPerfixString();
        }
    }
}
