/*
 * Makes a player movable in the BigMama scene. AddMovingScript creates one Moving helper on first
 * use and attaches it to the owner with SceneMove.BigMama. RemoveMovingScript detaches the helper
 * but keeps the instance, so a later add reuses it until BeRemoved drops the reference.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;

public class PlayerBigMamaPlayerStyle : PlayerStyle
{
    Moving move;
    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.BigMamaPlayer;
        }
    }
    public override bool CanMove
    {
        get
        {
            return true;
        }
    }

    protected override bool IsExistAni
    {
        get
        {
            return AnimationLoader.BigMamaAniExist;
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();

    }


    public override void OnUpdate()
    {
        base.OnUpdate();

    }


    public override void AddMovingScript()
    {
        if (move == null)
        {
            move = new Moving();
        }
        move.AddMovingScript(OwnerPlayer, SceneMove.BigMama);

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
        // The Stand and Move clips are destroyed only when an animation component still exists.
        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(AniMoveState.Stand);
            OwnerAni.DestroyClip(AniMoveState.Move);
        }
    }


    public override void BeRemoved()
    {
        base.BeRemoved();
        // Clearing the reference after the base cleanup makes the next AddMovingScript build a new
        // helper.
        move = null;
    }

}
