/*
 * Drives a player's avatar in the WeddingOut style. Movement is allowed here, and whether
 * animations exist follows AnimationLoader.WeddingAniExist. A Moving helper, created on demand,
 * attaches and detaches the movement script for SceneMove.WeddingOut. BeRemoved drops that helper,
 * and RemoveWalkAnimation also destroys the Stand and Walk clips.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using UnityEngine;

public class PlayerWeddingOutStyle : PlayerStyle
{
    #region 类方法
    /// <summary>
    /// 构造函数
    /// </summary>
    public PlayerWeddingOutStyle() { }
    #endregion

    #region Member
    #region 常规
    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.WeddingOut ;
        }
    }

    public override bool CanMove
    {
        get { return true; }
    }

    protected override bool IsExistAni
    {
        get { return AnimationLoader.WeddingAniExist; }
    }
    #endregion

    #region Unity
    public override void OnAwake()
    {
        base.OnAwake();
    }

    /// <summary>
    /// One Moving instance is reused across calls; a new one is built only on first use or after
    /// BeRemoved has set this to null.
    /// </summary>
    private Moving move;
    public override void AddMovingScript()
    {
        if (move == null)
        {
            move = new Moving();
        }
        move.AddMovingScript(OwnerPlayer, SceneMove.WeddingOut);
    }

    public override void RemoveMovingScript()
    {
        if (move != null)
        {
            move.RemoveMovingScript();
        }
    }

    public override void RemoveWalkAnimation()
    {
        base.RemoveWalkAnimation();
        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(AniMoveState.Stand);
            OwnerAni.DestroyClip(AniMoveState.Walk);
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void BeRemoved()
    {
        base.BeRemoved();
        move = null;
    }
    #endregion
    #endregion
}
