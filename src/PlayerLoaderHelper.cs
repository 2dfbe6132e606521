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


    /// <summary>
    /// Model being previewed. Each request replaces it, and UnLoadPlayer destroys whatever was last
    /// set.
    /// </summary>
    private PlayerBase m_PlayerModel;


    /// <summary>
    /// Optional extra loading step. It runs after the clothes are attached and before the player is
    /// shown again.
    /// </summary>
    private CallbackReturn<IEnumerator> m_LoadOther;

    /// <summary>
    /// Created on the first request and reused. Every later request restarts it with a new item
    /// list.
    /// </summary>
    private CoroutineHelper<CItemInfo[]> m_PrepareCor;

   
    // 请求预览玩家的装备
    public void RequestPreviewEquip(PlayerBase player, CallbackReturn<IEnumerator> loadOther, params CItemInfo[] itemInfoList)
    {

        m_PlayerModel = player;
        m_LoadOther = loadOther;

        if (m_PrepareCor == null)
        {
            // Every run dresses whatever m_PlayerModel holds when ProcDressPlayer starts, not the
            // player the helper was first built for.
            m_PrepareCor = new CoroutineHelper<CItemInfo[]>(MainCoroutine.mainCoroutine, ProcDressPlayer);
        }

        // Each call passes its own item list, so a second request dresses from that list only.
        m_PrepareCor.StartCoroutine(itemInfoList, true);
    }

    // 卸载pb界面
    public void UnLoadPlayer()
    {

        // 强制立即销毁玩家
        if (null != m_PrepareCor)
        {
            // Stop the dressing coroutine before destroying, so no later step touches a destroyed
            // model.
            m_PrepareCor.StopCoroutine();
        }

        if (null != m_PlayerModel)
        {
           // Kept null-safe so unloading works even if no preview was ever requested.
           m_PlayerModel.DestroyPlayerImmediate();
        }
        
    }


    /// <summary>
    /// Fixed order: create physics, attach clothes, run the extra loader, then show. With no model
    /// it exits before showing the loading sprite.
    /// </summary>
    private IEnumerator ProcDressPlayer(params CItemInfo[] itemList)
    {

        if (null == m_PlayerModel)
            yield break;

        UIUtils.SetActive(m_SpriteLoading, true);

        // 关闭显示
        m_PlayerModel.IsToShow = false;

        // 创建pb
        IEnumerator itor = m_PlayerModel.CreatePhysics(false);
        // Nested steps are drained by hand, yielding one frame per step, so long loads spread
        // across frames.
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
            // The callback is called on every run, so each preview gets a fresh enumerator.
            itor = m_LoadOther();
            while(itor.MoveNext())
            {
                yield return null;
            }
        }

        // 显示玩家
        m_PlayerModel.IsToShow = true;

        // The loading sprite is hidden only after every step has finished.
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
            
            // 如果是外观形象

            {
                // 获取衣服的逻辑树
                PlayerBase.LogicClothData logiClothData = m_PlayerModel.LCache.GetCacheLogicTreeByItemId(itemInfo.BaseId);


                
                // 如果是DIY形象
                if (null != itemInfo as GeneInfo)
                {
                    // Gene items are reloaded in place: unload the old gene part, register the new
                    // one, then reattach it.
                    GeneInfo geneInfo = itemInfo as GeneInfo;
                    
                    // Items whose BaseId has no cached logic tree are skipped silently.
                    if ((null == logiClothData))
                        continue;

                    PlayerBase.ResourceClothData resourceClothData = null;

                    // 卸载 DIY 衣服
                    resourceClothData = m_PlayerModel.GetResourcesCloth(logiClothData.logicTree).UnLoadGene(itemInfo as GeneInfo);

                    // If nothing was unloaded for this gene, it is not reattached either.
                    if (null == resourceClothData)
                        continue;
                    DebugUtils.Log("资源层卸载DIY 部件==" + geneInfo.BaseId);


                    /*
                     *      DIY 衣装 - 重载
                     */

                    {
                        {
                            // This wraps the caller's item object itself. Setting Number to 1
                            // changes that shared item.
                            resourceClothData = new PlayerBase.ResourceClothData();
                            resourceClothData.curItem = geneInfo;
                            resourceClothData.curItem.Number = 1;
                        }
                    }
                    {
                        // Registered under the item's BaseId before attaching, so the attach steps
                        // find it in the resource tree.
                        m_PlayerModel.GetResourcesCloth(logiClothData.logicTree).AddGeneCloth(resourceClothData.curItem.BaseId, resourceClothData);


                    }

                    /*
                     *      DIY 衣装 - 重挂
                     */

                    {
                        // Attach order is logic, then root, then bone. Each step is drained frame
                        // by frame.
                        IEnumerator itor = resourceClothData.AttachLogic();
                        while (itor.MoveNext()) yield return null;

                        itor = resourceClothData.AttachRoot();
                        while (itor.MoveNext()) yield return null;

                        itor = resourceClothData.AttachBone();
                        while (itor.MoveNext()) yield return null;
                    }
                }
                else
                {
                    // Ordinary clothes also need a cached logic tree. Without one the item is
                    // skipped.
                    if ((null == logiClothData))
                        continue;

                    // 实例化资源树
                    PlayerBase.ResourceClothData resourceClothData = null;
                   
                    // 卸载parent衣服
                    resourceClothData = m_PlayerModel.GetResourcesCloth(logiClothData.logicTree).UnLoadCloth(logiClothData.logicTree.ClothType);

                    // This only logs. A null here means nothing of that type was worn.
                    if (null != resourceClothData)
                        DebugUtils.Log("资源层卸载外观==" + resourceClothData.curItem.BaseId);

                    // 如果是外观形象 - clothTree 装入新装备
                    {
                        // Same as the gene path: this wraps and mutates the caller's item, forcing
                        // Number to 1.
                        resourceClothData = new PlayerBase.ResourceClothData();
                        resourceClothData.curItem = itemInfo;
                        resourceClothData.curItem.Number = 1;

                        // 添加到资源层级
                        IItemCloth itemCloth = ItemDataManager.GetInstance().GetItemBySuitID(resourceClothData.curItem.BaseId) as IItemCloth;
                        // The item is looked up by suit id. If it is missing the item is skipped,
                        // but the previous cloth has already been unloaded.
                        if (null == itemCloth)
                        {
                            // 装备未找到
                            DebugUtils.LogError(string.Format("编号{0}的装备未找到", resourceClothData.curItem.BaseId));
                            continue;
                        }
                        // The slot comes from the item data's Cloth_Type, not from the logic
                        // tree's ClothType used for the unload.
                        m_PlayerModel.GetResourcesCloth(logiClothData.logicTree).SetCurrentCloth(itemCloth.Cloth_Type, resourceClothData);
                    }

                    // 联动
                    {
                        {

                            // For these suit ids, the matching top or bottom resource is unloaded,
                            // but only when no top or bottom item is recorded for that slot.
                            if (itemInfo.BaseId == CItemInfo.MaleTwoPieceSuitId)
                            {
                                CItemInfo topClothItem = m_PlayerModel.GetClothByType(logiClothData.logicTree, ItemCloth_Type.ICs_TopClothes);
                                if (null == topClothItem)
                                {
                                    resourceClothData = m_PlayerModel.GetResourcesCloth(logiClothData.logicTree).UnLoadCloth(ItemCloth_Type.ICs_TopClothes);

                                    if (null != resourceClothData)
                                        DebugUtils.Log("卸载连体外观==" + resourceClothData.curItem.BaseId);
                                }
                            }
                            else if (itemInfo.BaseId == CItemInfo.FemaleTwoPieceSuitId)
                            {
                                CItemInfo topClothItem = m_PlayerModel.GetClothByType(logiClothData.logicTree, ItemCloth_Type.ICs_TopClothes);
                                if (null == topClothItem)
                                {
                                    resourceClothData = m_PlayerModel.GetResourcesCloth(logiClothData.logicTree).UnLoadCloth(ItemCloth_Type.ICs_TopClothes);

                                    if (null != resourceClothData)
                                        DebugUtils.Log("卸载连体外观==" + resourceClothData.curItem.BaseId);
                                }
                            }
                            else if (itemInfo.BaseId == CItemInfo.MaleSportSuitId)
                            {
                                // Sport suits do the same check, but on the bottom slot instead of
                                // the top.
                                CItemInfo bottomClothItem = m_PlayerModel.GetClothByType(logiClothData.logicTree, ItemCloth_Type.ICs_BottomClothes);

                                if (null == bottomClothItem)
                                {
                                    resourceClothData = m_PlayerModel.GetResourcesCloth(logiClothData.logicTree).UnLoadCloth(ItemCloth_Type.ICs_BottomClothes);

                                    if (null != resourceClothData)
                                        DebugUtils.Log("卸载连体外观==" + resourceClothData.curItem.BaseId);
                                }
                            }
                            else if (itemInfo.BaseId == CItemInfo.FemaleSportSuitId)
                            {

                                CItemInfo bottomClothItem = m_PlayerModel.GetClothByType(logiClothData.logicTree, ItemCloth_Type.ICs_BottomClothes);

                                if (null == bottomClothItem)
                                {
                                    resourceClothData = m_PlayerModel.GetResourcesCloth(logiClothData.logicTree).UnLoadCloth(ItemCloth_Type.ICs_BottomClothes);

                                    if (null != resourceClothData)
                                        DebugUtils.Log("卸载连体外观==" + resourceClothData.curItem.BaseId);
                                }
                            }

                        }
                    }
                    {
                        // Same logic, root, bone attach order as the gene path.
                        IEnumerator itor = resourceClothData.AttachLogic();
                        while (itor.MoveNext()) yield return null;

                        itor = resourceClothData.AttachRoot();
                        while (itor.MoveNext()) yield return null;

                        itor = resourceClothData.AttachBone();
                        while (itor.MoveNext()) yield return null;
                    }
                }
            }
        }
    }


}
