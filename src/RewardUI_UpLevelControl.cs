/*
 * Plays a level-up effect when the "LEVELUP_SHOW" message arrives. It hides one object, spawns a
 * particle prefab under a mount point, waits a set number of seconds, then removes the effect and
 * may open the level-up reward window. With no prefab assigned, the reward window opens at once. A
 * repeated message stops the pending wait and replaces the current effect instance.
 * LevelUpRewardData.m_IsLevUpEffectPlaying is set for the length of the wait.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.LevelUp;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using System.Collections;

/// <summary>
/// 升级播放的界面特效
/// </summary>
public class RewardUI_UpLevelControl : MonoBehaviour {

    /// <summary>
    /// 升级特效播放时需要关闭的对象
    /// </summary>
    [SerializeField]
    private GameObject m_HideObject;

    /// <summary>
    /// 升级特效的预制，赋值为null时不播放升级特效
    /// </summary>
    [SerializeField]
    private GameObject m_ParticlePrefb;

    /// <summary>
    /// 升级特效的挂载点
    /// </summary>
    [SerializeField]
    private Transform m_ParticleParentTran;

    /// <summary>
    /// 当前生成的对象
    /// </summary>
    private GameObject mCurParticleObject;

    /// <summary>
    /// 升级特效播放的时间进度
    /// </summary>
    [SerializeField]
    private float m_TimeScale = 4f;

    void Awake()
    {
        GlobalFunc.SetFont(gameObject);
        // The listener is added in Awake and removed in OnDestroy, so the handler only runs while
        // this component exists.
        Messenger<object>.AddListener("LEVELUP_SHOW", OnRefreshLevel);
    }

    void OnDestroy()
    {
        Messenger<object>.RemoveListener("LEVELUP_SHOW", OnRefreshLevel);
    }
    /// <summary>
    /// 升级成功，播放升级特效
    /// </summary>
    /// <param name="obj">事件参数</param>
    private void OnRefreshLevel(object obj)
    {
        // Stopping by name works because the coroutine is started with the same string below. A
        // second level-up during the wait restarts the timer rather than running two waits side by
        // side.
        StopCoroutine("OnRefreshLevelEffect");
        if (mCurParticleObject != null)
        {
            Object.Destroy(mCurParticleObject);
        }
        if (m_ParticlePrefb == null)
        {
            // 无升级特效，就直接打开升级奖励界面
            if (LevelUpRewardData.IsNeedShowRewardWnd)
            {
                UIMgr.ShowUISync(UIFlag.ui_rewardlevup);
            }
        }
        else
        {
            // 等级改变，播放升级特效（挂载一个ParticleSystem的prefb特效）
            m_HideObject.SetActive(false);
            // The clone is first placed at the prefab's own world position and rotation. The lines
            // below then reparent it and reset its local transform.
            mCurParticleObject = Object.Instantiate(m_ParticlePrefb, m_ParticlePrefb.transform.position, m_ParticlePrefb.transform.rotation) as GameObject;
            if (mCurParticleObject != null)
            {
                Transform tran = mCurParticleObject.transform;
                // After reparenting, zero local position, identity rotation and unit scale put the
                // effect exactly on m_ParticleParentTran.
                tran.parent = m_ParticleParentTran;
                tran.localPosition = Vector3.zero;
                tran.localRotation = Quaternion.identity;
                tran.localScale = Vector3.one;
                StartCoroutine("OnRefreshLevelEffect");
            }
        }
    }

    /// <summary>
    /// 等待升级特效播放完成，销毁升级特效对象
    /// </summary>
    private IEnumerator OnRefreshLevelEffect()
    {
        LevelUpRewardData.m_IsLevUpEffectPlaying = true;
        // m_TimeScale is used as the wait length in seconds. With the default of 4, the effect
        // stays for four seconds before cleanup.
        yield return new WaitForSeconds(m_TimeScale);
        if (mCurParticleObject != null)
        {
            Object.Destroy(mCurParticleObject);
            mCurParticleObject = null;
        }
        m_HideObject.SetActive(true);
        if (LevelUpRewardData.IsNeedShowRewardWnd)
        {
            UIMgr.ShowUISync(UIFlag.ui_rewardlevup);
        }
        LevelUpRewardData.m_IsLevUpEffectPlaying = false;
    }
}
