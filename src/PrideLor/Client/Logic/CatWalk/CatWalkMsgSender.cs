using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Logic.CatWalk
{
    /// <summary>
    /// The catwalk requests the screens send: the saved outfit, saving a new one, and entering the
    /// show again.
    /// </summary>
    public static class CatWalkMsgSender
    {
        public static void SendLastClothGroup()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_TShow_GetSavedCloth());
        }

        public static void SendChangeClothGroup(Dictionary<ItemCloth_Type, uint> clothGroup)
        {
            GameMsg_C2S_TShow_SaveClothRes msg = new GameMsg_C2S_TShow_SaveClothRes();
            msg.m_ClothGroup = clothGroup;
            NetworkMgr.SendMsg(msg);
        }

        public static void SendRequestTShow()
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_TShow_Enter());
        }
    }
}
