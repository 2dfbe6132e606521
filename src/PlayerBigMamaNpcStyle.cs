/*
 * Plays a single looping dance clip on the owner's animation in place of walking: InitAnimation
 * registers the clip under the NPC_DANCE key and cross-fades to it, and BeRemoved destroys the
 * clip by that same key.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;

public class PlayerBigMamaNpcStyle : PlayerStyle
{
    string NPC_DANCE { get { return "Npc_Dance"; } }
    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.BigMamaNpc;
        }
    }

    public override void OnAwake()
    {
        base.OnAwake();
    }
    protected override void InitAnimation()
    {
        // The trailing 2 is passed as the clip's layer or priority argument to AddClip.
        OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.BIG_MAMA_NPC_DANCE), NPC_DANCE, WrapMode.Loop, 2);

        OwnerAni.CrossFade(NPC_DANCE);
    }

    public override void BeRemoved()
    {
        base.BeRemoved();

        if (OwnerAni != null)
        {
            OwnerAni.DestroyClip(NPC_DANCE);
        }
    }

    /// <summary>
    /// Left empty without calling base.OnUpdate, so the base per-frame work is skipped for this
    /// style.
    /// </summary>
    public override void OnUpdate()
    {
       
    }
    public override void AddWalkAnimation()
    {

    }

}
