/*
 * Routes role-related server messages to the data they change. Each handler casts the message to
 * its expected type and does nothing when the cast fails, then updates the main player or hands
 * the message to the item, head border or photo stores. Gene messages reach only the main player's
 * gene set, through GetPlayer, and messages about other roles are dropped. Signature and
 * constellation replies change local attributes only on success, and a constellation change is
 * also broadcast. None of the handlers is reached until RegistNetMessage has run.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Gene;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// 角色: a failed role creation, the main player's genes, signature and constellation, and a
    /// role's photo info.
    /// </summary>
    public class RoleLogic : BaseLogic
    {
        public RoleLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        /// <summary>
        /// Returns a new instance whose handlers are not connected until RegistNetMessage is called
        /// on it.
        /// </summary>
        public static RoleLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new RoleLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            // The base registrations run first, then this class adds one handler for each message
            // type it serves.
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_CreateRoleFail, OnCreateRoleFail);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AddGeneNew, OnAddGene);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_DelGeneNew, OnDelGene);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ResetGeneNew, OnResetGene);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeSignatureRes, OnChangeSignature);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeConstellationRes, OnChangeConstellation);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SerializeItemInfo, OnSerializeItemInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HeadBorder_InitDataRes, OnHeadBorderInitData);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_HeadBorder_Sync, OnHeadBorderSync);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetPhotoInfoRes, OnGetPhotoInfo);
        }

        /// <summary>
        /// The main player when the gene message is about it; null for any other role.
        /// </summary>
        private static PlayerBase GetPlayer(uint roleID)
        {
            // IsMainPlayer decides from the role id alone, so a gene message for any other role id
            // yields null and its handler returns without a change.
            return CommonLogicData.IsMainPlayer(roleID) ? CommonLogicData.MainPlayer : null;
        }

        private void OnCreateRoleFail(GameMsgBase msg)
        {
            if (msg as GameMsg_S2C_CreateRoleFail != null)
            {
                // Any create-failure reply ends the message wait, and its reason is not read here.
                MsgWaitMgr.StopWaiting();
            }
        }

        private void OnSerializeItemInfo(GameMsgBase msg)
        {
            Network.Item.GameMsg_S2C_SerializeItemInfo res = msg as Network.Item.GameMsg_S2C_SerializeItemInfo;
            if (res != null)
            {
                RoleData.AddItemData(res);
            }
        }

        private void OnAddGene(GameMsgBase msg)
        {
            GameMsg_S2C_AddGene res = msg as GameMsg_S2C_AddGene;
            if (res != null)
            {
                PlayerBase player = GetPlayer(res.m_nRoleID);
                // A main player whose gene set is not built yet gets no update, and the message is
                // not kept for later.
                if (player != null && player.RoleGene != null)
                {
                    player.RoleGene.AddGene(res.m_GeneData);
                }
            }
        }

        private void OnDelGene(GameMsgBase msg)
        {
            GameMsg_S2C_DelGene res = msg as GameMsg_S2C_DelGene;
            if (res != null)
            {
                PlayerBase player = GetPlayer(res.m_nRoleID);
                if (player != null && player.RoleGene != null)
                {
                    player.RoleGene.DelGene(res.m_nGeneID);
                }
            }
        }

        private void OnResetGene(GameMsgBase msg)
        {
            GameMsg_S2C_ResetGene res = msg as GameMsg_S2C_ResetGene;
            if (res != null)
            {
                PlayerBase player = GetPlayer(res.m_nRoleID);
                if (player != null && player.RoleGene != null)
                {
                    player.RoleGene.ResetGene(res.m_nGeneID, res.m_nParam2);
                }
            }
        }

        private void OnChangeSignature(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeSignature res = msg as GameMsg_S2C_ChangeSignature;
            // 0 is success; the stored signature changes only then.
            if (res != null && res.m_nRes == 0 && CommonLogicData.MainPlayer != null)
            {
                // The new text is taken from the reply, so the stored signature is the one the
                // server returned.
                CommonLogicData.MainPlayer.RoleAttr.Signature = res.m_str;
            }
        }

        private void OnChangeConstellation(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeConstellationRes res = msg as GameMsg_S2C_ChangeConstellationRes;
            // m_nRes is compared as a byte against the success value, and any other result leaves
            // the attributes alone.
            if (res != null && res.m_nRes == (byte)ChangeConstellationResult.CHANGECONSTELLATION_SUCCESS && CommonLogicData.MainPlayer != null)
            {
                PlayerAttr attr = CommonLogicData.MainPlayer.RoleAttr;
                attr.Constellation = res.m_constellation;
                // The constellation can be changed once (CHANGECONSTELLATION_CANNOT_CHANGE after).
                attr.IsCanChangeXingzuo = false;
                // The broadcast comes after both attributes are set, so listeners read the new
                // constellation and the closed change flag.
                Messenger.Broadcast(LogicEvent.CONSTELLATION_CHANGED);
            }
        }

        private void OnHeadBorderInitData(GameMsgBase msg)
        {
            GameMsg_S2C_HeadBorder_InitDataRes res = msg as GameMsg_S2C_HeadBorder_InitDataRes;
            if (res != null)
            {
                // The init reply goes to InitData and later single changes go to SyncHeadBorder,
                // both on the shared HeadBorderData.
                HeadBorder.HeadBorderData.InitData(res);
            }
        }

        /// <summary>
        /// A role's photo info: the photos of that role waiting for it show, with its gene's ugly
        /// photo and its head border.
        /// </summary>
        private void OnGetPhotoInfo(GameMsgBase msg)
        {
            GameMsg_S2C_GetPhotoInfoRes res = msg as GameMsg_S2C_GetPhotoInfoRes;
            if (res != null)
            {
                GlobUIPhotoManager.UnRegisterPhoto(res.m_nRoleId, res.m_nGeneId, res.m_nHeadBorderID);
            }
        }

        private void OnHeadBorderSync(GameMsgBase msg)
        {
            GameMsg_S2C_HeadBoder_Sync res = msg as GameMsg_S2C_HeadBoder_Sync;
            if (res != null)
            {
                HeadBorder.HeadBorderData.SyncHeadBorder(res);
            }
        }
    }
}
