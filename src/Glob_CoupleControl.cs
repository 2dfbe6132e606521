/*
 * Pairs two players and plays matching couple animations on them. PrepareCoupleAnimation builds
 * two parallel lists of animation names, where the same index in each list forms one pair. It lets
 * each player's interaction style prepare its list and then plays a random pair. Each
 * PlayerAnimationEvent starts a countdown, and OnUpdate must be called every frame with the frame
 * time to run it. When the countdown ends, another random pair plays, so pairs repeat with a pause
 * between them. ClearCachedData empties both lists, after which PlayAnimation does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Logic.Role.StyleComponent;
using UnityEngine;

public class Glob_CoupleControl : MonoBehaviour, IPlayerCoupleAni
{
    /// <summary>
    /// Seconds between the end of one animation and the start of the next random pair.
    /// </summary>
    private const float c_fWaitTime = 5f;    // 播放动作间隔时间

    private PlayerBase m_MalePlayer;    // 男玩家
    private PlayerBase m_FemalePlayer;  // 女玩家

    private float m_fInterval = 0f;    // 计时器
    private bool m_StartWatch = false;  // 开启计时器
    List<string> m_BoyAniList = new List<string>();
    List<string> m_GirlAniList = new List<string>();

    #region IPlayerCoupleAni

    public GameObject MessageRisterGameobject
    {
        get
        {
            return gameObject;
        }
    }

    /// <summary>
    /// 角色动画播放结束带回的消息
    /// </summary>
    /// <param name="newEvent"></param>
    public void PlayerAnimationEvent(AnimationEvent newEvent)
    {
        // Resets the countdown to the full wait even if one is already running, so the next pair
        // plays c_fWaitTime seconds after the latest event.
        m_fInterval = c_fWaitTime;
        m_StartWatch = true;
    }

    #endregion

    /// <summary>
    /// 计时器
    /// </summary>
    public void OnUpdate(float deltaTime)
    {
        if (m_StartWatch)
        {
            // With a 5-second wait and a steady deltaTime of 0.02, about 250 calls pass before a
            // new pair plays.
            m_fInterval -= deltaTime;
            if (m_fInterval <= 0)
            {
                m_fInterval = c_fWaitTime;
                // The timer stops after it fires and restarts only on the next animation event.
                m_StartWatch = false;
                PlayAnimation();
            }
        }
    }

    /// <summary>
    /// 把动作缓存好
    /// </summary>
    public IEnumerator PrepareCoupleAnimation(PlayerBase malePlayer, PlayerBase femalePlayer)
    {
        m_BoyAniList.Clear();
        m_GirlAniList.Clear();

        m_MalePlayer = malePlayer;
        m_FemalePlayer = femalePlayer;
        CoupleAni coupleAni = new CoupleAni();

        // 获取玩家对应的情侣动作列表
        m_BoyAniList = coupleAni.GetListCoupleAni(true, true, malePlayer, femalePlayer);
        m_GirlAniList = coupleAni.GetListCoupleAni(true, false, femalePlayer, malePlayer);
        // Pairs are matched by index, so the two lists must be the same length; on a mismatch
        // nothing is prepared or played.
        if (m_BoyAniList.Count != m_GirlAniList.Count)
        {
            Debug.LogError("MagicArray couple animation data error");
            yield break;
        }

        IEnumerator itor = null;

        // 男生的姿势
        PlayerInteractionStyle playerInteractionStyle = (PlayerInteractionStyle)malePlayer.RoleStyle;
        if(playerInteractionStyle != null)
        {
            itor = playerInteractionStyle.PrepareCoupleAnimation(true, this, m_BoyAniList);
            // Steps the nested enumerator once per frame; whatever it yields is not waited on as a
            // Unity coroutine would be, so each step costs exactly one frame.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // 女生的姿势
        playerInteractionStyle = (PlayerInteractionStyle)femalePlayer.RoleStyle;
        if (playerInteractionStyle != null)
        {
            itor = playerInteractionStyle.PrepareCoupleAnimation(false, this, m_GirlAniList);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        // The first pair plays as soon as both players are prepared; later pairs come from the
        // event and timer.
        PlayAnimation();
    }

    /// <summary>
    /// 清除缓存
    /// </summary>
    public void ClearCachedData()
    {
        m_BoyAniList.Clear();
        m_GirlAniList.Clear();
    }

    /// <summary>
    /// 随机播放动作
    /// </summary>
    void PlayAnimation()
    {
        int count = m_GirlAniList.Count;
        if (count <= 0 || m_GirlAniList.Count != m_BoyAniList.Count)
        {
            return;
        }

        // The integer Range excludes its upper bound: with 3 pairs, index 0, 1 or 2 is picked and
        // used for both lists.
        int randomIndex = UnityEngine.Random.Range(0, count);
        string malePlayerAni = m_BoyAniList[randomIndex];
        string femalePlayerAni = m_GirlAniList[randomIndex];

        PlayAnimation(m_MalePlayer, malePlayerAni);
        PlayAnimation(m_FemalePlayer, femalePlayerAni);
    }

    void PlayAnimation(PlayerBase player, String aniName)
    {
        if (player != null && player.RoleStyle != null && player.RoleStyle.OwnerAni != null)
        {
            AnimationClip clip = player.RoleStyle.OwnerAni.GetClip(aniName);
            if (clip != null)
            {
                // Rewinding before the cross-fade restarts the clip from its beginning even if
                // that clip is already playing.
                player.RoleStyle.OwnerAni.Rewind(aniName);
                player.RoleStyle.OwnerAni.CrossFade(aniName);
            }
            else
            {
                Debug.LogError("Glob_CoupleControl.PlayAnimation Error: aniName=" + aniName + "is null");
            }
        }
        else
        {
            Debug.LogError("player is null");
        }
    }
}
