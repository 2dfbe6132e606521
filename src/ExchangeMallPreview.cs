/*
 * Shows a copy of the main player in a UI preview and dresses it with one item at a time. Prepare
 * runs PreparePlayer, which builds the copy once, places it at a registered model position and
 * gives it a UI role camera and the scrutinize control. ProcDress records the item and runs
 * ProcDressPlayer, which loads that item onto the same copy. Both run as coroutines through
 * CoroutineHelper and share m_Player, so dressing does nothing until a player exists. Clear stops
 * both, releases the model position and destroys the player, after which Prepare builds a new one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ObjectPosition;
using UnityEngine;

public class ExchangeMallPreview : MonoBehaviour
{
    [SerializeField]
    GameObject m_GoLoadingPlayer;
    /// <summary>
    /// The TL and BR transforms give the two corner positions passed to CreateUIRoleCamera.
    /// </summary>
    [SerializeField]
    Transform m_PlayerTransTL;
    [SerializeField]
    Transform m_PlayerTransBR;
    [SerializeField]
    Camera m_Camera;
    [SerializeField]
    PlayerScrutinizeControl m_PlayerCtrl;

    PlayerBase m_Player;
    /// <summary>
    /// True from the start of PreparePlayer until its end.
    /// </summary>
    bool m_bIsPerparePlayer;
    CItemInfo m_LastItemInfo;
    /// <summary>
    /// Position returned by RegistModelPosition; Clear unregisters it only when it is not the zero
    /// vector.
    /// </summary>
    Vector3 m_ObjectPosition = Vector3.zero;

    CoroutineHelper m_PrepareCor;
    CoroutineHelper m_ProcDressCor;

    public CItemInfo LastItemInfo
    {
        get
        {
            return this.m_LastItemInfo;
        }
    }

    public void Prepare()
    {
        // The helper is made on first use and kept, so every later call goes through the same
        // helper.
        if (null == this.m_PrepareCor)
        {
            this.m_PrepareCor = new CoroutineHelper(this, this.PreparePlayer);
        }
        if (null != this.m_PrepareCor)
        {
            this.m_PrepareCor.StartCoroutine(true);
        }
    }    

    public void ProcDress(CItemInfo info)
    {
        // The item is stored before the coroutine starts because ProcDressPlayer reads it from
        // this field, not from a parameter; LastItemInfo reports it even when no player exists to
        // dress.
        this.m_LastItemInfo = info;
        if (null == this.m_ProcDressCor)
        {
            this.m_ProcDressCor = new CoroutineHelper(this, this.ProcDressPlayer);

        }
        if (null != this.m_ProcDressCor)
        {
            this.m_ProcDressCor.StartCoroutine(true);
        }
    }

    public void Clear()
    {
        // The preparation and the dressing are stopped first, as they use the player again after
        // each wait; the loading sign of a stopped preparation goes with it.
        if (null != this.m_PrepareCor)
        {
            this.m_PrepareCor.StopCoroutine();
        }
        if (null != this.m_ProcDressCor)
        {
            this.m_ProcDressCor.StopCoroutine();
        }
        this.IsShowPlayerLoading(false);
        if (m_ObjectPosition != Vector3.zero)
        {
            ObjectPositionData.UnRegistModelPosition(m_ObjectPosition);
        }
        if (null != this.m_Player)
        {
            // The field is cleared first so a preparation started later makes a new player and a
            // dressing started later touches none.
            PlayerBase player = this.m_Player;
            this.m_Player = null;
            player.DestroyUIRoleCamera();
            player.DestroyPlayerImmediate();
        }
    }

    IEnumerator PreparePlayer()
    {
        this.m_bIsPerparePlayer = true;
        // The copy is built only once; a later Prepare on an existing player skips straight to the
        // camera and control setup.
        if (null == this.m_Player)
        {
            this.IsShowPlayerLoading(true);
            this.m_Player = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, true);
            // Nested iterators are stepped by hand: each step of the inner one takes one frame
            // here, and whatever it yields is not passed on to Unity.
            IEnumerator itor = this.m_Player.CreatePhysics(false, PhysicsType.Player);
            while (itor.MoveNext())
            {
                yield return null;
            }
            this.m_Player.CurrentStyle = PlayerStyleType.World;
            // The copy is moved to a position registered for preview models; Clear hands that
            // position back.
            this.m_ObjectPosition = ObjectPositionData.RegistModelPosition();
            this.m_Player.transform.position = this.m_ObjectPosition;
            // The camera and control are set up only after the body exists.
            while (!this.m_Player.BodyCreated)
            {
                yield return null;
            }
        }
        if (null != this.m_Player)
        {
            this.m_Player.CreateUIRoleCamera
            (
                this.m_PlayerTransTL.position,
                this.m_PlayerTransBR.position,
                this.m_Camera,
                new CameraLevel(CameraLevel.UIPlayer)
            );
        }

        if (null != this.m_PlayerCtrl)
        {
            // The control receives the player wrapped in an AllPlayBase with a null second
            // argument.
            AllPlayBase tempAllBase = new AllPlayBase(this.m_Player, null);
            this.m_PlayerCtrl.TargetPlayer = tempAllBase;
        }
        this.IsShowPlayerLoading(false);
        this.m_bIsPerparePlayer = false;        
    }

    IEnumerator ProcDressPlayer()
    {
        // Does nothing when no player exists yet or no item was given.
        if (null != this.m_Player)
        {
            // The item is read once at the start, so a ProcDress call while this runs changes the
            // field but not this local copy.
            CItemInfo itemInfo = this.m_LastItemInfo;
            if (null != itemInfo)
            {
                if (itemInfo.IsCloth() || itemInfo.IsVehicle())
                {
                    // A vehicle needs the body image, effects, cloth effects and vehicle reverted, in
                    // that order, before it is ridden; the tree has no gene-part items to preview.
                    if (itemInfo.IsVehicle())
                    {
                        IEnumerator itor = this.m_Player.ReverBodyToNormalImageAsync();
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        itor = this.m_Player.RevertEffectAsync(false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        itor = this.m_Player.RevertClothEffectAsync();
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        itor = this.m_Player.RevertVehicleAsync(false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                        itor = this.m_Player.LoadVehicleAsync(itemInfo.m_nType, false);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    else
                    {
                        // A cloth item is loaded into the body slot given by GetClothPos, from the
                        // atlas name with a ".clh" suffix, together with the items it excludes.
                        IEnumerator itor = this.m_Player.LoadBodyPartAsync(itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
                // Any item with a shining-jewelry action name, cloth, vehicle or neither, also
                // plays that action after any loading.
                if (null != ShiningJewelryDataMgr.GetShiningJewelryName(itemInfo.m_nType))
                {
                    IEnumerator itor = this.ShowShiningJewelryAnimation(itemInfo);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }
    }

    IEnumerator ShowShiningJewelryAnimation(CItemInfo itemInfo)
    {
        string actionName = ShiningJewelryDataMgr.GetShiningJewelryName(itemInfo.m_nType);
        IEnumerator itor = null;
        // The action plays only when the role style is a PlayerWorldStyle; otherwise the iterator
        // ends without doing anything.
        if ((m_Player.RoleStyle as PlayerWorldStyle) != null)
        {
            PlayerWorldStyle style = (PlayerWorldStyle)m_Player.RoleStyle;
            itor = style.PrepareSingleAnition(actionName, WrapMode.Once, 2);
            while (itor.MoveNext())
            {
                yield return null;
            }                                  
        }
    }

    IEnumerator RevertPlayer()
    {
        // Reverts body image, effects, cloth effects and vehicle in the same order as the vehicle
        // path of ProcDressPlayer, one frame per inner step.
        if (null != this.m_Player)
        {
            IEnumerator itor = this.m_Player.ReverBodyToNormalImageAsync();
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = this.m_Player.RevertEffectAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
            itor = this.m_Player.RevertClothEffectAsync();
            while (itor.MoveNext())
            {
            	yield return null;
            }
            itor = this.m_Player.RevertVehicleAsync(false);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Nothing happens when the loading object is not assigned.
    /// </summary>
    void IsShowPlayerLoading(bool isShow)
    {
        if (null != this.m_GoLoadingPlayer)
        {
            this.m_GoLoadingPlayer.gameObject.SetActive(isShow);
        }
    }
}
