/*
 * Renders one idol card in the dance group idol list: the NPC full-body art, loaded
 * asynchronously, plus the name, favor info and the gift, support and handshake buttons. InitItem
 * stores the idol record, and FillData looks up the NPC and dance group static data by its idol
 * ID. FillData releases any previous texture first, as DestroyItem also does. The card subscribes
 * to the controller's sync event, so an update for the same idol refreshes favor and buttons in
 * place. Handshaking asks for confirmation showing the buff duration, then sends the request and
 * waits for the server's reply.
 */
using System;
using PrideLor.Client.Common;
using PrideLor.Client.Data.LWStar;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_IdolItem : OverlappedItemBase
{
    [SerializeField]
    private UITexture m_TexIcon;
    [SerializeField]
    private UILabel m_LblName;
    [SerializeField]
    private MyDanceGroupUI_IdolGift.FavorInfo m_FavorInfo;
    [SerializeField]
    private UIImageButton m_ImgBtnDonateGift;
    [SerializeField]
    private UIImageButton m_ImgBtnSupportIdol;
    [SerializeField]
    private UIImageButton m_ImgBtnShakeHands;

    private MyDanceGroupUI_Idol m_IdolUICtrl;
    /// <summary>
    /// Name of the texture last requested, kept so it can be released with the same callback later;
    /// null when nothing is loaded.
    /// </summary>
    private string m_NpcResName;
    private DanceGroupIdolInfo m_IdolData;
    private CDanceGroupIdolInfo m_IdolInfo;
    private CNPCData m_NPCData;

    public override void InitItem(object data)
    {
        m_IdolData = (DanceGroupIdolInfo)data;
        FillData();
    }

    public override void RefreshItem()
    {
        FillData();
    }

    public override void DestroyItem()
    {
        if (m_FavorInfo != null)
        {
            m_FavorInfo.OnHide();
        }
        ReleaseNpcIcon();
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_IdolUICtrl = (MyDanceGroupUI_Idol)ctrl;
        if (m_IdolUICtrl != null)
        {
            // RefreshFavor filters by idol ID, so every card in the grid can listen to the one
            // controller event.
            m_IdolUICtrl.m_SyncIdolEvent += RefreshFavor;
        }
    }

    private void FillData()
    {
        // Releases the previous idol's texture first, so a reused card does not keep showing old
        // art.
        ReleaseNpcIcon();
        if (m_IdolData == null)
            return;

        m_NPCData = PrideLor.Client.Data.StaticData.LWStarDataMgr.GetNPCData(m_IdolData.IdolID);
        if (m_NPCData != null)
        {
            m_NpcResName = m_NPCData.NPCFullBody;
            if (!string.IsNullOrEmpty(m_NpcResName))
            {
                // The icon stays hidden until LoadNpcIconFinished receives the texture.
                ExtraLoader.LoadExtraTextureAsync(m_NpcResName, LoadNpcIconFinished);
            }
            UIUtils.LabelShow(m_LblName, m_NPCData.NpcName);

            m_IdolInfo = PrideLor.Client.Data.StaticData.LWStarDataMgr.GetDanceGroupInfo(m_IdolData.IdolID);
            if (m_IdolInfo != null && m_FavorInfo != null)
            {
                m_FavorInfo.OnShowUI(m_IdolData, m_IdolInfo);
            }

            RefreshBtn();
        }
    }

    private void LoadNpcIconFinished(string resName)
    {
        Texture icon = ExtraLoader.GetExtraTexture(resName);
        if (icon != null && m_TexIcon != null)
        {
            m_TexIcon.mainTexture = icon;
            UIUtils.SetActive(m_TexIcon, true);
        }
    }

    private void ReleaseNpcIcon()
    {
        UIUtils.SetActive(m_TexIcon, false);
        if (!string.IsNullOrEmpty(m_NpcResName))
        {
            ExtraLoader.ReleaseExtraTexture(m_NpcResName, LoadNpcIconFinished);
        }
        m_NpcResName = null;
    }

    private void RefreshFavor(DanceGroupIdolInfo idolData)
    {
        if (!isActiveAndEnabled) return;
        if (m_IdolData == null || idolData == null) return;
        if (m_IdolData.IdolID != idolData.IdolID) return;
        if(m_FavorInfo == null)  return;
        // Stores the synced record so the button check and later gift or handshake requests use
        // the new values.
        m_IdolData = idolData;
        m_FavorInfo.OnShowUI(idolData, m_IdolInfo);
        RefreshBtn();
    }

    private void RefreshBtn()
    {
        byte position = MyDanceGroupData.m_MyPosition;
        // Donating and handshaking need group position 3 or 4, and handshaking also needs
        // CurrentHeratNum above zero. The support button is left as it is.
        bool canUse = position == 4 ||
            position == 3; 
        UIUtils.SetButtonEnable(m_ImgBtnDonateGift, canUse);
        UIUtils.SetButtonEnable(m_ImgBtnShakeHands, canUse && m_IdolData.CurrentHeratNum > 0);
    }

    private void OnClickGiftBtn()
    {
        if (m_IdolUICtrl != null)
        {
            m_IdolUICtrl.OpenGiftUI(true, m_IdolData);
        }
    }

    private void OnClickIdolBtn()
    {
        if (m_IdolUICtrl != null)
        {
            m_IdolUICtrl.OpenGiftUI(false, m_IdolData);
        }
    }

    private void OnClickShakeBtn()
    {
        if (m_IdolInfo != null && m_NPCData != null)
        {
            // Days are folded into hours for the prompt, so a duration of 1 day 2 hours 5 minutes
            // shows as 26 hours 5 minutes.
            GameTime gtime = new GameTime(m_IdolInfo.BuffDuration);
            int hour = gtime.Hour;
            if (gtime.Day > 0)
            {
                hour += gtime.Day * 24;
            }

            TipsBoxMgr.ShowYesNoTipsBox(
                PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_IdolShakeHandsTips_" + m_NPCData.Index,
                    m_NPCData.NpcName, hour, gtime.Minute, gtime.Second), CmdOk, CmdNo);
        }
    }

    private void CmdOk()
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_ShakeHands() { m_nIdolID = m_IdolData.IdolID });
        // Waits on the S2C_SHAKE_HANDS reply after the request is sent.
        PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(GameMsgType.S2C_SHAKE_HANDS);
    }

    private void CmdNo()
    {
        PrideLor.Client.Logic.Prefab.DynamicPrefabMgr.Instance.ToastTips.ShowToastMulti(
            PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("DanceGroup_IdolCancelShakeHands"));
    }
}
