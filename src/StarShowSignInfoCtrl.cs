/*
 * Shows a star-show entry panel with its theme, rank and score, plus a dressed 3D preview of the
 * main player. Show fills the labels, stores the cloth list and restarts the ShowCloths coroutine.
 * That coroutine builds the preview player once, dresses it item by item through LoadBodyPartAsync
 * and passes it to m_PlayerShow for display. The coroutine and the click handlers share the
 * player, the cloth list and the theme, so OnClickBack stops the coroutine before destroying the
 * player. A successful save-cloth reply from the server is answered by sending the sign-up
 * message.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.StarShow;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Common;
using UnityEngine;

public class StarShowSignInfoCtrl : NetMonoBehaviour
{
    [SerializeField]
    private UILabel m_LblTopic;
    [SerializeField]
    private UINumLabel m_NumRank;
    [SerializeField]
    private UINumLabel m_NumScore;
    [SerializeField]
    private UIPlayerShow m_PlayerShow;
    [SerializeField]
    private GameObject m_GoLoading;

    private string m_StrTheme;
    private PlayerBase m_Player;
    private CItemInfoManager m_ItemDataMgr;
    private List<ClothGroupItemInfo> m_ClothList;

    private void Start()
    {
        // Registers OnSaveClothRes so that a save-cloth reply from the server can lead on to the
        // sign-up request.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SaveClothRes, OnSaveClothRes);
    }

    public void Show(string strTheme, int nRank, int nScore, List<ClothGroupItemInfo> clothList)
    {
        m_ItemDataMgr = StaticData.ItemDataMgr;
        this.gameObject.SetActive(true);
        m_StrTheme = strTheme;

        if (m_LblTopic != null) { m_LblTopic.text = strTheme; }
        if (m_NumRank != null) { m_NumRank.SetNumValue(nRank); }
        if (m_NumScore != null) { m_NumScore.SetNumValue(nScore); }

        m_ClothList = clothList;
        // Stopping by name first makes a second Show call restart dressing from the new list
        // instead of running two dressing coroutines over one player. The string form matters
        // because StopCoroutine by name only stops coroutines that were started by name.
        StopCoroutine("ShowCloths");
        StartCoroutine("ShowCloths");
    }

    private IEnumerator ShowCloths()
    {
        // The preview player is built only once and reused across Show calls. Its brief attributes
        // copy name, sex and skin color from the main player, or keep their defaults when there is
        // no main player.
        if (m_Player == null)
        {
            ShowPlayerLoading(true);

            BriefAttr attr = new BriefAttr();
            PlayerAttr mainAttr = CommonLogic.GetMainPlayerAttr();
            if (mainAttr != null)
            {
                attr.m_strRoleName = mainAttr.RoleName;
                attr.m_bIsBoy = mainAttr.IsBoy;
                attr.m_nSkinColor = mainAttr.SkinColor;
            }
            m_Player = PlayerManager.CreateLogic(attr, true, null, null, false);
        }

        if (m_Player != null)
        {
            IEnumerator itor = m_Player.CreatePhysics(false, PhysicsType.Player);
            // Drives the nested enumerator by hand, yielding one frame per step, so physics
            // creation is spread over frames inside this coroutine.
            while (itor.MoveNext())
            {
                yield return null;
            }

            Vector3 tempPos = m_Player.transform.position;
            // Places the model at x = -11000 and keeps its y and z; the panel shows it through
            // m_PlayerShow.
            m_Player.transform.position = new Vector3(-11000, tempPos.y, tempPos.z);

            if (m_ClothList != null)
            {
                ClothGroupItemInfo clothInfo = null;
                // Clothes load one after another in list order, and each waits for the previous
                // one to finish.
                for (int i = 0; i < m_ClothList.Count; i++)
                {
                    clothInfo = m_ClothList[i];
                    itor = LoadBodyPartAsync(m_Player, clothInfo);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        if (m_PlayerShow != null)
        {
            m_PlayerShow.CreateUIPlayer(m_Player, new CameraLevel(CameraLevel.UIPlayer));
        }

        ShowPlayerLoading(false);

        yield return null;
    }

    private void ShowPlayerLoading(bool isShow)
    {
        if (m_GoLoading != null)
        {
            m_GoLoading.SetActive(isShow);
        }
    }

    /// <summary>
    /// Waits until the body exists, then looks the item up by ID. It loads the cloth part (atlas
    /// name plus ".clh", with the item's excluded items) and then applies the cloth effect and
    /// color. Nothing happens when the player, the cloth info or the item manager is null.
    /// </summary>
    private IEnumerator LoadBodyPartAsync(PlayerBase player, ClothGroupItemInfo clothInfo)
    {
        if (player != null && clothInfo != null)
        {
            while (!player.BodyCreated)
            {
                yield return null;
            }

            uint id = clothInfo.m_nItemID;
            if (m_ItemDataMgr != null)
            {
                CItemInfo itemInfo = m_ItemDataMgr.GetByID(id);
                IEnumerator itor = player.LoadBodyPartAsync(itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), (itemInfo.m_strAtlas + ".clh"), itemInfo.ExcludeItems, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                itor = player.LoadClothEffect(itemInfo.m_nClothEffect, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_ClothColor);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }

    private void OnClickChange()
    {
        // Once the show has left the signing-up state, changing clothes is refused with a tip.
        if (StarShowData.State != StarShowState.SigningUp)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_SignUp_Finish"), null);
            return;
        }

        StarShowData.ShowChooseCloth(m_StrTheme, m_ClothList);
    }

    private void OnClickBack()
    {
        // Teardown order: stop dressing, remove the UI camera while m_Player is still set, then
        // clear the field before destroying the player so no later call reaches a destroyed
        // player.
        StopCoroutine("ShowCloths");

        if (m_PlayerShow != null)
        {
            m_PlayerShow.DestroyUIRoleCamera(m_Player);
        }
        if (m_Player != null)
        {
            PlayerBase player = m_Player;
            m_Player = null;
            player.DestroyPlayerImmediate();
        }

        ShowPlayerLoading(false);

        m_ClothList = null;
        this.gameObject.SetActive(false);
    }

    private void OnSaveClothRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_SaveClothRes msg = Msg as GameMsg_S2C_StarShow_SaveClothRes;
        if (msg != null)
        {
            // Only a successful save leads on to sign-up; other results are ignored here.
            if (msg.m_nSaveClothRes == StarShowSaveClothRes.Success)
            {
                StarShowMsgSender.SendSignUpMsg();
            }
        }
    }
}
