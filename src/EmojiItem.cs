/*
 * Displays one emoji choice in an overlapped grid. InitItem stores the emoji record and hides the
 * cooldown overlay. RefreshItem resolves the atlas name and either applies an already loaded atlas
 * or starts an async load through LoadAtlas. SetSpriteValue then sizes the icon, overlay and
 * collider to the sprite. FreeAtlas stops any pending load and releases the atlas named in
 * m_AtlasName, so it runs before each new lookup and on destroy. Clicking sends a head-emoji
 * request unless the overlay that EmojiList drives through SetArgus is showing.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.BigEmoji;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using System.Collections;
using UnityEngine;

/// <summary>
/// 表情素材item
/// </summary>
public class EmojiItem : OverlappedItemBase
{
    [SerializeField]
    private UISprite m_Icon;
    [SerializeField]
    private UISprite m_CoolDown;
    [SerializeField]
    private BoxCollider m_BoxCollider;

    private CBigEmojiInfo m_EmojiInfo;

    private PrideLor.Client.Common.CoroutineHelper m_LoadAtlasCor;
    private string m_AtlasName;

    /// <summary>
    /// Created on first use with MainCoroutine.mainCoroutine as host and LoadAtlas as body;
    /// FreeAtlas reads it on every call, so it exists after the first refresh.
    /// </summary>
    private CoroutineHelper LoadAtalasCor
    {
        get
        {
            if (m_LoadAtlasCor == null)
            {
                m_LoadAtlasCor = new CoroutineHelper(MainCoroutine.mainCoroutine, LoadAtlas);
            }
            return m_LoadAtlasCor;
        }
    }

    public override void InitItem(object data)
    {
        m_EmojiInfo = data as CBigEmojiInfo;
        UIUtils.SetActive(m_CoolDown, false);
        RefreshItem();
    }

    public override void RefreshItem()
    {
        // Release before m_AtlasName is reassigned; otherwise the old name would be overwritten
        // without a ReleaseUIAtlas call and a running load could apply the wrong atlas.
        FreeAtlas();
        if (m_EmojiInfo != null && m_Icon != null)
        {
            m_AtlasName = BigEmojiDataMgr.GetEmojiAtlasName(m_EmojiInfo.AtlasID);

            if (m_AtlasName != null)
            {
                UIAtlas atlas = UIAtlasLoader.GetUIAtlas(m_AtlasName);
                if (atlas != null)
                {
                    SetSpriteValue(atlas);
                }
                else
                {
                    // LoadAtlas reads m_AtlasName when it runs, so the field must already hold the
                    // new name here.
                    LoadAtalasCor.StartCoroutine(true);
                }
            }
            else
            {

                Debug.LogError("can not find a atlas which AtalasID is " + m_EmojiInfo.AtlasID);
            }
        }
    }

    public override void DestroyItem()
    {
        if (m_Icon != null)
        {
            m_Icon.atlas = null;
        }
        FreeAtlas();
    }

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
    }

    /// <summary>
    /// 表情被点击
    /// </summary>
    public void OnClickEmoji()
    {
        if (m_CoolDown != null && m_CoolDown.gameObject.activeSelf)
        {
            // An active overlay means EmojiList's shared cooldown is still running, so the request
            // is refused with a tip.
            TipsBoxControl.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Room_EmojiLoading"), null);
            return;
        }
        if (m_EmojiInfo != null)
        {
            GameMsg_C2S_SendHeadEmoji msg = new GameMsg_C2S_SendHeadEmoji();
            msg.m_EmojiId = m_EmojiInfo.ID;
            msg.m_EmojiType = m_EmojiInfo.Type;
            NetworkMgr.SendMsg(msg);
            // Waits on the reply type matching this message id; EmojiList and PlayerEmoji handle
            // that reply.
            MsgWaitMgr.StartWaiting((GameMsgType)msg.ID);
        }
    }

    /// <summary>
    /// During cooldown EmojiList passes a value falling from 1 toward 0; passing false hides the
    /// overlay.
    /// </summary>
    public void SetArgus(float fillAmount, bool Cooldowning)
    {
        if (m_CoolDown != null)
            m_CoolDown.fillAmount = fillAmount;
        UIUtils.SetActive(m_CoolDown, Cooldowning);
    }

    IEnumerator LoadAtlas()
    {
        IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(m_AtlasName);

        // Pumps the loader's iterator one step per frame, then reads the finished atlas from the
        // loader.
        while (itor.MoveNext())
        {
            yield return null;
        }
        UIAtlas atalas = UIAtlasLoader.GetUIAtlas(m_AtlasName);
        SetSpriteValue(atalas);
    }

    private void FreeAtlas()
    {
        LoadAtalasCor.StopCoroutine();
        if (!string.IsNullOrEmpty(m_AtlasName))
        {
            UIAtlasLoader.ReleaseUIAtlas(m_AtlasName);
            m_AtlasName = null;
        }
    }

    private void SetSpriteValue(UIAtlas atalas)
    {
        if (m_Icon != null && atalas != null)
        {
            m_Icon.atlas = atalas;
            m_Icon.spriteName = m_EmojiInfo.SpriteName;
            m_Icon.MakePixelPerfect();
            if (null != m_CoolDown)
                m_CoolDown.cachedTransform.localScale = m_Icon.cachedTransform.localScale;
            if (null != m_BoxCollider)
                m_BoxCollider.size = m_Icon.cachedTransform.localScale + new Vector3(5f, 5f, 0f);
        }
        else
        {
            Debug.LogError("Atlas : " + m_AtlasName + " not exist");
        }
    }


}
