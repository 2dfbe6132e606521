/*
 * Shows a curtain effect around a player: it loads a boy or girl curtain prefab, instantiates it
 * on a chosen layer, and drives it from two messenger events whose names subclasses supply. Init
 * registers the listeners. The PrepareCurtain coroutine loads the prefab and then calls
 * OnPrepreEx. A start event shows the curtain, hides body parts and plays the short closing clip.
 * An end event plays the full clip. OnHide tears everything down. mInShowCurtain records whether a
 * matching start has arrived without its end yet, and subclasses hook in through the virtual
 * methods and CheckMessenger.
 */
using System.Collections;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using UnityEngine;

public class PlayerCurtainMgrBase
{
    /// <summary>
    /// Set true by a passing start event; cleared by OnEnd and PrepareCurtain. While it is true,
    /// repeated starts do not replay the curtain.
    /// </summary>
    protected bool mInShowCurtain;
    protected GameObject mCurtain;

    protected PlayerBase mPlayer;
    /// <summary>
    /// Name under which frames of the gender clip are registered as a second clip; OnStart plays
    /// it.
    /// </summary>
    protected string mCloseCurtain = "close_curtain";
    
    /// <summary>
    /// Empty means no prefab reference is held, so ReleaseCurtain skips the release.
    /// </summary>
    protected string mCurPrefabName = string.Empty;

    protected Animation mCurtainAni;

    protected GameLayer mLayer = GameLayer.NONE;

    protected IPlayerCurtainCtrl mCurtainCtrl;

    /// <summary>
    /// Listeners are added under this name in Init and removed under it in RemvemeMessenger, so it
    /// must return the same value between those calls.
    /// </summary>
    public virtual string StartMessengerDef 
    { 
        get 
        {
            return string.Empty;
        } 
    }

    public virtual string EndMessengerDef 
    { 
        get 
        {
            return string.Empty;
        } 
    }

    public virtual bool EnableCollider 
    { 
        get 
        {
            return false;
        } 
    }

    /// <summary>
    /// Must be paired with OnHide, which removes the listeners registered here.
    /// </summary>
    public void Init(PlayerBase player, GameLayer layer)
    {
        mPlayer = player;
        mLayer = layer;
        AddMessenger();
    }

    /// <summary>
    /// Subclass cleanup runs first while the curtain still exists. Listeners are removed before the
    /// instance is destroyed. The prefab reference is released last, after the instance built from
    /// it is gone.
    /// </summary>
    public void OnHide()
    {
        OnHideEx();
        StopCurtainAni();
        RemvemeMessenger();
        ReleaseCurtainGo();
        if (mPlayer != null)
        {
            SetPlayerPartState(mPlayer, true);
        }
        mPlayer = null;
        ReleaseCurtain();
    }

    public virtual void OnAniEnd()
    { }

    protected virtual void OnHideEx()
    { }

    /// <summary>
    /// Coroutine that steps the loader's enumerator and yields one frame per step until loading
    /// finishes, then resets the show flag and shows body parts. OnPrepreEx runs even when there is
    /// no player.
    /// </summary>
    public IEnumerator PrepareCurtain()
    {
        if (mPlayer != null)
        {
            mCurPrefabName = GetCurtainPrefabName();
            IEnumerator itor = PrefabLoader.LoadPrefabSync(mCurPrefabName, false);
            while (itor.MoveNext())
            {
                yield return null;
            }

            mInShowCurtain = false;
            SetPlayerPartState(mPlayer, true);
        }
        OnPrepreEx();
    }

    /// <summary>
    /// Instantiates only once per curtain, from the prefab already loaded under mCurPrefabName.
    /// Boys get a uniform 1.058 scale, giving (1.058, 1.058, 1.058); everyone else keeps (1, 1, 1).
    /// </summary>
    protected void InitCurtainGo()
    {
        if (mCurtain == null)
        {
            Object goPrefab = PrefabLoader.GetPrefab(mCurPrefabName);
            if (goPrefab != null)
            {
                mCurtain = Object.Instantiate(goPrefab) as GameObject;
                mCurtainAni = mCurtain.animation;
                var altitudeVector = Vector3.one;
                if(mPlayer.RoleAttr != null && mPlayer.RoleAttr.IsBoy)
                {
                    altitudeVector *= 1.058f;
                }
                mCurtain.transform.localScale = altitudeVector;
                
                mCurtainCtrl = mCurtain.GetComponent<IPlayerCurtainCtrl>();
                CommonFunc.SetLayer(mCurtain, mLayer, true);
                if (mCurtainCtrl != null)
                {
                    mCurtainCtrl.Init(this);
                }
                if (mCurtainAni != null)
                {
                    AnimationClip clip = mCurtainAni.GetClip(GetAniClipName());
                    if (clip != null)
                    {
                        // Copies frames 1 to 2 of the gender clip as the short close_curtain clip.
                        mCurtainAni.AddClip(clip, mCloseCurtain, 1, 2);
                    }
                    // Keeps the curtain still until OnStart plays a clip.
                    mCurtainAni.playAutomatically = false;
                }
                if (CommonLogicData.UnityLogic != null)
                {
                    string aniClipName = GetAniClipName();
                    // Hooks an animation event named OnAniLoopEnd onto the full gender clip,
                    // targeting the curtain instance.
                    CommonLogicData.UnityLogic.AddAnimationEvent(aniClipName, mCurtainAni, mCurtain, mCurtain, "OnAniLoopEnd");
                }
            }
        }
    }

