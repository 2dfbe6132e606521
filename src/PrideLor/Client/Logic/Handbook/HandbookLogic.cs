/*
 * Registers a handler for the costume-table reply and forwards each part's list and end flag to
 * HandbookData, which merges the parts and marks the table complete on the last one.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Handbook;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// Collects the handbook's costume table, sent in parts, into HandbookData.
    /// </summary>
    public class HandbookLogic : BaseLogic
    {
        public HandbookLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static HandbookLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new HandbookLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();

            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestHandbookCostumeInfo, OnRequestHandbookCostumeInfo);
        }

        private void OnRequestHandbookCostumeInfo(GameMsgBase msg)
        {
            GameMsg_S2C_RequestHandbookCostumeInfo res = msg as GameMsg_S2C_RequestHandbookCostumeInfo;
            if (res != null)
            {
                // HandbookData merges the entries of every part, the last included, before it sets
                // the flag, so readers that wait for HasGetHandbookInfo see the full table.
                HandbookData.AddHandbookInfo(res.mListHandbookMsgInfo, res.m_IsEnd);
            }
        }
    }
}
