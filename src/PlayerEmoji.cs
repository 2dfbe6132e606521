/*
 * Shows an emoji effect above one player's head. CreatePlayerEmoji attaches the object to the
 * player's camera-facing pivot. The send reply shows the emoji only for the main player, and the
 * sync message shows it for the player whose role id matches. Showing stops the pending timer,
 * releases the previous effect, picks an effect name by emoji type and loads it asynchronously.
 * The load callback instantiates it, hides the player's title and starts a timer that releases it
 * after ChatData.s_EmojiShowTime. ReleaseEffect destroys the instance, releases the loaded effect
 * and re-enables the title.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.BigEmoji;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using UnityEngine;

/// <summary>
/// 玩家表情包
/// </summary>
public class PlayerEmoji : NetMonoBehaviour
{
    [SerializeField]
    private Vector3 m_Pos = new Vector3(0f, 2f, 0.4f);

    [SerializeField]
    private bool m_LooAtCamera = true;

    [SerializeField]
    private Transform m_Parent;
    [SerializeField]
    private XQLookAt m_LookAt;
    /// <summary>
    /// 角色引用
    /// </summary>
    private PlayerBase m_OwnPlayer;
    /// <summary>
    /// 展示的表情包
    /// </summary>
    private GameObject m_EmojiEffect;
    /// <summary>
    /// 表情包名称
    /// </summary>
    string m_EmojiName;

    private CoroutineHelper m_FreeEffectCor;
    /// <summary>
    /// Hosted on this component. ShowPlayerEmoji reads this property before any load starts, which
    /// is what makes the direct m_FreeEffectCor use in CallBackLoadFinish non-null.
    /// </summary>
    private CoroutineHelper FreeEffectCor
    {
        get
        {
            if (m_FreeEffectCor == null)
            {
                m_FreeEffectCor = new CoroutineHelper(this, FreeEffect);
            }
            return m_FreeEffectCor;
        }
    }


    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SendHeadEmoji, OnSendHeadEmojiRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncHeadEmoji, OnGetHeadEmojiSync);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Stops the timer and releases on disable, so a disabled object leaves no effect instance
        // and the title is re-enabled.
        FreeEffectCor.StopCoroutine();
        ReleaseEffect();
    }

    /// <summary>
    /// 初始化角色表情包
    /// </summary>
    /// <param name="player">所属角色</param>
    public void CreatePlayerEmoji(PlayerBase player)
    {
        m_OwnPlayer = player;

        if (player != null)
        {
            PlayerPivot rolepivot = player.RolePivot;
            PlayerAttr atrr = player.RoleAttr;

            if (rolepivot != null && atrr != null)
            {
                gameObject.layer = (int)GameLayer.Player_Title;
                transform.parent = rolepivot.PivotLookCamera;
                transform.localScale = Vector3.one;


                if (atrr.IsBoy)
                {
                    // Boys get the height scaled by 1.058, e.g. the default y of 2 becomes 2.116,
                    // while x and z stay unchanged.
                    transform.localPosition = new Vector3(m_Pos.x, m_Pos.y * 1.058f, m_Pos.z);
                }
                else
                {
                    transform.localPosition = m_Pos;
                }
            }
        }
        else
        {
            Debug.LogError("Init PlayerEmoji failed.OwnPlayer is null.");
        }
    }

    /// <summary>
    /// 隐藏表情包
    /// </summary>
    public void HidePlayerEmoji()
    {
        FreeEffectCor.StopCoroutine();
        ReleaseEffect();
    }
    /// <summary>
    /// 显示角色表情包
    /// </summary>
    /// <param name="emojiId">表情包Id</param>
    /// <param name="randomResult">随机结果（骰子类型时需要）</param>
    private void ShowPlayerEmoji(uint emojiId, ushort randomResult)
    {
        if (CommonLogicData.CurrentSceneCamera != null && m_LookAt != null)
        {
            m_LookAt.Looking = m_LooAtCamera;

            m_LookAt.LookTarget = CommonLogicData.CurrentSceneCamera.transform;
        }

        // Releasing first lets a new emoji replace a showing one, and releases the old loaded name
        // before m_EmojiName is overwritten.
        FreeEffectCor.StopCoroutine();
        ReleaseEffect();
        CBigEmojiInfo info = BigEmojiDataMgr.GetBigEmojiInfo(emojiId);
        if (info != null)
        {
            // Other types leave m_EmojiName empty or null after the release above, so nothing
            // loads.
            switch (info.Type)
            {
                case EmojiType.LittleLoveType:
                    m_EmojiName = info.EmojiName;
                    break;
                case EmojiType.DigitalDice:
                case EmojiType.TextDice:
                    // Dice types choose their animation from the random result carried in the
                    // message.
                    m_EmojiName = BigEmojiDataMgr.GetEmojiDiceAnimName(info.Type, randomResult);
                    break;
                default: break;
            }
            if (!string.IsNullOrEmpty(m_EmojiName))
            {
                EffectLoader.LoadEffectAsync(m_EmojiName, CallBackLoadFinish);
            }
        }
    }

    private void CallBackLoadFinish(string emojiName)
    {
        GameObject effPrefab = EffectLoader.GetEffectSource(emojiName);
        if (effPrefab != null)
        {
            // Reset to the m_Parent origin with unit scale and no rotation, so the prefab's own
            // transform values are discarded.
            m_EmojiEffect = GameObject.Instantiate(effPrefab) as GameObject;
            m_EmojiEffect.transform.parent = m_Parent;
            m_EmojiEffect.transform.localPosition = Vector3.zero;
            m_EmojiEffect.transform.localScale = Vector3.one;
            m_EmojiEffect.transform.localRotation = Quaternion.identity;
            CommonFunc.SetLayer(m_EmojiEffect, GameLayer.Player_Title, true, GameLayer.NONE);
            m_FreeEffectCor.StartCoroutine(true);
        }
        // The title is hidden even when the prefab was not found; ReleaseEffect re-enables it.
        if (m_OwnPlayer != null && m_OwnPlayer.RoleTitle != null)
        {
            m_OwnPlayer.RoleTitle.EnableTitle(false);
        }
    }

    /// <summary>
    /// 隐藏表情
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator FreeEffect()
    {
        yield return new WaitForSeconds(ChatData.s_EmojiShowTime);
        ReleaseEffect();
    }
    /// <summary>
    /// 释放资源
    /// </summary>
    private void ReleaseEffect()
    {
        if (m_EmojiEffect != null)
        {
            GameObject.Destroy(m_EmojiEffect);
            m_EmojiEffect = null;
        }
        if (!string.IsNullOrEmpty(m_EmojiName))
        {
            // Passes the same callback that was given to LoadEffectAsync.
            EffectLoader.ReleaseEffect(m_EmojiName, CallBackLoadFinish);
            m_EmojiName = null;
        }
        if (m_OwnPlayer != null && m_OwnPlayer.RoleTitle != null)
        {
            m_OwnPlayer.RoleTitle.EnableTitle(true);
        }
    }

    private void OnSendHeadEmojiRes(GameMsgBase msg)
    {
        GameMSG_S2C_SendHeadEmoji result = msg as GameMSG_S2C_SendHeadEmoji;
        // Only the main player's emoji object reacts to the send reply; other instances ignore it
        // and rely on the sync message matched by role id.
        if (m_OwnPlayer != null && m_OwnPlayer == CommonLogicData.MainPlayer
            && result != null && result.m_Error == (uint)ErrorCode.Error_OK)
        {
            ShowPlayerEmoji(result.m_EmojiId, result.m_RandomResult);
        }
    }

    private void OnGetHeadEmojiSync(GameMsgBase msg)
    {
        GameMSG_S2C_SyncHeadEmoji result = msg as GameMSG_S2C_SyncHeadEmoji;
        if (result != null && m_OwnPlayer != null && m_OwnPlayer.RoleAttr != null && m_OwnPlayer.RoleAttr.RoleID == result.m_RoleId)
        {
            ShowPlayerEmoji(result.m_EmojiId, result.m_RandomResult);
        }

    }
}
