/*
 * One cell in the chat skin grid. InitItem stores the skin data and renders it. RefreshItem sets
 * the name and the decoration sprites from the horn effect looked up by the skin key, and
 * RefreshState sets the locked, current and chosen marks by asking the controller that
 * SetOverlappedItemCtrl provides. A click on a locked skin shows its unlock tip; otherwise it
 * tells the controller the skin is chosen. If the controller is not set yet, state refreshes treat
 * the skin as neither current nor chosen.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class ChatUI_SkinItem : OverlappedItemBase {
    [SerializeField]
    private UISprite m_SprSkin;
    [SerializeField]
    private UISprite m_SprSkinTR;
    [SerializeField]
    private UISprite m_SprSkinBL;
    [SerializeField]
    private UISprite m_SprSkinNone;
    [SerializeField]
    private UILabel m_LblName;
    [SerializeField]
    private GameObject m_GoChoosed;
    [SerializeField]
    private GameObject m_GoUnChoosed;
    [SerializeField]
    private GameObject m_GoCur;
    [SerializeField]
    private GameObject m_GoLocked;
    [SerializeField]
    private UIOverlappedContents m_OverlappedContent;

    // effect id
    private List<string> m_Effect;
    private CChatSkinInfo m_SkinInfo;
    private List<Object> m_EffectInstanceList;
    private ChatUI_SkinCtrl m_Ctrl;

    public override void InitItem(object data)
    {
        m_SkinInfo = data as CChatSkinInfo;
        RefreshItem();
    }

    public override void RefreshItem()
    {
        if (m_SkinInfo != null)
        {
            RefreshState(m_SkinInfo.Key);
            if (m_LblName != null)
            {
                m_LblName.text = m_SkinInfo.Name;
            }
            string effectId = null;
            // The short key is narrowed to byte, so values above 255 wrap; for example, 300
            // becomes 44.
            ChatHornInfo hornInfo = StaticData.EffectInfoMgr.GetChatHornInfoByType((byte)m_SkinInfo.Key);
            if (hornInfo != null)
            {
                effectId = hornInfo.m_HornContentEffect;
            }
            // With no effect, the name gets a plain colour and no outline, and only the "none"
            // sprite is shown.
            if (string.IsNullOrEmpty(effectId))
            {
                if (m_LblName != null)
                {
                    m_LblName.effectStyle = UILabel.Effect.None;
                    // 58C7FF
                    m_LblName.color = new Color32(88, 199, 255, 255);
                }
                if (m_SprSkin != null)
                {
                    m_SprSkin.gameObject.SetActive(false);
                }
                if (m_SprSkinTR != null)
                {
                    m_SprSkinTR.gameObject.SetActive(false);
                }
                if (m_SprSkinBL != null)
                {
                    m_SprSkinBL.gameObject.SetActive(false);
                }
                if (m_SprSkinNone != null)
                {
                    m_SprSkinNone.gameObject.SetActive(true);
                }
            }
            else
            {
                // With an effect, the name is drawn white with an outline, and three sprites are
                // derived from the effect id: the id itself, the id plus "_2" for the top-right
                // piece and the id plus "_1" for the bottom-left piece. The atlas must contain all
                // three names.
                if (m_LblName != null)
                {
                    m_LblName.effectStyle = UILabel.Effect.Outline;
                    m_LblName.effectColor = new Color32(0, 5, 217, 255);
                    m_LblName.color = Color.white;
                }
                if (m_SprSkin != null)
                {
                    m_SprSkin.spriteName = effectId;
                    m_SprSkin.gameObject.SetActive(true);
                }
                if (m_SprSkinTR != null)
                {
                    m_SprSkinTR.spriteName = effectId + "_2";
                    m_SprSkinTR.gameObject.SetActive(true);
                    SetSpriteScale(m_SprSkinTR);
                }
                if (m_SprSkinBL != null)
                {
                    m_SprSkinBL.spriteName = effectId + "_1";
                    m_SprSkinBL.gameObject.SetActive(true);
                    SetSpriteScale(m_SprSkinBL);
                }
                if (m_SprSkinNone != null)
                {
                    m_SprSkinNone.gameObject.SetActive(false);
                }
            }
        }
    }

    private void SetSpriteScale(UISprite spr)
    {
        if (spr != null)
        {
            // The scale is recomputed from the atlas and the new sprite name, so it has to run
            // after spriteName is assigned.
            spr.cachedTransform.localScale = GlobalFunc.SpriteScale(spr.atlas, spr.spriteName);
        }
    }

    /// <summary>
    /// The locked mark comes from ChatData and does not depend on the controller. Current and
    /// chosen stay false without a controller, so the unchosen mark shows.
    /// </summary>
    private void RefreshState(short id)
    {
        bool isCur = false;
        bool isChoosed = false;
        if (m_Ctrl != null)
        {
            isCur = m_Ctrl.IsCur(id);
            isChoosed = m_Ctrl.IsChoose(id);
        }

        if (m_GoLocked != null)
        {
            m_GoLocked.SetActive(ChatData.IsLockSkin(id));
        }

        if (m_GoCur != null)
        {
            m_GoCur.SetActive(isCur);
        }

        if (m_GoChoosed != null)
        {
            m_GoChoosed.SetActive(isChoosed);
        }

        if (m_GoUnChoosed != null)
        {
            m_GoUnChoosed.SetActive(!isChoosed);
        }
    }

    public override void DestroyItem()
    {
        m_Effect = null;
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_Ctrl = ctrl as ChatUI_SkinCtrl;
    }

    public override void SetOverlappedContent(UIOverlappedGrid grid)
    {
        // The base class handles the grid first, then the same grid is passed on to the content
        // component.
        base.SetOverlappedContent(grid);

        if (m_OverlappedContent != null)
        {
            m_OverlappedContent.Grid = grid;
        }
    }

    private void OnClick()
    {
        if (m_SkinInfo == null)
        {
            Debug.LogError("ChatUI_SkinItem.OnClick m_SkinInfo can not be null");
        }
        else if (ChatData.IsLockSkin(m_SkinInfo.Key))
        {
            // The tip key is built from the unlock type, and UnlockTips is passed as its argument.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Chat_Lock_" + m_SkinInfo.UnlockType, m_SkinInfo.UnlockTips));
        }
        else
        {
            m_Ctrl.OnChooseSkin(m_SkinInfo.Key);
        }
    }
}
