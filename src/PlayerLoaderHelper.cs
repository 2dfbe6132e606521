/*
 * Dresses a preview player model in a list of items, in coroutines that advance one step per
 * frame. RequestPreviewEquip stores the model and an optional extra loader, then runs
 * ProcDressPlayer through a CoroutineHelper created on first use. ProcDressPlayer hides the model
 * and shows the loading sprite, creates physics, loads each clothing item, runs the extra loader,
 * and then shows the model and hides the sprite. UnLoadPlayer stops that coroutine before
 * destroying the model at once.
 */
using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using UnityEngine;


// 加载玩家的换装(支持同动作和换动作换装)
[Serializable]
public class PlayerLoaderHelper
{

    // 加载玩家预览界面
    [UnityEngine.SerializeField]
    private GameObject m_SpriteLoading;


    private PlayerBase m_PlayerModel;


    private CallbackReturn<IEnumerator> m_LoadOther;

    private CoroutineHelper<CItemInfo[]> m_PrepareCor;

   
    // 请求预览玩家的装备
    public void RequestPreviewEquip(PlayerBase player, CallbackReturn<IEnumerator> loadOther, params CItemInfo[] itemInfoList)
    {

        m_PlayerModel = player;
        m_LoadOther = loadOther;

        if (m_PrepareCor == null)
        {
            m_PrepareCor = new CoroutineHelper<CItemInfo[]>(MainCoroutine.mainCoroutine, ProcDressPlayer);
        }

        // The same helper is reused for every request, with the item array passed as the
        // coroutine's argument.
        m_PrepareCor.StartCoroutine(itemInfoList, true);
    }

    // 卸载pb界面
    public void UnLoadPlayer()
    {

        // 强制立即销毁玩家
        if (null != m_PrepareCor)
        {
            m_PrepareCor.StopCoroutine();
        }

        if (null != m_PlayerModel)
        {
           m_PlayerModel.DestroyPlayerImmediate();
        }
        
    }


    private IEnumerator ProcDressPlayer(params CItemInfo[] itemList)
    {

        // With no model the coroutine ends before the loading sprite is shown.
        if (null == m_PlayerModel)
            yield break;

        UIUtils.SetActive(m_SpriteLoading, true);

        // 关闭显示
        m_PlayerModel.IsToShow = false;

        // 创建pb
        IEnumerator itor = m_PlayerModel.CreatePhysics(false);
        // Inner enumerators are stepped by hand and each step yields null, so whatever an inner
        // step yields is dropped and every step takes one frame.
        while(itor.MoveNext())
        {
            yield return null;
        }

        // 装备衣服
        itor = ProcDressCloth(itemList);
        while (itor.MoveNext())
        {
            yield return null;
        }

        // 其他内容
        if (null != m_LoadOther)
        {
            itor = m_LoadOther();
            while(itor.MoveNext())
            {
                yield return null;
            }
        }

        // 显示玩家
        m_PlayerModel.IsToShow = true;

        UIUtils.SetActive(m_SpriteLoading, false);
    }

    // 处理pb装衣 使用itemInfoList
    private IEnumerator ProcDressCloth(params CItemInfo[] itemInfoList)
    {
       

        //如果列表为空
        if (null == itemInfoList || itemInfoList.Length <= 0)
            yield break;

        // pb没有加载 不理
        if (null == m_PlayerModel)
            yield break;

        // 遍历需要装备的衣服
        foreach (var itemInfo in itemInfoList)
        {
            // itemInfo为空 不理
            if (null == itemInfo)
                continue;
            
            // 如果是外观形象 (the tree dresses by item type; the items ExcludeItems names come off)
            if (!itemInfo.IsCloth())
                continue;

            {
                // The slot from GetClothPos drives both loads: first the body part, from the atlas
                // name with .clh appended, then the cloth effect with the item's colour.
                ItemCloth_Type clothType = (ItemCloth_Type)itemInfo.GetClothPos();

                // 装入新装备
                IEnumerator itor = m_PlayerModel.LoadBodyPartAsync(itemInfo.m_nType, clothType, itemInfo.m_strAtlas + ".clh", itemInfo.ExcludeItems, false);
                while (itor.MoveNext()) yield return null;

                itor = m_PlayerModel.LoadClothEffect(itemInfo.m_nClothEffect, clothType, itemInfo.m_ClothColor);
                while (itor.MoveNext()) yield return null;
            }
        }
    }


}
