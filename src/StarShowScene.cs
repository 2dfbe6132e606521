/*
 * Drives a Unity star show scene made of an agent NPC and a set of ranked headline players. On
 * entry it indexes the scene's anchor transforms, takes the main player out and creates a hidden
 * agent NPC, then builds headline players one at a time. Network replies feed the agent: new agent
 * info restarts RefreshNpc, which dresses or re-dresses the NPC and may greet, and a successful
 * gift starts a random greeting. UI tab changes decide which anchors, players and agent coroutines
 * are active. Nested coroutines are driven by manual MoveNext loops that yield null per step, so
 * any value an inner routine yields is reduced to a single frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client.Data;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.MediaPlayer;

/// <summary>
/// 演出会场景
/// </summary>
public class StarShowScene : IScenceType
{
    /// <summary>
    /// BuildPosition casts each StandPlayerPosition array index straight to this enum, so the order
    /// of those entries in the scene behaviour must match the value order here, starting with
    /// Background at 0.
    /// </summary>
    enum ScenePositionType 
    { 
        Background=0,       //舞台背景转换位置
        Headline_Male,      //榜单男生表演者位置
        Headline_Female,    //榜单女生表演者位置
        Agent_Npc,          //经纪人表演者位置
        HeadlineCollider,   //榜主collider位置特殊处理位置
        HeadRank_Male,      //排行第男生头衔物体父节点
        HeadRank_Female,    //排行第女生头衔物体父节点
        HeadRank_CrownOffset,//排行第头衔表演偏移量
        Max 
    }
    /// <summary>
    /// 开场位置类别索引
    /// </summary>
    Dictionary<ScenePositionType, Transform[]> m_PosDic;
    /// <summary>
    /// 榜单角色列表
    /// </summary>
    List<PlayerBase> m_HeadLineRoleList;

    /// <summary>
    /// 经纪人节目所对应的NPC
    /// </summary>
    PlayerBase m_AgentNpc;
    /// <summary>
    /// 经纪人当前播放节目
    /// </summary>
    byte m_CurAgentId;

    /// <summary>
    /// 星光秀数据中心
    /// </summary>
    CStarShowDataMgr dataMgr;

    /// <summary>
    /// 经纪人问候音乐控制脚本
    /// </summary>
    GlobMusicCtrl m_MusicCtrl;
    /// <summary>
    /// Lazily adds a GlobMusicCtrl to this component's GameObject on first access and reuses it
    /// afterwards; AgentGreet, OnFinishGreet and OnReleaseScene all go through this property.
    /// </summary>
    GlobMusicCtrl MusicCtrl
    {
        get
        {
            if (m_MusicCtrl == null)
            {
                m_MusicCtrl = gameObject.AddComponent<GlobMusicCtrl>();
            }
            return m_MusicCtrl;
        }
    }
    /// <summary>
    /// 经纪人文本对话框
    /// </summary>
    IStarShowGreetHandle m_GreetHandle;
    /// <summary>
    /// Write-only hook for the text box that AgentGreet fills and OnFinishGreet hides; while it is
    /// unset, greetings run with voice and action but no text.
    /// </summary>
    public IStarShowGreetHandle GreetHandle
    {
        set
        {
            m_GreetHandle = value;
        }
    }
    /// <summary>
    /// 获取对应性别的角色列表
    /// </summary>
    Dictionary<Sex_Type, List<uint>> m_IdListDic;
    /// <summary>
    /// 点击头条查看详情
    /// </summary>
    public void OnClickHeadline(Sex_Type sex, byte index)
    {
        // Maps a click back to a role id through m_IdListDic, which CreateHealineRoles fills per
        // sex in rank order; for example Female with index 1 and ids [7, 9] requests the info card
        // for 9, while an unknown sex, an out-of-range index or an id of 0 does nothing.
        if (m_IdListDic != null && m_IdListDic.ContainsKey(sex))
        {
            List<uint> idList = m_IdListDic[sex];
            if (idList != null && index < idList.Count)
            {
                uint id = idList[index];
                if(id > 0)
                {
                    MainLogic.RequestViewInfocard(id);
                }
            }
        }
    }
    /// <summary>
    /// 显示/隐藏头条角色头衔
    /// </summary>
    public void ShowHeadlineTitle(bool isShow)
    {
        // Titles are toggled on every stored headline player, skipping null entries;
        // ResetCrownPosition then places crowns relative to those title objects.
        if (m_HeadLineRoleList != null)
        {
            PlayerBase player = null;
            for (int i = 0; i < m_HeadLineRoleList.Count; i++)
            {
                player = m_HeadLineRoleList[i];
                if (player != null && player.RoleTitle != null)
                {
                    player.RoleTitle.EnableTitle(isShow);
                }
            }
        }
        ResetCrownPosition(isShow);
    }
    /// <summary>
    /// 经纪人节目
    /// </summary>
    StarShowAgentInfo m_AgentInfo;

    /// <summary>
    /// 物品数据管理中心
    /// </summary>
    CItemInfoManager m_ItemDataMgr;

    void Start()
    {
        // Both replies drive the agent NPC: agent info re-dresses it and may greet, and a gift
        // result triggers a greeting.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes, OnGetAgentInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SendGiftRes, OnSendGiftRes);
    }
    /// <summary>
    /// 服务器响应赠送礼物
    /// </summary>
    void OnSendGiftRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_SendGiftRes msg = Msg as GameMsg_S2C_StarShow_SendGiftRes;
        if(msg != null)
        {
            // Results other than Success are ignored without a message.
            if (msg.m_Res == StarShowGiftRes.Success)
            {
                //succcess
                List<byte> greetArr = dataMgr.GetGreedIdBySendPresent(msg.m_ItemList);
                if(greetArr != null && greetArr.Count>0)
                {
                    // Random.Range with int bounds excludes the maximum, so the pick is always a
                    // valid index from 0 to Count - 1.
                    byte greetId = greetArr[UnityEngine.Random.Range(0, greetArr.Count)];
                    if (greetId > 0)
                    {
                        // Started by name so that SwitchTab's StopCoroutine("AgentGreet") can stop
                        // this greeting when the user leaves the agent tab.
                        StartCoroutine("AgentGreet", greetId);
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning("StarShowScene.OnSendGiftRes greetId must large than 0");
                    }
                }
                else
                {
                    UnityEngine.Debug.LogWarning("StarShowScene.OnSendGiftRes greetArr is null or empty");
                }
            }
        }
    }
    void OnGetAgentInfoRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GetAgentInfoRes msg = Msg as GameMsg_S2C_StarShow_GetAgentInfoRes;
        if (msg != null)
        {
            // Stopping before starting keeps at most one name-started RefreshNpc running, and the
            // new run reads the freshly stored m_AgentInfo.
            StopCoroutine("RefreshNpc");
            m_AgentInfo = msg.m_AgentInfo;
            StartCoroutine("RefreshNpc");
        }
    }
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        // The data managers are cached here because ChangeCloth, CreateNpc, AgentGreet and
        // RevertFace all read them later.
        dataMgr = StaticData.StarShowDataMgr;
        m_ItemDataMgr = StaticData.ItemDataMgr;
        // Anchors must be indexed before anything asks for positions; CreateHeadlinePlayer and
        // CreateNpc both read m_PosDic.
        BuildPosition();
        //代表玩家移动到场景中
        StarShowData.RemoveMainPlayer();
        //创建经纪人
        m_AgentNpc = CreatAgentNpc();
        // The agent NPC exists only as a hidden logic player at this point; its body is built
        // later by RefreshNpc. Headline players are built inline here unless StarShowData asks for
        // them to be hidden.
        if (!StarShowData.HideHeadlinePlayer)
        {
            IEnumerator itor = CreateHealineRoles();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
    }
    /// <summary>
    /// 创建经纪人
    /// </summary>
    PlayerBase CreatAgentNpc()
    {
        // Builds a logic-only female player named from the tips table with skin color 1; IsToShow
        // stays false until SwitchTab selects the agent tab.
        BriefAttr attr = new BriefAttr();
        attr.m_strRoleName = SystemTips.GetTipsContent("StarShow_NpcName");
        attr.m_bIsBoy = false;
        attr.m_nSkinColor = 1;
        PlayerBase player = PlayerManager.CreateLogic(attr, true, null,null,false);
        if (player != null)
        {
            player.IsToShow= false;
        }
        return player;
    }
    /// <summary>
    /// 刷新场景中的NPC
    /// </summary>
    IEnumerator RefreshNpc()
    {
        // Re-dresses only when the agent program id changed, then greets if the server asked for
        // it.
        IEnumerator itor = null;
        if(m_AgentInfo != null)
        {
            // An id of 0 is treated as invalid and only logged, so the NPC keeps its current look.
            byte clothId = m_AgentInfo.m_nAgentClothId;
            if (clothId > 0)
            {
                //有可能刷了但是状态不更新（在非场景状态下）
                if (m_CurAgentId != clothId)
                {
                    // m_CurAgentId starts at 0, so the first valid program always differs. With a
                    // body already built, the NPC changes clothes from the old program to the new
                    // one (for example ChangeCloth(2, 5)); without a body it is created from
                    // scratch with the new program's clothes.
                    if(m_AgentNpc.BodyCreated)
                    {
                        itor = ChangeCloth(m_CurAgentId, clothId);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    else
                    {
                        itor = CreateNpc(clothId);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                    // Recorded only after dressing finishes; if the coroutine is stopped midway,
                    // the old id remains and the next refresh dresses again.
                    m_CurAgentId = clothId;
                }
                //经纪人开口
                if (m_AgentInfo.m_NeedGreet)
                {
                    // The greeting runs inline here, so stopping RefreshNpc also stops it, and
                    // m_NeedGreet is cleared only after it completes; an interrupted greeting is
                    // therefore repeated on the next refresh.
                    itor = AgentGreet(m_AgentInfo.m_nGreetId);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    m_AgentInfo.m_NeedGreet = false;
                }
            }
            else
            {
                UnityEngine.Debug.LogError("StarShowScene.RefreshNpc clothId should larger than 0, clothId:" + clothId);
            }
        }
    }
    /// <summary>
    /// 换装
    /// </summary>
    /// <param name="oldId">老的节目id</param>
    /// <param name="newId">新的节目id</param>
    /// <returns></returns>
    IEnumerator ChangeCloth(byte oldId, byte newId)
    {
        // Works as a diff. Parts of the old program that the new program lacks are unloaded first,
        // then every part of the new program is loaded over whatever the slot holds.
        if (dataMgr != null)
        {

            List<ItemCloth_Type> oldPartList = dataMgr.GetAgentPartListById(oldId);
            Dictionary<ItemCloth_Type, uint> newClothDic = dataMgr.GetAgentClothDicById(newId);
            IEnumerator itor = null;
            ItemCloth_Type type = ItemCloth_Type.ItemCloth_Type_Begin;
            //老节目中不在新的节目中的部位引用计数减1
            for (int i = 0; oldPartList != null && i < oldPartList.Count; i++ )
            {
                type = oldPartList[i];
                // A null new dictionary means every old part is unloaded.
                if (newClothDic == null || !newClothDic.ContainsKey(type))
                {
                    itor = m_AgentNpc.UnloadBodyPartAsync(type, true);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
            //装备新部件
            if (newClothDic != null)
            {
                uint clothId = 0;
                CItemInfo itemInfo = null;
                foreach (ItemCloth_Type clothType in newClothDic.Keys)
                {
                    clothId = newClothDic[clothType];
                    // Ids of 0 and ids unknown to the item table are skipped silently, while an
                    // item whose cloth position does not match its slot is only logged.
                    if (clothId > 0 && m_ItemDataMgr != null)
                    {
                        itemInfo = m_ItemDataMgr.GetByID(clothId);
                        if (itemInfo != null)
                        {
                            if (itemInfo.IsCloth() && itemInfo.GetClothPos() == (byte)clothType)
                            {
                                //if body and leg exists remove suit. same to revert.
                                if (clothType == ItemCloth_Type.ItemCloth_Type_Leg || clothType == ItemCloth_Type.ItemCloth_Type_Body)
                                {
                                    itor = m_AgentNpc.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Suit);
                                    while (itor.MoveNext())
                                    {
                                        yield return null;
                                    }
                                }
                                else if (clothType == ItemCloth_Type.ItemCloth_Type_Suit)
                                {
                                    itor = m_AgentNpc.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Leg);
                                    while (itor.MoveNext())
                                    {
                                        yield return null;
                                    }
                                    itor = m_AgentNpc.UnloadBodyPartAsync(ItemCloth_Type.ItemCloth_Type_Body);
                                    while (itor.MoveNext())
                                    {
                                        yield return null;
                                    }
                                }
                                // The resource name is the item's atlas plus the cloth extension,
                                // and its ExcludeItems list is passed along to the loader.
                                itor = m_AgentNpc.LoadBodyPartAsync(itemInfo.m_nType, clothType,itemInfo.m_strAtlas + CommonDef.RES_CLOTH_EXTENSION, itemInfo.ExcludeItems);
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("StarShowScene.ChangeCloth clothId:" + clothId + " is not " + clothType);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 通过id创建经济人
    /// </summary>
    IEnumerator CreateNpc(byte clothId)
    {
        IEnumerator itor = null;
        Dictionary<ItemCloth_Type, string> cloths = null;
        if (dataMgr != null)
        {
            // Item ids become resource names; slots missing from the program, or whose items are
            // unknown, are then filled with female defaults.
            cloths = ParseClothDic(dataMgr.GetAgentClothDicById(clothId));
        }
        AddDefault(cloths,false);
        if (m_AgentNpc != null)
        {
            //第一次NPC状态下永远不可能是MALE
            m_AgentNpc.IgnoreSync = true;
            // IgnoreSync is set before the body is built, and the first argument is false here,
            // while headline players pass true.
            itor = m_AgentNpc.CreatePhysics(false, cloths);
            while (itor.MoveNext())
            {
                yield return null;
            }

            // Anchor 0 of Agent_Npc gives both position and rotation; without it the NPC stays
            // where it was created.
            Transform pos = GetNpcPosition(0);
            if(pos != null)
            {
                m_AgentNpc.transform.position = pos.position;
                m_AgentNpc.transform.rotation = pos.rotation;
            }
            // AgentGreet later casts RoleStyle to PlayerStarShowAgentStyle and only logs an error
            // if the cast fails.
            m_AgentNpc.CurrentStyle = PlayerStyleType.StarShowAgent;
        }
        else
        {
            UnityEngine.Debug.LogError("StarShowScene.CreateNpc m_AgentNpc can not be null");
        }
    }
    /// <summary>
    /// 性别和肤色重新创建
    /// </summary>
    void AddDefault(Dictionary<ItemCloth_Type, string> clothNameDic,bool isBoy)
    {
        if(clothNameDic == null)
        {
            clothNameDic = new Dictionary<ItemCloth_Type, string>();
        }
        // Hair, face, feet and gloves always get a default when missing. Body and leg are added
        // only when there is no suit, so a suit is never layered with default body or leg; for
        // example, a dictionary holding Suit and Hair gains Face, Feet and Gloves only.
        List<ItemCloth_Type> clothTypeList = new List<ItemCloth_Type>()
        {
            ItemCloth_Type.ItemCloth_Type_Hair,
            ItemCloth_Type.ItemCloth_Type_Face,
            ItemCloth_Type.ItemCloth_Type_Feet,
            ItemCloth_Type.ItemCloth_Type_Gloves,
        };
        if (!clothNameDic.ContainsKey(ItemCloth_Type.ItemCloth_Type_Suit))
        {
            clothTypeList.Add(ItemCloth_Type.ItemCloth_Type_Body);
            clothTypeList.Add(ItemCloth_Type.ItemCloth_Type_Leg);
        }
        for(int i=0;i<clothTypeList.Count;i++)
        {
            // Existing entries are never overwritten, so the program's own clothes win over
            // defaults.
            if(!clothNameDic.ContainsKey(clothTypeList[i]))
            {
                clothNameDic.Add(clothTypeList[i],SystemSetting.GetInitEquipResStr(clothTypeList[i], isBoy));
            }
        }
    }

    /// <summary>
    /// 显示问候语。
    /// 播放对应动作。
    /// 播放对应音乐。
    /// 播放和停止音效必须等world初始化完成，不然UI会报错
    /// 播放完音效时间，音效的协程会停掉，所以需要被协程只需被闭包收起来(hard code)
    /// </summary>
    IEnumerator AgentGreet(byte greedId)
    {
        //在比较极端的情况下AI在CreateNpc流程之后
        IEnumerator itor = null;
        // Greetings can be started by a gift reply before the body exists, so this waits frame by
        // frame until CreateNpc has built it.
        while(!m_AgentNpc.BodyCreated)
        {
            yield return null;
        }
        if (dataMgr != null)
        {
            // Each step waits for the one before it: style awake, voice loaded, expression face
            // applied, and only then is the voice played, the text shown and the action started.
            CStarShowGreetInfo info = dataMgr.GetGreetInfoById(greedId);
            if (info != null)
            {
                if (m_ItemDataMgr != null)
                {
                    CItemInfo itemInfo = m_ItemDataMgr.GetByID(info.ExpressionId);
                    if (m_AgentNpc != null)
                    {
                        PlayerStyle style = m_AgentNpc.RoleStyle;
                        if (style != null)
                        {
                            // The style component must finish Awake before the voice and
                            // expression steps run.
                            while(!style.HasAwaked)
                            {
                                yield return null;
                            }
                            //音乐
                            if (MusicCtrl != null)
                            {
                                MusicCtrl.LoadMusic(info.Voice);
                                // Waits until the voice is fully loaded so the later
                                // PlayMusicAfterLoad call starts at once.
                                while (!MusicCtrl.IsLoadFinish)
                                {
                                    yield return null;
                                }
                            }
                            //音效开始后再换表情，目前的方案最多等待一次
                            if (itemInfo != null && itemInfo.m_nType > 0 && itemInfo.IsCloth()&&
                                itemInfo.GetClothPos() == 1)
                            {
                                //脸部换装workaround
                                itor = m_AgentNpc.LoadBodyPartAsync(itemInfo.m_nType, ItemCloth_Type.ItemCloth_Type_Face, itemInfo.m_strAtlas + CommonDef.RES_CLOTH_EXTENSION, null);
                                while (itor.MoveNext())
                                {
                                    yield return null;
                                }
                            }
                            
                            if (MusicCtrl != null)
                            {
                               
                                // OnFinishGreet runs when the voice ends and undoes this step: it
                                // hides the text, restores volume 1 and reverts the face.
                                // Meanwhile the background music drops to 0.03 so the voice stands
                                // out.
                                MusicCtrl.PlayMusicAfterLoad(OnFinishGreet);
                                //修改背景音乐音量
                                MediaPlayerMgr.SetVolume(0.03f);
                            }
                            //显示经济人文本
                            if (m_GreetHandle != null)
                            {
                                //文本框的位置在左边的lookat位置,但是左正中位置传不进去，所以现在用playerposition，当作是那个位置，以后有变化再改
                                Transform trans = GetNpcPosition(1);
                                // Anchor 1 of Agent_Npc is projected to screen space with z zeroed
                                // for the text box; with no anchor or camera, the text is placed
                                // at Vector3.zero.
                                Camera cam = CommonLogicData.CurrentSceneCamera;
                                UnityEngine.Vector3 screenPoint = UnityEngine.Vector3.zero;
                                if (trans != null && cam != null)
                                {
                                    screenPoint = cam.WorldToScreenPoint(trans.position);
                                    screenPoint.z = 0;
                                }
                                m_GreetHandle.OnGreet(info.Greet, screenPoint);
                            }
                            //经纪人动作
                            PlayerStarShowAgentStyle agentStyle = style as PlayerStarShowAgentStyle;
                            if(agentStyle != null)
                            {
                                agentStyle.PlayHello(info.Action);
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("StarShowScene.AgentGreet agentStyle can not be null");
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("StarShowScene.AgentGreet style can not be null");
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("StarShowScene.AgentGreet m_AgentNpc can not be null");
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogError("StarShowScene.AgentGreet info can not be null");
            }
        }
    }
    /// <summary>
    /// 问侯结束
    /// </summary>
    void OnFinishGreet()
    {
        // Undoes what AgentGreet set up, in the same order the greeting showed them.
        if (m_GreetHandle != null)
        {
            m_GreetHandle.OnHideGreet();
        }
        //修改背景音乐音量
        MediaPlayerMgr.SetVolume(1f);
        // Started by name so that SwitchTab can stop it with StopCoroutine("RevertFace").
        StartCoroutine("RevertFace");
    }
    /// <summary>
    /// 恢复其原有脸部
    /// </summary>
    /// <returns></returns>
    IEnumerator RevertFace()
    {
        // Restores the face that the current program (m_CurAgentId) defines; if the program has no
        // face part, the id stays 0 and the expression face remains.
        uint id = 0u;
        if (dataMgr != null)
        {
            id = dataMgr.GetAgentClothPart(m_CurAgentId, ItemCloth_Type.ItemCloth_Type_Face);
        }
        if(id > 0 && m_ItemDataMgr != null)
        {
            CItemInfo itemInfo = m_ItemDataMgr.GetByID(id);
            if (itemInfo != null && itemInfo.IsCloth() &&
                itemInfo.GetClothPos() == 1)
            {
                //脸部换装workaround
                IEnumerator itor = m_AgentNpc.LoadBodyPartAsync(itemInfo.m_nType, ItemCloth_Type.ItemCloth_Type_Face, itemInfo.m_strAtlas + CommonDef.RES_CLOTH_EXTENSION, null);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }
    /// <summary>
    /// 离开场景
    /// </summary>
    public override void OnReleaseScene()
    {
        // Coroutines are stopped first so that none keeps loading parts onto players destroyed
        // below; the volume is restored in case a greeting had lowered it.
        StopAllCoroutines();
        //修改背景音乐音量
        MediaPlayerMgr.SetVolume(1f);
        // Counterpart of StarShowData.RemoveMainPlayer in IEPlayerEnterScene.
        StarShowData.MoveBackMainPlayer();
        PlayerBase player = null;
        //释放Npc
        player = m_AgentNpc;
        player.DestroyPlayerImmediate();
        m_AgentNpc = null;
        if(m_HeadLineRoleList != null)
        {
            for(int i=0;i< m_HeadLineRoleList.Count;i++)
            {
                player = m_HeadLineRoleList[i];
                if(player != null)
                {
                    player.DestroyPlayerImmediate();
                }
            }
            // The list is cleared and dropped, so ShowHeadlineTitle and SwitchTab skip headline
            // work until players are created again.
            m_HeadLineRoleList.Clear();
            m_HeadLineRoleList = null;
        }
        if (MusicCtrl != null)
        {
            MusicCtrl.ReleaseMusic();
        }
    }
    /// <summary>
    /// 在星光秀UI页面里面的选项卡切换触发
    /// </summary>
    /// <param name="type"></param>
    public void SwitchTab(StarShowTabType type)
    {
        // isOnAgentTab is true for every tab except Headline, and for Headline too when headline
        // players are hidden. It shows the background and hides the headline colliders and
        // players; on the Headline tab the reverse holds.
        bool isOnAgentTab= type != StarShowTabType.Headline || StarShowData.HideHeadlinePlayer;
        Transform[] bgTrans = GetTransformArrByType(ScenePositionType.Background);
        // The volume is reset to full on every tab change, since leaving the agent tab stops any
        // greeting before OnFinishGreet can restore it.
        MediaPlayerMgr.SetVolume(1);
        if (bgTrans != null)
        {
            Transform trans = null;
            for(int i=0;i<bgTrans.Length;i++)
            {
                trans = bgTrans[i];
                if(trans != null)
                {
                    trans.gameObject.SetActive(isOnAgentTab);
                }
            }
        }
        //控制HeadlineCollider
        bgTrans = GetTransformArrByType(ScenePositionType.HeadlineCollider);
        if (bgTrans != null)
        {
            Transform trans = null;
            for (int i = 0; i < bgTrans.Length; i++)
            {
                trans = bgTrans[i];
                if (trans != null)
                {
                    trans.gameObject.SetActive(!isOnAgentTab);
                }
            }
        }
        if(m_HeadLineRoleList != null)
        {
            PlayerBase player = null;
            for(int i=0;i< m_HeadLineRoleList.Count;i++)
            {
                player = m_HeadLineRoleList[i];
                if(player != null)
                {
                    player.IsToShow = !isOnAgentTab;
                }
            }
        }
        // Unlike isOnAgentTab, this is true only for the Agent tab. Only there is RefreshNpc
        // restarted; every other tab stops the refresh, greeting and face-revert coroutines
        // started by name.
        bool onAgentTab = type == StarShowTabType.Agent;
        if (onAgentTab)
        {
            StopCoroutine("RefreshNpc");
            StartCoroutine("RefreshNpc");
        }
        else
        {
            StopCoroutine("RefreshNpc");
            StopCoroutine("AgentGreet");
            StopCoroutine("RevertFace");
        }
        //HardCode部分方便以后不显示星光秀经济人
        bgTrans = GetTransformArrByType(ScenePositionType.Agent_Npc);
        // The Agent_Npc anchors, including the position and look-at points, are shown only on the
        // agent tab, matching the NPC's own visibility.
        if (bgTrans != null)
        {
            Transform trans = null;
            for (int i = 0; i < bgTrans.Length; i++)
            {
                trans = bgTrans[i];
                if (trans != null)
                {
                    trans.gameObject.SetActive(onAgentTab);
                }
            }
        }
        if (m_AgentNpc != null)
        {
            m_AgentNpc.IsToShow = onAgentTab;
        }
    }
    /// <summary>
    /// 隐藏/显示星光秀背景
    /// </summary>
    void ShowBg(bool isShow)
    {
        // Background and headline players are always set to opposite states, as in SwitchTab.
        Transform[] posArr = GetTransformArrByType(ScenePositionType.Background);
        if (posArr != null)
        {
            Transform trans = null;
            for (int i = 0; i < posArr.Length; i++)
            {
                trans = posArr[i];
                if (trans != null)
                {
                    trans.gameObject.SetActive(isShow);
                }
            }
        }
        if (m_HeadLineRoleList != null)
        {
            PlayerBase player = null;
            for (int i = 0; i < m_HeadLineRoleList.Count; i++)
            {
                player = m_HeadLineRoleList[i];
                if (player != null)
                {
                    player.IsToShow = !isShow;
                }
            }
        }
    }
    /// <summary>
    /// 取得经纪人的位置
    /// 0为物理位置，1为脸部朝向位置
    /// </summary>
    /// <returns></returns>
    public Transform GetNpcPosition(int i)
    {
        // Returns null when the anchors are missing or i is past their end; callers then skip
        // positioning or text placement.
        Transform[] posArr = GetTransformArrByType(ScenePositionType.Agent_Npc);
        return posArr != null && i<posArr.Length ? posArr[i] : null;
    }

    /// <summary>
    /// 生成头条角色
    /// </summary>
    IEnumerator CreateHealineRoles()
    {
        IEnumerator itor = null;
        // The player list and the id dictionary are rebuilt from scratch on each call. Ids are
        // stored in the same sex-by-sex order in which players are added, and ResetCrownPosition
        // depends on that order.
        m_HeadLineRoleList = new List<PlayerBase>();
        Dictionary<Sex_Type, List<StarShowHeadlineRole>> roleDic = StarShowData.HeadLineRoleDic;
        List<StarShowHeadlineRole> roleList = null;
        //获取男女排行Id
        m_IdListDic = new Dictionary<Sex_Type, List<uint>>();
        List<uint> idList = null;
        StarShowHeadlineRole role = null;
        foreach (Sex_Type sexType in roleDic.Keys)
        {
            idList = new List<uint>();
            m_IdListDic.Add(sexType, idList);
            roleList = roleDic[sexType];
            if (roleList != null)
            {
                for (int i = 0; i < roleList.Count;i++ )
                {
                    role = roleList[i];
                    //在主线程中1帧1个人物
                    if (role != null)
                    {
                        idList.Add(role.m_nRoleId);
                        // Each role is created fully before the next, one inner step per frame,
                        // and its index i in the role list chooses both its anchor and its
                        // animation.
                        itor = CreateHeadlinePlayer(role, sexType, i);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 取得头条位置
    /// </summary>
    Transform GetHeadlinePos(Sex_Type sexType,int index)
    {
        ScenePositionType type = GetPosTypeBySexType(sexType);
        Transform[] posArr = GetTransformArrByType(type);
        // An index past the available anchors returns null, and the player then stays at its
        // default position.
        if(posArr != null && index < posArr.Length)
        {
            return posArr[index];
        }
        return null;
    }
    /// <summary>
    /// 排行头衔数组偏移量
    /// </summary>
    /// <returns></returns>
    Transform GetHeadRankTransform(Sex_Type sexType, int index)
    {
        // Any sex other than Male uses the female crown anchors.
        ScenePositionType type = sexType == Sex_Type.Male ? ScenePositionType.HeadRank_Male : ScenePositionType.HeadRank_Female;
        Transform[] posArr = GetTransformArrByType(type);
        if (posArr != null && index < posArr.Length)
        {
            return posArr[index];
        }
        return null;
    }
    /// <summary>
    /// 获取location点array
    /// </summary>
    /// <returns></returns>
    Transform[] GetTransformArrByType(ScenePositionType type)
    {
        Transform[] posArr = null;
        // A type missing from m_PosDic leaves posArr null, and every caller checks for that.
        m_PosDic.TryGetValue(type, out posArr);
        return posArr;
    }
    /// <summary>
    /// 通过性别取得站位类型
    /// </summary>
    /// <returns></returns>
    ScenePositionType GetPosTypeBySexType(Sex_Type sexType)
    {
        return sexType == Sex_Type.Male ? ScenePositionType.Headline_Male : ScenePositionType.Headline_Female;
    }
    /// <summary>
    /// 生成表演人物
    /// </summary>
    IEnumerator CreateHeadlinePlayer(StarShowHeadlineRole role,Sex_Type sexType,int index)
    {
        if (role != null)
        {
            BriefAttr attr = new BriefAttr();
            attr.m_nRoleID = role.m_nRoleId;
            attr.m_strRoleName = role.m_StrName;
            // Headline players get the role's id, name and sex, then their clothes plus defaults
            // for that sex.
            attr.m_bIsBoy = sexType == Sex_Type.Male ? true : false;
            PlayerBase player = PlayerManager.CreateLogic(attr, true, null, null,false);
            if (player != null)
            {
                player.IgnoreSync = true;
                Dictionary<ItemCloth_Type, string> cloths = ParseClothDic(role.m_ClothDic);
                AddDefault(cloths,attr.m_bIsBoy);
                IEnumerator itor = player.CreatePhysics(true, cloths);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                Transform transPos = GetHeadlinePos(sexType, index);
                if (transPos != null)
                {
                    // Only the position is taken from the anchor; rotation is left to the headline
                    // style's animation.
                    player.transform.position = transPos.position;
                }
                player.CurrentStyle = PlayerStyleType.StarShowHeadline;
                //表演
                PlayerStyle playerStyle = player.RoleStyle;
                if (playerStyle != null)
                {
                    PlayerStarShowHeadlineStyle style = playerStyle as PlayerStarShowHeadlineStyle;
                    if(style != null)
                    {
                        style.PlayAnimation(sexType,index);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("StarShowScene.CreateHeadlinePlayer style can not be null");
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("StarShowScene.CreateHeadlinePlayer playerStyle can not be null");
                }
                // A player is added only after its body finishes loading, so the list grows while
                // loading continues and ResetCrownPosition skips entries that do not exist yet.
                if(m_HeadLineRoleList != null)
                {
                    m_HeadLineRoleList.Add(player);
                }
            }
            else if (m_HeadLineRoleList != null)
            {
                // A null entry keeps the list aligned with the rank ids.
                m_HeadLineRoleList.Add(null);
            }
        }
    }
    /// <summary>
    /// 解析服装资源名称
    /// </summary>
    Dictionary<ItemCloth_Type, string> ParseClothDic(Dictionary<ItemCloth_Type, uint> cloths)
    {
        // Always returns a new dictionary, empty for null input. Ids unknown to the item table are
        // dropped, so AddDefault later fills those slots with defaults.
        Dictionary<ItemCloth_Type, string> clothNameDic = new Dictionary<ItemCloth_Type, string>();
        if (cloths != null)
        {
            CItemInfo itemInfo = null;
            foreach (ItemCloth_Type type in cloths.Keys)
            {
                itemInfo = StaticData.ItemDataMgr.GetByID(cloths[type]);
                if (itemInfo != null)
                {
                    // The name is the item atlas plus ".clh".
                    clothNameDic.Add(type, itemInfo.m_strAtlas + ".clh");
                }
            }
        }
        return clothNameDic;
    }
    /// <summary>
    /// 静态物体定位
    /// </summary>
    void BuildPosition()
    {
        SceneBehaviourBase behaviour = CommonLogicData.CurrentSceneBehaviour;
        if (behaviour != null)
        {
            // Reused on re-entry so that anchors from a previous scene do not remain.
            if (m_PosDic != null)
            {
                m_PosDic.Clear();
            }
            else
            {
                m_PosDic = new Dictionary<ScenePositionType, Transform[]>();
            }
            IStandPlayerPosition[] posArr = behaviour.StandPlayerPosition;
            if (posArr != null)
            {
                IStandPlayerPosition pos = null;
                for (int i = 0; i < posArr.Length; i++)
                {
                    pos = posArr[i];
                    if (pos != null)
                    {
                        // Null entries are logged and skipped without shifting later indices, so
                        // every other entry still maps to its own enum value.
                        m_PosDic.Add((ScenePositionType)i, pos.PlayerPosition);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("stand can not be null");
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogError("stands can not be null");
            }
        }
        else
        {
            UnityEngine.Debug.LogError("CommonLogicData.CurrentSceneBehaviour can not be null");
        }
    }
    /// <summary>
    /// 重置皇冠位置
    /// </summary>
    void ResetCrownPosition(bool isShow)
    {
        // All crowns for both sexes are hidden first; when titles are hidden or no headline data
        // exists, they stay hidden.
        List<ScenePositionType> hideList = new List<ScenePositionType>()
        {
            ScenePositionType.HeadRank_Female,
            ScenePositionType.HeadRank_Male,
        };
        for (int i = 0; i < hideList.Count; i++)
        {
            Transform[] posArr = GetTransformArrByType(hideList[i]);
            if (posArr != null)
            {
                for (int j = 0; j < posArr.Length; j++)
                {
                    UIUtils.SetActive(posArr[j], false);
                }
            }
        }

        if (m_IdListDic == null || m_HeadLineRoleList == null || !isShow)
        {
            return;
        }
        // pageIndex starts at -1 and runs across both sexes, turning per-sex ranks into positions
        // in m_HeadLineRoleList. For example, with Male ids [a, b] and Female ids [c, d, e], male
        // ranks 0 and 1 use entries 0 and 1, and female ranks 0, 1 and 2 use entries 2, 3 and 4.
        int pageIndex = -1;
        int showport = 0;
        List<uint> _tempIdList = null;
        Transform tempTransform = null;
        Transform crownOffset = null;
        Transform[] crownOffsetArr = GetTransformArrByType(ScenePositionType.HeadRank_CrownOffset);
        if (crownOffsetArr != null && crownOffsetArr.Length > 0)
        {
            // Only the first CrownOffset anchor is used; its localPosition shifts the crown above
            // the title and its localScale sets the crown's scale.
            crownOffset = crownOffsetArr[0];
        }
        foreach (Sex_Type sexType in m_IdListDic.Keys)
        {
            _tempIdList = m_IdListDic[sexType];
            // showport counts the ids of this sex so that unused crown slots can be hidden
            // afterwards.
            showport = 0;
            for (int i = 0; i < _tempIdList.Count; i++)
            {
                ++showport;
                ++pageIndex;
                tempTransform = GetHeadRankTransform(sexType, i);
                PlayerBase rankPlayer = pageIndex < m_HeadLineRoleList.Count ? m_HeadLineRoleList[pageIndex] : null;
                if (tempTransform != null && rankPlayer != null)
                {
                    if (crownOffset != null)
                    {
                        // pageIndex walks m_HeadLineRoleList in the same order CreateHealineRoles
                        // added players, sex by sex; a role whose player failed to be created
                        // holds a null entry, and players not yet loaded get no crown.
                        tempTransform.transform.position = rankPlayer.RoleTitle.GameObject.transform.position + crownOffset.localPosition;
                        tempTransform.transform.localScale = crownOffset.localScale;
                    }
                    if (!tempTransform.gameObject.activeSelf)
                    {
                        tempTransform.gameObject.SetActive(true);
                    }
                }
            }
            //排行第榜单如果不足3个主播那把剩余皇冠隐藏起来
            for (int index = showport; index < 3; index++)
            {
                tempTransform = GetHeadRankTransform(sexType, index);
                if (tempTransform != null)
                {
                    tempTransform.gameObject.SetActive(false);
                }
            }

        }
    }
    /// <summary>
    /// 重置皇冠状态
    /// </summary>
    void ResetCrownStatus(bool isShow)
    {
    }
}
