/*
 * Builds a child CG scene with the main player and, unless the CG type is SongZou or there is no
 * couple, the couple partner. Awake takes the ChildCGBehaviour and its CG type, and the stand
 * points of the current scene. Start registers a handler that stores the person-info reply in
 * m_CoupleInfo. IEPlayerEnterScene requests the couple's info and places a copy of the main
 * player. It then polls until the reply arrives, builds the partner, hides the main player and
 * marks the behaviour ready. OnDestroyScene destroys the created players, picks a return tip by CG
 * type and switches back to the world.
 */
using System.Security;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Model;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Network.Wedding;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Logic.Itembag;

public class ChildCGScene : IScenceType
{

    /// <summary>
    /// Awake has already run, so the reply to the request sent in IEPlayerEnterScene reaches
    /// OnGetPersonInfoResult through this registration.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetPersonInfoResult, OnGetPersonInfoResult); ;
    }

    void OnDestroy()
    {
        ChildData.IsInCG = false;
    }

    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        IEnumerator itor = null;
        Sex_Type standSex = Sex_Type.None;
        Transform standTrans = null;
        PlayerBase standPlayer = null;

        uint coupleRoleId = CoupleData.CoupleRoleId;
        if (coupleRoleId <= 0)
        {
            Debug.LogError("ChildCGScene.Awake m_CoupleRoleId must larger than 0");
        }
        // When non-zero, GetStandSexType ignores real sex: the role whose id equals it takes the
        // Female stand and any other role takes the Male stand.
        uint smallId = CoupleData.SmallRoleId;

        // Only in this case is the request sent and the wait for m_CoupleInfo done later.
        bool isShowCouple = !IsShowMainPlayerOnly && coupleRoleId != 0;
        if (isShowCouple)
        {
            MsgSender.SendMsg<GameMsg_C2S_GetPersonInfo>(delegate(GameMsg_C2S_GetPersonInfo msg)
                {
                    if (msg != null)
                    {
                        msg.m_RoleID = coupleRoleId;
                    }
                });
        }

        // Example: with smallId 0 the main player's own sex picks the stand; if smallId equals the
        // main player's ID it picks Female, otherwise Male; with no couple it is always Male.
        standSex = isShowCouple ? GetStandSexType(CommonLogic.GetMainPlayerSexType(), CommonLogicData.MainPlayerID, smallId) : Sex_Type.Male;
        standTrans = GetStandTrans(standSex);
        if (standTrans != null)
        {
            // The main player is copied onto the stand object, and the copy's RoleGene is cleared.
            standPlayer = PlayerManager.CopyLogic(CommonLogicData.MainPlayer, standTrans.gameObject);
            if (standPlayer != null)
            {
                standPlayer.RoleGene = null;
            }
            itor = ShowPlayer(standPlayer, standSex);;
            // Each nested step's Current is passed on, so any wait object it yields reaches
            // whoever drives this coroutine.
            while (itor.MoveNext()) { yield return itor.Current; }
        }
        if (isShowCouple)
        {
            // Polls once per frame until OnGetPersonInfoResult stores the reply.
            while (m_CoupleInfo == null) { yield return null; }

            // Uses the same smallId rule, so when smallId matches one of the two roles they land
            // on different stands.
            standSex = GetStandSexType((Sex_Type)m_CoupleInfo.m_cSex, m_CoupleInfo.m_nRoleId, smallId);
            standTrans = GetStandTrans(standSex);
            if (standTrans != null)
            {
                BriefAttr attr = new BriefAttr();
                attr.m_strRoleName = m_CoupleInfo.m_roleName;
                attr.m_bIsBoy = (m_CoupleInfo.m_cSex == (byte)Sex_Type.Male);
                attr.m_nSkinColor = m_CoupleInfo.m_cSkin;
                attr.m_nRoleID = m_CoupleInfo.m_nRoleId;
                // The partner is built from the reply's name, sex, skin, role id and item packet,
                // and marked IgnoreSync.
                standPlayer = PlayerManager.CreateLogic(standTrans.gameObject, attr, true, m_CoupleInfo.m_ItemPacket);
                standPlayer.IgnoreSync = true;
                itor = ShowPlayer(standPlayer, standSex);
                while (itor.MoveNext()) { yield return itor.Current; }
            }
        }

        // Runs only after every stand player has been shown; IsReadyShow then lets the behaviour
        // go on.
        CommonLogicData.MainPlayer.IsToShow = false;
        m_ChildCGBehaviour.IsReadyShow = true;
    }

    private IEnumerator ShowPlayer(PlayerBase standPlayer, Sex_Type standSex)
    {
        IEnumerator itor = null;
        if (standPlayer != null)
        {
            if (m_ChildCGBehaviour != null)
            {
                // The behaviour gets the body and the stand sex as a byte before physics is
                // created.
                m_ChildCGBehaviour.AddPlayer(standPlayer.RoleBody, (byte)standSex);
            }

            itor = standPlayer.CreatePhysics(true, PhysicsType.Player);
            while (itor.MoveNext()) { yield return itor.Current; }

            // Scale is reset after physics creation, and the style set is WeddingIn, the same
            // value as SCENE_STYLE.
            standPlayer.cachedTransform.localScale = Vector3.one;
            standPlayer.CurrentStyle = PlayerStyleType.WeddingIn;

            // Tracking the player in m_PlayerList lets DestroyAllPlayers remove it on exit.
            AddToList(standPlayer);
        }
    }

    public void OnDestroyScene()
    {
        // Started on MainCoroutine.mainCoroutine rather than on this component, so the destruction
        // does not rely on this component's own coroutines.
        MainCoroutine.mainCoroutine.StartCoroutine(DestroyAllPlayers());

        BackToWorldData data = new BackToWorldData();
        if (m_CurCGType == CGType.XinYuan)
        {
            data.m_strTips = SystemTips.GetTipsContent("ReceiveUseeXingyuanRes");
        }
        else if (m_CurCGType == CGType.XuYuanXing)
        {
            if (ChildData.CanGetXinYuan)
            {
                data.m_strTips = SystemTips.GetTipsContent("ReceiveUseeXYXRes");
                // Consumed once: later exits of this type fall to the _Other tip.
                ChildData.CanGetXinYuan = false;

                CItemBase wishCard = new CItemBase();
                CItemBase wishLetter = new CItemBase();
                PlayerBase player = CommonLogicData.MainPlayer;
                if (player != null && player.RoleItem != null)
                {
                    // Wish card and letter are looked up by item type; each one found is recorded
                    // as a new item, and the record is saved.
                    wishCard = player.RoleItem.GetItemByType(ChildData.WishCardID);
                    wishLetter = player.RoleItem.GetItemByType(ChildData.WishLetterID);
                }
                if (wishCard != null)
                {
                    ItemBagData.mItemBagNewItem.AddItem((Item_Column)wishCard.m_nColumn, wishCard.m_nIndex);
                    ItemBagData.mItemBagNewItem.Save();
                }

                if (wishLetter != null)
                {
                    ItemBagData.mItemBagNewItem.AddItem((Item_Column)wishLetter.m_nColumn, wishLetter.m_nIndex);
                    ItemBagData.mItemBagNewItem.Save();
                }
            }
            else
            {
                data.m_strTips = SystemTips.GetTipsContent("ReceiveUseeXYXRes_Other");
            }
        }

        // The chosen tip travels with the BackToWorldData into the world switch.
        SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, data));
    }

    #region private method

    private void OnGetPersonInfoResult(GameMsgBase Msg)
    {
        GameMsg_S2C_GetPersonInfoResult serverMsg = Msg as GameMsg_S2C_GetPersonInfoResult;
        if (serverMsg != null)
        {
            m_CoupleInfo = serverMsg.personInfo;
        }
    }

    private Transform GetStandTrans(Sex_Type sex)
    {
        // The numeric value of the sex indexes the stands; a missing array or an out-of-range
        // index gives null, and the caller then skips that player.
        int index = (byte)sex;
        return m_TransStands != null && index < m_TransStands.Length ? m_TransStands[index] : null;
    }

    private Sex_Type GetStandSexType(Sex_Type sex, uint roleId, uint smallId)
    {
        return smallId > 0 ? (smallId == roleId ? Sex_Type.Female : Sex_Type.Male) : sex;
    }

    private IEnumerator DestroyAllPlayers()
    {
        List<PlayerBase> playerList = m_PlayerList;
        PlayerBase playBase = null;
        {
            IEnumerator itor = null;
            // Walks from the end so RemoveAt(i) never shifts unvisited entries; the bound check on
            // each step allows for the list shrinking during yields.
            int i = (m_PlayerList != null ? m_PlayerList.Count : 0) - 1;
            while (i >= 0)
            {
                playBase = playerList != null && i < playerList.Count ? playerList[i] : null;
                if (playBase != null)
                {
                    playerList.RemoveAt(i);
                    itor = playBase.DestroyPlayer();
                    while (itor.MoveNext()) { yield return itor.Current; }
                }
                --i;
            }
        }
    }

    private void AddToList(PlayerBase player)
    {
        if (m_PlayerList == null)
        {
            m_PlayerList = new List<PlayerBase>();
        }
        m_PlayerList.Add(player);
    }
    #endregion

    #region private value

    private const PlayerStyleType SCENE_STYLE = PlayerStyleType.WeddingIn;
    private SceneBehaviourBase m_SceneBehaviour = null;
    private CGType m_CurCGType;
    /// <summary>
    /// Filled by the network handler and polled by IEPlayerEnterScene.
    /// </summary>
    private PersonInfo m_CoupleInfo;
    /// <summary>
    /// Stand points of group 0, indexed by sex value.
    /// </summary>
    private Transform[] m_TransStands = null;
    private List<PlayerBase> m_PlayerList = null;
    private ChildCGBehaviour m_ChildCGBehaviour = null;
    #endregion

    #region private property
    /// <summary>
    /// 是否只显示者主角
    /// </summary>
    private bool IsShowMainPlayerOnly
    {
        get
        {
            // SongZou is the only type that shows the main player alone.
            return m_CurCGType == CGType.SongZou;
        }
    }
    #endregion

    #region private unity
    private void Awake()
    {
        m_ChildCGBehaviour = GetComponent<ChildCGBehaviour>();
        // The CG type is read once here and decides both couple display and the exit tip.
        m_CurCGType = m_ChildCGBehaviour.CurCGType;

        m_SceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
        if (m_SceneBehaviour != null)
        {
            // Group 0 supplies the transforms that GetStandTrans indexes.
            m_TransStands = m_SceneBehaviour.GetStandPlayerPositions(0);
        }
        else
        {
            Debug.LogError("ChildCGScene.Awake m_SceneBehaviour can not be null");
        }
    }
    #endregion
}
