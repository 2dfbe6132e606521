/*
 * A player appearance that, when handbook animations exist and the owner has no vehicle, queues
 * the Hello clip once on init. PrepareShiningAnimation is a coroutine that records a clip name,
 * loads that clip and plays it, then blends back to Hello. RandomStandAni replays that recorded
 * clip, so it does nothing until PrepareShiningAnimation has run. The style shows no chat bubble,
 * uses a 2 second wait, adds no walk clip, and destroys the Hello clip when removed.
 */
#region 命名空间

using UnityEngine;
using System.Collections;
using PrideLor.Client.Loader;
	using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
	
#endregion

/// <summary>
/// 玩家手册形象
/// </summary>
public class PlayerHandbookStyle:PlayerStyle
{
    #region 属性重载
	public override PlayerStyleType StyleType {
		get {
			return PlayerStyleType.Handbook;
		}
	}
    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }
    protected override float WaitTime
    {
        get
        {
            return 2.0F;
        }
    }
    #endregion

    #region 变量
    private string m_aniName;
    #endregion

    #region 方法
    public override void OnAwake()
    {
        base.OnAwake();
    }
    public override void OnBodyCreated()
    {
        base.OnBodyCreated();
    }

    protected override void InitAnimation()
    {
        // Hello is added only when handbook animations are available, the owner has an animation
        // component and no vehicle is mounted; CrossFadeQueued lets any clip already playing
        // finish first.
        if (AnimationLoader.HandbookAniExist)
        {
            if (null != OwnerAni && !HasVehicle)
            {
                OwnerAni.AddClip(GetAniClipBySex(Hello), Hello, WrapMode.Once, (int)PlayerAniLayer.None, 1.0F);
                OwnerAni.CrossFadeQueued(Hello);
            }
        }
    }

    public override void BeRemoved()
    {
        base.BeRemoved();
        // Removes the Hello clip that InitAnimation added, after the base removal has run.
        if (null != OwnerAni)
            OwnerAni.DestroyClip(Hello);
    }
    #endregion

    #region 动作播放方法

    /// <summary>
    /// 随机一个动画
    /// </summary>
    public override void RandomStandAni()
    {
        //播放默认动作
        if (!string.IsNullOrEmpty(m_aniName))
        {
            // m_aniName stays empty until PrepareShiningAnimation sets it, so before that this
            // override plays nothing.
            PlayAnimationEndBlendToTarget(m_aniName,Hello);
        }
    }

    /// <summary>
    /// 载入形象中闪耀的动画
    /// </summary>
    public IEnumerator PrepareShiningAnimation(string animation, WrapMode wrapMode,int layer)
    {
        // The name is stored before the clip loads, so RandomStandAni can already use it while
        // loading is still in progress.
        m_aniName = animation;
        //载入动画
        IEnumerator itor = AddSingleAnimation(animation, wrapMode, layer);
        // Advances the loader one step per frame inside this coroutine; the clip is played only
        // after the loader reports it is done.
        while (itor.MoveNext())
            yield return null;

        if (!string.IsNullOrEmpty(m_aniName))
        {
            //播动画
            PlayAnimationEndBlendToTarget(m_aniName,Hello);
        }
    }

    public override void AddWalkAnimation()
    {
        //不需要默认走
    }
    #endregion
}
