/*
 * Default IBehaviourOperation component in which every member reports nothing. BehaviourID and
 * BehaviourUIType are None, animation names are empty strings, and transform and particle lookups
 * return null. Subclasses override only the members their behaviour uses, so callers must treat
 * null and empty values as absent.
 */
using Garmenia.PlayMaker;
using HutongGames.PlayMaker;
using PrideLor.Client.Common;
using UnityEngine;

public class BehaviourOperation : MonoBehaviour, IBehaviourOperation
{
    public virtual BehaviourID BehaviourID
    {
        get { return BehaviourID.None; }
    }

    public virtual BehaviourUIType BehaviourUIType
    {
        get { return BehaviourUIType.None; }
    }

    public virtual Transform GetPlayerMoveToTrans()
    {
        return null;
    }

    public virtual string GetBoyAnimation()
    {        
        return string.Empty;
    }

    public virtual string GetGirlAnimation()
    {
        return string.Empty;
    }

    public virtual string GetBoyCoupleAnimation(byte relationType)
    {
        return string.Empty;
    }

    public virtual string GetGirlCoupleAnimation(byte relationType)
    {
        return string.Empty;
    }


    public virtual ParticleSystem GetExpressLoveEffect()
    {
        return null;
    }

    public virtual ParticleSystem GetShowLoveEffect()
    {
        return null;
    }
}
