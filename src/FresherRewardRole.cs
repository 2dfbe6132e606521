/*
 * Builds a UI preview of the main player wearing the reward clothes, spread over several frames.
 * Load discards any previous model and starts CreateModelPlayer. That coroutine copies the
 * player's dress, creates physics and loads each cloth's body part and effect. It then sets up a
 * camera between the two dock points and hands the model to the scrutinize control before calling
 * OnFinishLoad. Unload stops a running load and destroys the model and its camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ObjectPosition;
using UnityEngine;

public class FresherRewardRole : MonoBehaviour
{
    [SerializeField]
    Transform m_DockTL;
    
    [SerializeField]
    Transform m_DockBR;
    
    [SerializeField]
    Camera m_DockCamera;
    
    [SerializeField]
    PlayerScrutinizeControl m_PlayerScrutinizeCtrl;
    
    PlayerBase mModelPlayer;

    Coroutine mCoroutine;

    public IEnumerable<CItemInfo> Cloth
    {
        get;
        set;
    }

    public Action OnFinishLoad
    {
        get;
        set;
    }

    public void Load()
    {
        // Unloading first means a repeated Load never leaves two models or two coroutines alive.
        Unload();
        mCoroutine = StartCoroutine(CreateModelPlayer());
    }

    public void Unload()
    {
        // Stopped before the model is destroyed, so the coroutine cannot resume on a model that is
        // gone.
        StopRoleCoroutine();
        
        if (mModelPlayer != null)
        {
            mModelPlayer.DestroyUIRoleCamera();
            mModelPlayer.DestroyPlayerImmediate();
            mModelPlayer = null;
        } 
    }

    void StopRoleCoroutine()
    {
        if (mCoroutine != null)
        {
            StopCoroutine(mCoroutine);
            mCoroutine = null;
        }
    }

    IEnumerator CreateModelPlayer()
    {
        mModelPlayer = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, false);
        mModelPlayer.gameObject.name = "UI_FresherRewardRole";
        mModelPlayer.cachedTransform.position = ObjectPositionData.RegistModelPosition();
        
        IEnumerator itor = mModelPlayer.CreatePhysics(false, PhysicsType.Player);
        // Inner enumerators are stepped by hand, waiting one frame per step.
        while (itor.MoveNext())
        {
            yield return null;
        }

        mModelPlayer.CurrentStyle = PlayerStyleType.World;
        
        // Cloth must be assigned before Load; null entries and items that are not cloth are
        // skipped.
        IEnumerator<CItemInfo> rewards = Cloth.GetEnumerator();
        while (rewards.MoveNext())
        {
            CItemInfo itemInfo = rewards.Current;
            if (itemInfo == null)
            {
                continue;
            }

            if (itemInfo.IsCloth())
            {
                itor = mModelPlayer.LoadBodyPartAsync(itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems, false);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                itor = mModelPlayer.LoadClothEffect(itemInfo.m_nClothEffect, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_ClothColor);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        mModelPlayer.CreateUIRoleCamera(m_DockTL.position, m_DockBR.position, m_DockCamera, new CameraLevel(CameraLevel.UICross), GameLayer.Player_UI, 18);

        AllPlayBase tempAllBase = new AllPlayBase(mModelPlayer, null);
        m_PlayerScrutinizeCtrl.TargetPlayer = tempAllBase;

        // Cleared before the callback, so a later Unload does not try to stop a finished
        // coroutine.
        mCoroutine = null;

        if (OnFinishLoad != null)
        {
            OnFinishLoad();
        }
    }
}
