/*
 * Builds and places up to two character models for one ranking entry. LoadModel cancels any
 * running load, starts LoadPlayer on the MonoB host and waits for it. It then calls
 * OnFinishLoadModel, which also happens when ModelInfo is null. LoadPlayer creates one model per
 * person in ModelInfo.m_rankInfo.PersonInfos through CreatePlayerModel and files each model into
 * the boy or girl slot by its resolved sex. It then applies a random looping review animation to
 * each slot. Trans and Show move or toggle whatever models exist, and ClearModelDatas stops
 * loading and destroys them. MonoB must be set for loading to run, and Trans must be set before
 * it, because creation reads Trans.position.
 */
using System;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Rank;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Ranking;
using UnityEngine;

public class RankModel
{
    private const string s_RoleNamePrefix = @"__RankingModel__";
    private Vector3 m_position = Vector3.zero;

    private PrideLor.Client.Common.CoroutineHelper m_loadCoroutine;

    /// <summary>
    /// 男角色
    /// </summary>
    private PlayerBase m_BoyPlayer;
    /// <summary>
    /// 女角色
    /// </summary>
    private PlayerBase m_GirlPlayer;
    /// <summary>
    /// 角色位置
    /// </summary>
    private Transform m_trans;

    /// <summary>
    /// 是否显示角色
    /// </summary>
    private bool m_bShow;

    /// <summary>
    /// 详细信息数据
    /// </summary>
    public RankModelTypeInfo ModelInfo { get; set; }

    public MonoBehaviour MonoB { get; set; }
    public Camera RoleCamera { get; set; }
    public Action<RankModelTypeInfo> OnFinishLoadModel { get; set; }
    /// <summary>
    /// 获取角色
    /// </summary>
    public NewPlayer[] Players
    {
        // Always a two-element array, boy first and girl second; an entry is null when its slot is
        // empty or the player is not a NewPlayer.
        get { return new[] { m_BoyPlayer as NewPlayer, m_GirlPlayer as NewPlayer }; }
    }
    /// <summary>
    /// 获取/修改角色位置
    /// </summary>
    public Transform Trans
    {
        get { return m_trans; }
        // Only models that already exist are moved. A null value sends both to the world origin
        // with identity rotation, and models created later copy Trans themselves in
        // CreatePlayerModel.
        set
        {
            m_trans = value;
            if (null != value)
            {
                if (m_BoyPlayer != null)
                {
                    m_BoyPlayer.cachedTransform.position = m_trans.position;
                    m_BoyPlayer.cachedTransform.rotation = m_trans.rotation;
                }
                if (m_GirlPlayer != null)
                {
                    m_GirlPlayer.cachedTransform.position = m_trans.position;
                    m_GirlPlayer.cachedTransform.rotation = m_trans.rotation;
                }
            }
            else
            {
                if (m_BoyPlayer != null)
                {
                    m_BoyPlayer.cachedTransform.position = Vector3.zero;
                    m_BoyPlayer.cachedTransform.rotation = Quaternion.identity;
                }
                if (m_GirlPlayer != null)
                {
                    m_GirlPlayer.cachedTransform.position = Vector3.zero;
                    m_GirlPlayer.cachedTransform.rotation = Quaternion.identity;
                }
            }
        }
    }
    /// <summary>
    /// 显示/隐藏角色
    /// </summary>
    public bool Show
    {
        get { return m_bShow; }
        // SetActive is called only when the active state differs. The flag is not reapplied to
        // models that CreatePlayerModel creates afterwards.
        set
        {
            m_bShow = value;
            if (m_BoyPlayer != null && m_BoyPlayer.cachedGameObject.activeSelf != m_bShow)
            {
                m_BoyPlayer.cachedGameObject.SetActive(m_bShow);
            }
            if (m_GirlPlayer != null && m_GirlPlayer.cachedGameObject.activeSelf != m_bShow)
            {
                m_GirlPlayer.cachedGameObject.SetActive(m_bShow);
            }
        }
    }