    /// <summary>
    /// Clears all three references so later null checks treat the curtain as absent.
    /// </summary>
    protected void ReleaseCurtainGo()
    {
        if (mCurtain != null)
        {
            Object.Destroy(mCurtain);
        }
        mCurtain = null;
        mCurtainAni = null;
        mCurtainCtrl = null;
    }

    /// <summary>
    /// The base version rejects every event, so the curtain reacts only when a subclass overrides
    /// this.
    /// </summary>
    protected virtual bool CheckMessenger(object param)
    {
        return false;
    }

    protected void SetCurtainState(bool show)
    {
        if (mCurtain != null)
        {
            mCurtain.SetActive(show);
        }
    }

    private void AddMessenger()
    {
        Messenger<object>.AddListener(StartMessengerDef, OnStart);
        Messenger<object>.AddListener(EndMessengerDef, OnEnd);
    }

    protected void RemvemeMessenger()
    {
        Messenger<object>.RemoveListener(StartMessengerDef, OnStart);
        Messenger<object>.RemoveListener(EndMessengerDef, OnEnd);
    }

    /// <summary>
    /// Sends OnOutCurtain to the player without touching mCurtainAni; DontRequireReceiver avoids an
    /// error when nothing handles it.
    /// </summary>
    protected void StopCurtainAni()
    {
        if(mPlayer != null)
            mPlayer.SendMessage("OnOutCurtain", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Hides the wing, hip, both hand items, shoulders and title while the curtain is up, and shows
    /// them again afterwards.
    /// </summary>
    protected void SetPlayerPartState(PlayerBase player, bool show)
    {
        if (player != null)
        {
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_Wing, show);
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_Hip, show);
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_LeftHand, show);
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_RightHand, show);
            player.SetBodyPartState(ItemCloth_Type.ItemCloth_Type_Shoulders, show);
            if (player.RoleTitle != null)
            {
                player.RoleTitle.EnableTitle(show);
            }
        }
    }

    protected virtual void OnPrepreEx()
    { }

    protected virtual void OnStartEx()
    { }

    protected void ReleaseCurtain()
    {
        // Releases the prefab at most once; clearing the name makes a second call a no-op.
        if (!string.IsNullOrEmpty(mCurPrefabName))
            PrefabLoader.ReleasePrefab(mCurPrefabName);
        mCurPrefabName = string.Empty;
    }

    /// <summary>
    /// Boys get the boy prefab; everyone else, including a missing player or RoleAttr, gets the
    /// girl prefab.
    /// </summary>
    private string GetCurtainPrefabName()
    {
        if(mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.IsBoy)
        {
            return "pr_curtain_boy";
        }
        return "pr_curtain_girl";
    }
    private string GetAniClipName()
    {
        if(mPlayer != null && mPlayer.RoleAttr != null && mPlayer.RoleAttr.IsBoy)
        {
            return "gengyishi_boy";
        }
        return "gengyishi_girl";
    }

    /// <summary>
    /// A player with a vehicle main object skips the curtain in both OnStart and OnEnd.
    /// </summary>
    private bool HasVehicle()
    {
        bool hasVehicle = false;
        if(mPlayer != null)
        {
            GameObject vehicleGo = mPlayer.GetVehicleMainGo();
            if (vehicleGo != null)
            {
                hasVehicle = true;
            }
        }
        return hasVehicle;
    }

    /// <summary>
    /// OnStartEx runs before the curtain is activated, so the subclass camera is placed before
    /// anything shows. The flag is set even when it was already true, so a duplicate start changes
    /// nothing.
    /// </summary>
    private void OnStart(object param)
    {
        if (CheckMessenger(param) && !HasVehicle())
        {
            if (!mInShowCurtain)
            {
                OnStartEx();
                SetCurtainState(true);
                SetPlayerPartState(mPlayer, false);
                if (mCurtainAni != null)
                {
                    mCurtainAni.Play(mCloseCurtain);
                }
                if(mPlayer != null)
                    mPlayer.SendMessage("OnInCurtain", SendMessageOptions.DontRequireReceiver);
            }
            mInShowCurtain = true;
        }
    }

    /// <summary>
    /// Clears the flag even when a vehicle skips the animation, so each start is ended once. The
    /// closing clip is stopped and the full gender clip plays; OnAniEnd then sees the flag cleared.
    /// </summary>
    private void OnEnd(object param)
    {
        if (CheckMessenger(param) && mInShowCurtain)
        {
            mInShowCurtain = false;
            if (!HasVehicle() && mCurtainAni != null)
            {
                string aniClipName = GetAniClipName();
                if (mCurtainAni.isPlaying)
                    mCurtainAni.Stop();
                mCurtainAni.Play(aniClipName);
            }
        }
    }
}
