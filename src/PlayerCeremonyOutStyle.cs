/*
 * Makes a player movable while leaving a ceremony, using SceneMove.CeremonyOut. One Moving helper
 * is created lazily by AddMovingScript. RemoveMovingScript detaches that helper without discarding
 * it, so repeated add and remove cycles share the same instance until BeRemoved nulls it.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;

public class PlayerCeremonyOutStyle : PlayerStyle
{
    Moving move;
    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.CeremonyOut;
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
            // The loader's flag decides whether the ceremony animation counts as available.
            return AnimationLoader.CeremonyAniExist;
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();

    }

    public override void AddMovingScript()
    {
        if (move == null)
        {
            move = new Moving();
        }
        move.AddMovingScript(OwnerPlayer, SceneMove.CeremonyOut);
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
        // Skipped when the animation component is already gone, so removal does not touch a
        // missing object.
        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(AniMoveState.Stand);
            OwnerAni.DestroyClip(AniMoveState.Move);
        }
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

    }


    public override void BeRemoved()
    {
        base.BeRemoved();
        // Reset after base removal so any later AddMovingScript starts from a fresh Moving.
        move = null;
    }

}
