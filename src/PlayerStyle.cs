using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Loader;

/// <summary>
/// The behaviour set of a player in one kind of scene (world, room, wedding and so on): which
/// animations it has, how it moves and what it shows. The player switches between its styles
/// through PlayerBase.CurrentStyle.
/// </summary>
public class PlayerStyle : MonoBehaviour
{
    private PlayerBase m_OwnerPlayer;
    private Animation m_OwnerAni;

    /// <summary>
    /// Seconds left before the next idle variation, and the time between two.
    /// </summary>
    protected float m_Interval;
    protected float m_IntervalDuration;
    private bool m_bHasAwaked;

    /// <summary>
    /// Called when the player leaves this style.
    /// </summary>
    public Callback ChangeStyleEvent;

    public bool HasAwaked
    {
        get { return m_bHasAwaked; }
    }

    /// <summary>
    /// A transformed player stands with its transform's idles.
    /// </summary>
    public bool IsNeedTransIdleAni
    {
        get { return OwnerPlayer != null && OwnerPlayer.RoleItem != null && OwnerPlayer.RoleItem.HasTransformCloth(); }
    }

    public PlayerBase OwnerPlayer
    {
        get
        {
            if (m_OwnerPlayer == null)
            {
                m_OwnerPlayer = GetComponent<PlayerBase>();
            }
            return m_OwnerPlayer;
        }
    }

    public Animation OwnerAni
    {
        get
        {
            if (m_OwnerAni == null && OwnerPlayer != null && OwnerPlayer.RoleBody != null)
            {
                m_OwnerAni = OwnerPlayer.RoleBody.GetComponent<Animation>();
            }
            return m_OwnerAni;
        }
    }

    public bool HasVehicle
    {
        get { return OwnerPlayer != null && OwnerPlayer.RoleAttr != null && OwnerPlayer.RoleAttr.VehicleID != 0; }
    }

    protected string Hello
    {
        get { return "Hello"; }
    }

    public virtual PlayerStyleType StyleType
    {
        get { return PlayerStyleType.None; }
    }