    /// <summary>
    /// Handle of the LoadPlayer run started on MonoB, kept so that StopCoroutine can cancel it.
    /// </summary>
    private UnityEngine.Coroutine m_coroutine;
    /// <summary>
    /// 加载角色模型
    /// </summary>
    public IEnumerator LoadModel()
    {
        // Only the running load is cancelled here; models already assigned stay in their slots
        // until ClearModelDatas.
        StopCoroutine();
        if (ModelInfo != null)
        {
            yield return StartCoroutine();
        }

        // Fires after the load finishes, and also right away when ModelInfo is null, passing
        // whatever ModelInfo currently holds.
        if (OnFinishLoadModel != null)
        {
            OnFinishLoadModel(ModelInfo);
        }
    }




    /// <summary>
    /// 加载排行玩家
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadPlayer()
    {
        RankModelTypeInfo data = ModelInfo;
        // Without ranking info the coroutine ends at once and no models are built.
        if (data == null || data.m_rankInfo == null)
        {
            yield break;
        }
        // Nested iterators are stepped by hand, one MoveNext per frame. Whatever they yield,
        // including waits from CreatePhysics, is replaced by a single-frame wait.
        var itor = ShowPlayersAsync();
        while (itor.MoveNext())
        {
            yield return null;
        }
        // Element 0 is the male parameter and element 1 the female one. LoadStyle ignores an empty
        // slot, so with one person only that person's slot gets a style.
        IReviewStyleParam[] styleParam = GetARandomParam();
        itor = LoadStyle(m_BoyPlayer, styleParam[0]);
        while (itor.MoveNext())
        {
            yield return null;
        }
        itor = LoadStyle(m_GirlPlayer, styleParam[1]);
        while (itor.MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// 获取随机的观赏参数
    /// </summary>
    /// <returns></returns>
    private IReviewStyleParam[] GetARandomParam()
    {
        string actionID;
        string actionID_female;
        // The rank type selects a pair of action ids, one for the male slot and one for the female
        // slot.
        RankingData.GetRandomActionByRankType(ModelInfo.m_rankType, out actionID, out actionID_female);

        // Both clips use WrapMode.Loop, so the chosen action repeats for as long as the model is
        // shown.
        RankAniClipInfo clip = new RankAniClipInfo(actionID, WrapMode.Loop, 2, 0);
        RankAniClipInfo clip_female = new RankAniClipInfo(actionID_female, WrapMode.Loop, 2, 0);
        IReviewStyleParam[] styleParam = new IReviewStyleParam[]
                                        {
                                            new RankUIStyleParam(5, clip, null),
                                            new RankUIStyleParam(5, clip_female, null),
                                        };
        return styleParam;
    }
    /// <summary>
    /// 设置角色风格参数
    /// </summary>
    /// <param name="player"></param>
    /// <returns></returns>
    private IEnumerator LoadStyle(PlayerBase player, IReviewStyleParam styleParam)
    {
        if (null == player)
        {
            yield break;
        }
        // A null parameter falls back to World style. Otherwise the style switches to Review and,
        // if RoleStyle is then a PlayerReviewStyle, the parameter is assigned and played.
        if (styleParam == null)
        {
            player.CurrentStyle = PlayerStyleType.World;
        }
        else
        {
            player.CurrentStyle = PlayerStyleType.Review;
            PlayerReviewStyle style = player.RoleStyle as PlayerReviewStyle;
            if (style != null)
            {
                style.Param = styleParam;
                style.Play();
            }
        }
        // Costs the caller one frame after the style is set.
        yield return null;
    }
    /// <summary>
    /// 异步显示玩家模型
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowPlayersAsync()
    {
        CRankingDataInfo dataInfo = ModelInfo.m_rankInfo;
        IEnumerator itor = null;
        int count = dataInfo.PersonInfos.Count;
        // Persons are built one after another, each finishing its physics before the next starts.
        for (int i = 0; i < count; ++i)
        {
            itor = CreatePlayerModel(dataInfo, i, count == 1);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    /// <summary>
    /// 创建模型
    /// </summary>
    /// <param name="dataInfo">个人排行信息</param>
    /// <param name="index">PersonInfos索引</param>
    /// <param name="isSingle">是否单人</param>
    /// <returns></returns>
    private IEnumerator CreatePlayerModel(CRankingDataInfo dataInfo, int index, bool isSingle)
    {
        // Guards the index into PersonInfos; a bad index or null data only logs an error and
        // yields nothing.
        if (dataInfo != null && dataInfo.PersonInfos != null && dataInfo.PersonInfos.Count > index)
        {
            CRankingPlayerInfo info = dataInfo.PersonInfos[index];
            //获取真实性别
            Sex_Type sexType = GetSexType(dataInfo, info);
            //创建角色
            PlayerBase player = CreatePlayerLogic(dataInfo, sexType, index);
            // Null when the PersonInfos entry at this index is null.
            if (player != null)
            {
                // Trans must already be set; a null Trans throws here.
                player.cachedTransform.position = Trans.position;
                player.cachedTransform.rotation = Trans.rotation;
                // The slot follows the resolved sex, so a second person with the same resolved sex
                // replaces the first one in that slot.
                if (sexType == Sex_Type.Female)
                {
                    m_GirlPlayer = player;
                }
                else
                {
                    m_BoyPlayer = player;
                }
                // Physics is created with the PhysicsType.Medium setting and drained step by step
                // before the model is adjusted further.
                IEnumerator itor = player.CreatePhysics(false, PhysicsType.Medium);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                //处理异性情况
                if (info.Sex != (byte)sexType)
                {
                    // Runs only when the resolved sex differs from the stored one. Example: a
                    // stored female forced to Male is scaled to 1.058, and a stored male forced to
                    // Female is reset to scale 1.
                    ResetRoleSize(player, sexType);
                }
                //头部Lookat
                var lookCom = player.cachedGameObject.GetComponent<XQLookAtForward>();
                // The look-at component is added only when missing, and LookTarget is set only
                // then. An existing component keeps its old target, and the target stays unset
                // when RoleCamera is null.
                if (null == lookCom)
                {
                    lookCom = player.cachedGameObject.AddComponent<XQLookAtForward>();
                    if (RoleCamera != null)
                    {
                        lookCom.LookTarget = RoleCamera.transform;
                    }
                }
            }
            else
            {
                Debug.LogError(@"NewPlayer create failed.");
            }
        }
        else
        {
            Debug.LogError("Function CreatePlayerModel's parameter 'info' is null.");
        }
    }
    /// <summary>
    /// 获取角色的性别
    /// </summary>
    /// <param name="info">玩家信息</param>
    /// <returns>性别类型</returns>
    private Sex_Type GetSexType(CRankingDataInfo dataInfo, CRankingPlayerInfo info)
    {
        // Starts from the stored sex. When SmallRoleId is non-zero, the person whose RoleId
        // matches becomes Female and every other person becomes Male. Example: with SmallRoleId
        // 42, persons 42 and 7 resolve to Female and Male whatever their stored sex.
        Sex_Type sexType = (Sex_Type)info.Sex;
        if (dataInfo.SmallRoleId != 0)
        {
            if (info.RoleId == dataInfo.SmallRoleId)
            {
                sexType = Sex_Type.Female;
            }
            else
            {
                sexType = Sex_Type.Male;
            }
        }

        return sexType;
    }
    /// <summary>
    /// 创建玩家实体
    /// </summary>
    /// <param name="randData"></param>
    /// <param name="sexType"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    private PlayerBase CreatePlayerLogic(CRankingDataInfo randData, Sex_Type sexType, int index)
    {
        // The model's sex comes from the stored info.Sex, not from the sexType argument;
        // ResetRoleSize later adjusts scale when the two disagree.
        PlayerBase logicPlayer = null;
        CRankingPlayerInfo info = randData.PersonInfos[index];
        if (info != null)
        {
            BriefAttr attr = new BriefAttr();
            // The display name is DisplayedDatas[1]; with fewer than two entries the name is left
            // unset.
            if (randData.DisplayedDatas != null && randData.DisplayedDatas.Count >= 2)
            {
                attr.m_strRoleName = randData.DisplayedDatas[1];
            }
            attr.m_bIsBoy = info.Sex == (byte)Sex_Type.Male;
            attr.m_nSkinColor = info.Skin;
            attr.m_bIsVIP = info.IsVIP;
            attr.m_nVIPLevel = info.VIPLevel;
            attr.m_nTransformId = info.TransformId;
            // The result is used without a null check on the next line.
            logicPlayer = PlayerManager.CreateLogic(attr, true, info.ItemPacket, info.GenePacket, false);
            // Moves the model between GameLayer.Player_UI and GameLayer.Player before clothes are
            // filtered.
            logicPlayer.ChangeCurrentLayer(GameLayer.Player_UI, GameLayer.Player);
            FilterClothes(logicPlayer);
        }
        return logicPlayer;
    }
    private void ResetRoleSize(PlayerBase player, Sex_Type sexType)
    {
        // Male gives a uniform scale of 1.058; any other sex gives 1. The scale is set on
        // player.transform.
        Vector3 scale = Vector3.one;
        if (sexType == Sex_Type.Male)
        {
            scale = Vector3.one * 1.058f;
        }
        player.transform.localScale = scale;
    }
    /// <summary>
    /// 移除服装以外的装备
    /// </summary>
    /// <param name="player">角色</param>
    private void FilterClothes(PlayerBase player)
    {
        // Players that are not NewPlayer keep their items unchanged.
        NewPlayer mPlayer = player as NewPlayer;
        if (null == mPlayer)
        {
            return;
        }

        // Each item in the ClothCapsule column is passed to FilterFunc. FilterFunc returns false
        // only for hair, face, body, leg, cap, facial-content, feet and suit items, and true for
        // everything else, including null items and items without ItemInfo.
        mPlayer.RoleItem.RemoveItemByPos(Item_Column.ItemPlayerColumn_ClothCapsule, FilterFunc);
    }
    /// <summary>
    /// 过滤道具
    /// </summary>
    /// <param name="item">道具信息,过滤条件</param>
    /// <returns>过滤结果</returns>
    private bool FilterFunc(PrideLor.Client.Network.Item.CItemBase item)
    {
        if (item == null)
        {
            return true;
        }
        if (item.ItemInfo == null)
        {
            return true;
        }
        if (item.ItemInfo.IsItemCloth_Type_Hair() || item.ItemInfo.IsItemCloth_Type_Face()
            || item.ItemInfo.IsItemCloth_Type_Body() || item.ItemInfo.IsItemCloth_Type_Leg()
            || item.ItemInfo.IsItemCapsule_Type_Cap()
            || item.ItemInfo.IsItemCloth_Type_Facial_Content()
            || item.ItemInfo.IsItemCloth_Type_Feet()
            || item.ItemInfo.IsItemCloth_Type_Suit())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 清理模型
    /// </summary>
    public void ClearModelDatas()
    {
        // Loading is stopped first so that a running LoadPlayer cannot assign a model after the
        // slots are cleared. Nulling the slots makes Players, Trans and Show treat them as absent.
        StopCoroutine();
        if (m_GirlPlayer != null)
        {
            var player = m_GirlPlayer;
            player.DestroyUIRoleCamera();
            player.DestroyPlayerImmediate();
            m_GirlPlayer = null;
        }
        if (m_BoyPlayer != null)
        {
            var player = m_BoyPlayer;
            player.DestroyUIRoleCamera();
            player.DestroyPlayerImmediate();
            m_BoyPlayer = null;
        }
    }


    /// <summary>
    /// Without MonoB nothing starts, and the stored handle is returned unchanged.
    /// </summary>
    private UnityEngine.Coroutine StartCoroutine()
    {
        if (MonoB != null)
        {
            m_coroutine = MonoB.StartCoroutine(LoadPlayer());
        }
        return m_coroutine;
    }
    private void StopCoroutine()
    {
        // The handle is cleared only when a stop actually happened through MonoB.
        if (m_coroutine != null && MonoB != null)
        {
            MonoB.StopCoroutine(m_coroutine);
            m_coroutine = null;
        }
    }
}
