/*
 * Decodes a counted list of CHandbookMsgInfo records into a list created with the instance, then
 * one trailing bool.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Handbook
{
    public class GameMsg_S2C_RequestHandbookCostumeInfo : GameMsgBase
    {
        public bool m_IsEnd;
        public List<CHandbookMsgInfo> mListHandbookMsgInfo = new List<CHandbookMsgInfo>();
         public GameMsg_S2C_RequestHandbookCostumeInfo():
             base(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo)
         {

         }

         public override bool doDecode(NetReadBuffer DataIn)
         {
            ushort listCount = DataIn.GetUShort();
            for(int i = 0;i<listCount;i++)
            {
                CHandbookMsgInfo handbookInfo = new CHandbookMsgInfo();
                handbookInfo.doDecode(DataIn);
                mListHandbookMsgInfo.Add(handbookInfo);
            }

            // The bool follows the last record, so it can only be read correctly once every record
            // has consumed its four uints.
            m_IsEnd = DataIn.GetBool();
             return true;
         }

         static public GameMsgBase CreateMsg()
         {
             return new GameMsg_S2C_RequestHandbookCostumeInfo();
         }
    }
}