    public virtual PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }

    public virtual bool NeedChatBubble
    {
        get { return true; }
    }

    public virtual bool CanMove
    {
        get { return false; }
    }

    protected virtual bool IsExistAni
    {
        get { return false; }
    }

    /// <summary>
    /// Seconds of standing still before an idle variation is played.
    /// </summary>
    protected virtual float WaitTime
    {
        get { return 0f; }
    }

    void Awake()
    {
        OnAwake();
        m_bHasAwaked = true;
    }

    void Update()
    {
        OnUpdate();
    }

    /// <summary>
    /// A style that the player walks in adds its moving scripts as it wakes.
    /// </summary>
    public virtual void OnAwake()
    {
        if (CanMove)
        {
            AddMovingScript();
        }
    }

    /// <summary>
    /// A style taken on again wakes again, as leaving it removed what it had set up.
    /// </summary>
    public virtual void ReAwake()
    {
        OnAwake();
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnBodyCreated()
    {
        if (IsExistAni)
        {
            InitAnimation();
        }
        AddWalkAnimation();
    }

    public virtual void BeRemoved()
    {
        RemoveWalkAnimation();
        RemoveMovingScript();
    }

    protected virtual void InitAnimation()
    {
    }

    protected virtual void CollectPlayMaker()
    {
    }

    public virtual void AddWalkAnimation()
    {
    }

    public virtual void RemoveWalkAnimation()
    {
    }

    public virtual void AddMovingScript()
    {
    }

    public virtual void RemoveMovingScript()
    {
    }

    public virtual void RandomStandAni()
    {
    }

    public virtual void RefreshVIPAnimation()
    {
    }

    public void PlaySingleAnimation(string aniName)
    {
        if (OwnerAni != null && OwnerAni.GetClip(aniName) != null)
        {
            OwnerAni.CrossFade(aniName);
        }
    }

    /// <summary>
    /// The clip of the animation for the owner's sex: its name in lower case, then _boy or _girl
    /// (Hello gives hello_boy).
    /// </summary>
    protected AnimationClip GetAniClipBySex(string aniName)
    {
        bool isBoy = OwnerPlayer != null && OwnerPlayer.RoleAttr != null && OwnerPlayer.RoleAttr.IsBoy;
        return AnimationLoader.GetAnimationClip(aniName.ToLower() + (isBoy ? "_boy" : "_girl"));
    }

    /// <summary>
    /// The animations of the shining jewellery worn: the clips the worn clothes name.
    /// </summary>
    protected List<string> GetShiningJewelryAniList()
    {
        List<string> aniList = new List<string>();
        if (OwnerPlayer != null && OwnerPlayer.RoleItem != null)
        {
            for (ItemCloth_Type partType = ItemCloth_Type.ItemCloth_Type_Hair; partType < ItemCloth_Type.ItemCloth_Type_Max; ++partType)
            {
                PrideLor.Client.Network.Item.CEquipItem equip = OwnerPlayer.RoleItem.GetCurrentEquip(partType);
                if (equip != null && equip.ItemInfo != null && !string.IsNullOrEmpty(equip.ItemInfo.m_strAnimation))
                {
                    aniList.Add(equip.ItemInfo.m_strAnimation);
                }
            }
        }
        return aniList;
    }

    protected AnimationClip GetAniClipBySex(AniMoveState moveState)
    {
        return GetAniClipBySex(moveState.ToString());
    }

    public IEnumerator AddSingleAnimation(string clipName)
    {
        return AddSingleAnimation(clipName, clipName, WrapMode.Once, 0);
    }

    public IEnumerator AddSingleAnimation(string clipName, WrapMode wrapMode, int layer)
    {
        return AddSingleAnimation(clipName, clipName, wrapMode, layer);
    }

    /// <summary>
    /// Loads the clip and adds it to the body's animations under newName.
    /// </summary>
    public IEnumerator AddSingleAnimation(string clipName, string newName, WrapMode wrapMode, int layer)
    {
        if (OwnerAni != null && OwnerAni.GetClip(newName) == null)
        {
            OwnerAni.AddClip(AnimationLoader.GetAnimationClip(clipName), newName, wrapMode, layer);
        }
        yield break;
    }

    /// <summary>
    /// The walk and run clips again, for the wings worn now.
    /// </summary>
    public void ChangeMoveAnimation()
    {
        RemoveWalkAnimation();
        AddWalkAnimation();
    }

    /// <summary>
    /// The walk and run clips for the item shown at the part (wings change them).
    /// </summary>
    public void ChangeMoveAnimation(uint itemType, ItemCloth_Type partType)
    {
        if (partType == ItemCloth_Type.ItemCloth_Type_Wing)
        {
            ChangeMoveAnimation();
        }
    }

    /// <summary>
    /// Stands with the transform's idles; their clips come with the transform's art.
    /// </summary>
    public void UseTransformAnimation()
    {
        PlayMoveAnimation(AniMoveState.Stand);
    }

    /// <summary>
    /// Gives back the effects this style plays; they come with the effect art, so none are held.
    /// </summary>
    public void RecyclePlayingEffect()
    {
    }

    public void PlayMoveAnimation(AniMoveState moveState)
    {
        PlaySingleAnimation(moveState.ToString());
    }

    /// <summary>
    /// Plays the animation once, then goes on to the target.
    /// </summary>
    protected void PlayAnimationEndBlendToTarget(string aniName, string targetName)
    {
        if (OwnerAni != null && OwnerAni.GetClip(aniName) != null)
        {
            OwnerAni.CrossFade(aniName);
            OwnerAni.CrossFadeQueued(targetName);
        }
    }

    protected void PlayAnimationEndBlendToStand(string aniName)
    {
        PlayAnimationEndBlendToTarget(aniName, AniMoveState.Stand.ToString());
    }

    public void ReleaseSingleExtraAni(string aniName)
    {
        if (OwnerAni != null && OwnerAni.GetClip(aniName) != null)
        {
            OwnerAni.RemoveClip(aniName);
        }
    }

    /// <summary>
    /// Seats the player on the owner's vehicle at the given place and plays the vehicle's standby
    /// animation; the clip comes with the vehicle art, so without it nothing plays.
    /// </summary>
    public IEnumerator AddVehicleAnimationWithInfo(uint ownerID, int vehiclePos, VehicleInfo info)
    {
        if (OwnerPlayer != null && OwnerPlayer.RoleAttr != null)
        {
            OwnerPlayer.RoleAttr.VehiclePos = vehiclePos;
        }
        PlaySingleAnimation(info.m_strStandbyAniName);
        yield break;
    }

    /// <summary>
    /// A passenger takes the animation of the owner's vehicle at its place.
    /// </summary>
    public void ChangeOtherVehicleAnimation(uint vehicleID, int vehiclePos, uint ownerID)
    {
        VehicleInfo info = PrideLor.Client.Data.StaticData.VehicleMgr.GetVehicleInfoByID(vehicleID);
        if (info != null)
        {
            StartCoroutine(AddVehicleAnimationWithInfo(ownerID, vehiclePos, info));
        }
    }

    /// <summary>
    /// Off the vehicle: the passenger stands again.
    /// </summary>
    public void ChangeOtherVehicleAnimation()
    {
        PlayMoveAnimation(AniMoveState.Stand);
    }
}
