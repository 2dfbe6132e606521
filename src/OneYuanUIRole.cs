/*
 * Builds a copy of the main player, dressed in the Cloth items, for UI display. Load tears down
 * any earlier copy and starts a coroutine. The coroutine copies the player, places it at a
 * registered model position, creates its physics, then loads each cloth item's body part and
 * effect. It yields one frame per step of each inner enumerator, and OnFinishLoad fires once all
 * items are done. Unload stops the coroutine, destroys the model and releases its position.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.ObjectPosition;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OneYuanUIRole : MonoBehaviour {
    private PlayerBase mModelPlayer;
    private Coroutine mCoroutine ;

    /// <summary>
    /// Position returned by RegistModelPosition, kept so that Unload releases the same slot.
    /// </summary>
    private Vector3 mPostionCach = Vector3.zero ;

    public IEnumerable<CItemInfo> Cloth { get; set; }

    public Action OnFinishLoad { get; set; }

    public PlayerBase PlayerModel {
        get {
            return mModelPlayer;
        }
    }

    public void Load( ) {
        // Unloading first means a second Load leaves no earlier model or coroutine running.
        Unload();
        mCoroutine = StartCoroutine(CreateModelPlayer());
    }

    public void Unload() {
        StopRoleCoroutine();
        if (null != mModelPlayer) {
            mModelPlayer.DestroyUIRoleCamera();
            mModelPlayer.DestroyPlayerImmediate();
            mModelPlayer = null;
            ObjectPositionData.UnRegistModelPosition(mPostionCach);
        }
    }

    private void StopRoleCoroutine() {
        if (null != mCoroutine) {
            StopCoroutine(mCoroutine);
            mCoroutine = null;
        }
    }

    private IEnumerator CreateModelPlayer() {
        // 复制玩家数据
        mModelPlayer = PlayerManager.CopyLogicDress(CommonLogicData.MainPlayer, false);
        mModelPlayer.gameObject.name = "OneYuanRole";
        mModelPlayer.cachedTransform.position = mPostionCach = ObjectPositionData.RegistModelPosition();
        IEnumerator itor = mModelPlayer.CreatePhysics(false);
        while (itor.MoveNext()) {
            yield return null;
        }
        mModelPlayer.CurrentStyle = PlayerStyleType.World;
        // Cloth must be set before Load runs. Null items and items that are not cloth are skipped.
        foreach (CItemInfo itemInfo in Cloth) {
            if (null == itemInfo)
                continue;
            if (!itemInfo.IsCloth())
                continue;
            // 加载服装
            itor = mModelPlayer.LoadBodyPartAsync((byte)itemInfo.m_nType, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems, false);
            while (itor.MoveNext()) {
                yield return null;
            }
            // 加载id服装特效
            itor = mModelPlayer.LoadClothEffect(itemInfo.m_nClothEffect, (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_ClothColor);
            while (itor.MoveNext()) {
                yield return null;
            }
        }
        // Cleared before the callback, so StopRoleCoroutine no longer treats this coroutine as
        // running.
        mCoroutine = null;
        if (null != OnFinishLoad) {
            OnFinishLoad();
        }
    }
}
