/*
 * Runs the child choosing and try-on screen: fills a pooled list from ChildData.GetAllChildList,
 * keeps the selected ChildAttr and renders its NewChild model through a UI role camera. For each
 * child it keeps a ChildBagFitting keyed by ChildID, and it compares that fitting with the child's
 * worn clothes to find unsaved changes. Switching children while changes exist raises a yes/no
 * box; ClearFitting then starts a coroutine that reverts the old child's clothes and switches to
 * the new one. When ChildData has no model for a child, one is created, cached by sex and loaded
 * over several frames. InitChildArea sets the screen up, and ClearChildData tears it down when the
 * module closes.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using System.Collections.Generic;
using PrideLor.Client.Logic.Child;
using PrideLor.Client.Network.Child;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
/// <summary>
/// 宝宝选择界面
/// </summary>
public class ChildBag_ChildOption :MonoBehaviour{

    //显示宝宝列表
    [SerializeField]
    GameObject m_ChildListObj=null;
    [SerializeField]
    UIDraggablePanel m_ChildListPanel = null;
    [SerializeField]
    UISimpleGrid m_DragGrid = null;

    [SerializeField]
    GameObject m_SaveEffect = null;
    /// <summary>
    /// Pool of list rows, created on the first InitOptionUI and reset on each later call so rows
    /// are reused rather than rebuilt.
    /// </summary>
    DragpanelItemCache<ChildBag_ChildListItem> m_ListCache = null;

    [SerializeField]
    Vector3 m_ShiftOffset = Vector3.zero;

    //存放folder所有宝宝的不同装备数据
    Dictionary<uint, ChildBagFitting> m_BagFittingDic = null;
    /// <summary>
    /// Models built here when ChildData has none, at most one per sex; ClearChildData destroys each
    /// one.
    /// </summary>
    Dictionary<Sex_Type, NewChild> m_DefultModelDic = null;

    /// <summary>
    /// Both helpers are created lazily by the properties below; ClearChildData nulls only
    /// m_CreatModel, so the next load gets a new helper.
    /// </summary>
    CoroutineHelper<NewChild> m_CreatModel = null;
    CoroutineHelper<uint> m_RevertCloth = null;
    #region child渲染所需

    [SerializeField]
    Transform m_ChildTL = null;
    [SerializeField]
    Transform m_ChildBR = null;
    [SerializeField]
    Camera m_MainCamera = null;

    [SerializeField]
    GameObject m_ListObj = null;
    bool m_IsOn = false;

    [SerializeField]
    Vector3 m_ShowPos = Vector3.zero;
    [SerializeField]
    Vector3 m_HidePos = Vector3.zero;

    [SerializeField]
    Sex_Type m_Default = Sex_Type.Female;

    [SerializeField]
    GameObject m_Loading = null;
    /// <summary>
    /// Non-null only while CreateDefultChildModel is running, so ReleaseLoading can tell a
    /// half-loaded model apart from a finished one.
    /// </summary>
    NewChild m_LoadingChild = null;

    public Callback OnAttrChange { get; set; }

    public NewChild CurrentChildManger { get; private set; }

    ChildAttr m_CurrentAttr = null;
    /// <summary>
    /// 当前宝宝的属性data
    /// </summary>
    public ChildAttr CurrentAttr
    {
        get { return m_CurrentAttr; }
        // The order matters: the old model's camera is removed and its recorded layer handed back
        // first, then the new model is found, its layer recorded and its camera built. The backing
        // field and OnAttrChange come last, after the new camera exists. A null value leaves no
        // model and no camera.
        private set 
        {
            if (CurrentChildManger != null)
            {
                CurrentChildManger.DestroyUIRoleCamera();
                // A value above NONE means a layer was recorded when this model was selected, so a
                // layer change is made only in that case, and the record is then cleared.
                if(m_OriGameLayer>GameLayer.NONE)
                {
                    CurrentChildManger.ChangeCurrentLayer(m_OriGameLayer, GameLayer.Player);
                    m_OriGameLayer = GameLayer.NONE;
                }
            }

            CurrentChildManger = GetChild(value);

            if (CurrentChildManger != null)
            {
                // Remembers the layer the model had on selection so the next switch can pass it to
                // ChangeCurrentLayer.
                m_OriGameLayer = CurrentChildManger.m_CurrentChildLayer;
            }

            SetMainCamera();

            m_CurrentAttr = value;

            if (OnAttrChange != null)
            {
                OnAttrChange();
            }
        }
    }

    /// <summary>
    /// 记录修改之前的layer
    /// 当layerNone时旧没有修改
    /// </summary>
    private GameLayer m_OriGameLayer = GameLayer.NONE;

    /// <summary>
    /// 然会当前选择的角色ID，当无任何角色时返回0
    /// </summary>
    public uint CurrentId
    {
        get
        {
            return CurrentAttr == null ? 0 : CurrentAttr.ChildID;
        }
    }

	[SerializeField]
	Collider m_ChildSwitchBlocking = null;


    CoroutineHelper<NewChild> CreatModelCoroutine
    {
        get 
        {
            if (m_CreatModel == null)
            {
                // Binds the helper to CreateDefultChildModel, so StartCoroutine on it runs that
                // loader for the given child.
                m_CreatModel = new CoroutineHelper<NewChild>(this, CreateDefultChildModel);
            }
            return m_CreatModel;
        }
    }

    CoroutineHelper<uint> RevertClothCoroutine
    {
        get 
        {
            if (m_RevertCloth == null)
            {
                m_RevertCloth = new CoroutineHelper<uint>(this, ChangeChildClear);
            }
            return m_RevertCloth;
        }
    }

    [SerializeField]
    float m_FOV = 15f;
    [SerializeField]
    GameLayer m_PlayerLayer=GameLayer.Player_UI_Secnod;
    #endregion

    #region ui根据数据刷新
    [SerializeField]
    FullScreen_FullShowPlayer m_FullShow = null;

    /// <summary>
    /// 显示宝宝试装界面，包括穿装备
    /// </summary>
    /// <param name="attr"></param>
    public void InitChildArea(ChildAttr attr)
    {
        // Resets the screen to the collapsed list state that ChangeScale_ByiTween hides to:
        // near-zero scale, hide position and blocking collider off.
        UIUtils.SetActive(m_FullShow, false);
        UIUtils.SetActive(m_Loading, false);
        UIUtils.SetActive(m_SaveEffect, false);
        UIUtils.SetLocalPersition(m_ListObj.transform, m_HidePos);
        UIUtils.SetLocalScale(m_ListObj.transform, new Vector3(0.001f, 0.001f, 1));
        UIUtils.ColliderEnable(m_ChildSwitchBlocking, false);

        List<ChildAttr> all = ChildData.GetAllChildList();

        InitOptionUI(all);

        // With no child given, the first child in the list is chosen; if the list is empty or
        // null, CurrentAttr becomes null and no model is shown.
        if (attr == null && all != null && all.Count > 0)
        {
            attr = all[0];
        }

        // CurrentAttr is set before InitFitting so the model and camera exist first; InitFitting
        // does nothing for a null attr.
        CurrentAttr = attr;
        InitFitting(CurrentAttr);
    }

    public void RefreshChildList()
    {
        List<ChildAttr> all = ChildData.GetAllChildList();
        InitOptionUI(all);
    }

    /// <summary>
    /// Finds the model in three steps: ChildData's model for this attr, then the cached default for
    /// its sex, and only then a new model. The new model is cached under that sex and loaded by
    /// coroutine. For example, a girl with no ChildData model and no cached Female entry gets a new
    /// model stored under Female.
    /// </summary>
    NewChild GetChild(ChildAttr attr)
    {
        NewChild ret = null;
        if (attr != null)
        {
            Sex_Type type = attr.SexType;
            ret = ChildData.GetNewChild(attr);

            if (ret == null )
            {
                ret = m_DefultModelDic != null && m_DefultModelDic.ContainsKey(type) ? m_DefultModelDic[type] : null;
            }

            if (ret == null)
            {
                ret = ChildManager.CreatChildLogic(attr);
                if(m_DefultModelDic==null)
                {
                    m_DefultModelDic = new Dictionary<Sex_Type, NewChild>();
                }
                m_DefultModelDic[type] = ret;
                // A default model still loading from an earlier request is destroyed and dropped
                // from the cache before the new load begins.
                ReleaseLoading();
                CreatModelCoroutine.StartCoroutine(ret, true);
            }
        }

        return ret;
    }

    void ReleaseLoading()
    {
        if (m_LoadingChild != null)
        {
            NewChild child = m_LoadingChild;
            m_LoadingChild = null;
            if (m_DefultModelDic != null)
            {
                // Iterates over a copy of the keys, because removing from the dictionary while
                // enumerating its Keys would throw.
                foreach (Sex_Type key in new List<Sex_Type>(m_DefultModelDic.Keys))
                {
                    if (m_DefultModelDic[key] == child)
                    {
                        m_DefultModelDic.Remove(key);
                    }
                }
            }
            child.DestroyChildObj();
        }
    }

    /// <summary>
    /// 刷新宝宝列表数据
    /// </summary>
    /// <param name="childList"></param>
    public void InitOptionUI(List<ChildAttr> childList)
    {
        //初始化固定个数的宝宝
        if (m_ListCache == null)
        {
            m_ListCache = new DragpanelItemCache<ChildBag_ChildListItem>(m_ChildListObj, m_DragGrid);
        }
        else
        {
            m_ListCache.ResetCache();
        }

        ChildBag_ChildListItem item = null;
        ChildAttr childAttr = null;
        // A null list gives no rows, and null entries or a full pool are skipped, so the rows
        // shown can be fewer than the list count.
        for (int i = 0, imax = childList != null ? childList.Count : 0; i < imax; i++)
        {
            childAttr = childList[i];
            if (childAttr == null)
            {
                continue;
            }
            item = m_ListCache.OccupyItem();
            if (item == null)
            {
                continue;
            }
            item.InitShowItem(this, childAttr);
        }

        //设置列表刷新位置
        m_ChildListPanel.DisableSpring();
        m_ChildListPanel.MoveRelative(m_ShiftOffset, true);
        m_ChildListPanel.RestrictWithinBounds(true);

    }

    /// <summary>
    /// 初始化宝宝的试装数据
    /// </summary>
    /// <param name="newAttr"></param>
    public void InitFitting(ChildAttr newAttr)
    {
        if (m_BagFittingDic == null)
        {
            m_BagFittingDic = new Dictionary<uint, ChildBagFitting>();
        }

        // A fitting is built only the first time a ChildID is seen; after that the existing
        // fitting is kept as it is.
        if (newAttr != null && m_BagFittingDic.ContainsKey(newAttr.ChildID) == false)
        {
            ChildBagFitting fitting = new ChildBagFitting();
            fitting.InitDicData(newAttr.CurBodyClothDic);
            m_BagFittingDic.Add(newAttr.ChildID, fitting);
        }
    }

    #endregion

    #region 渲染宝宝模型
    /// <summary>
    /// Shows the loading object while the model's physics is built, then puts the child in the
    /// normal standing pose at local position (0, 0, 1). m_LoadingChild is cleared at the end so
    /// ReleaseLoading no longer destroys this finished model.
    /// </summary>
    IEnumerator CreateDefultChildModel(NewChild child)
    {
        m_LoadingChild = child;
        if (child  != null)
        {
            UIUtils.SetActive(m_Loading, true);
            IEnumerator itor = child.CreateChildPhysics(false);
            // The nested iterator is stepped by hand and null is yielded each step, so one step
            // runs per frame and the values the inner iterator yields are not passed on.
            while (itor.MoveNext())
            {
                yield return null;

            }

            child.SetChildStyleState(ChildStageState.Normal, ChildStateType.Stand);
            child.transform.localPosition = new Vector3(0, 0, 1);

            UIUtils.SetActive(m_Loading, false);
        }
        m_LoadingChild = null;

    }

    /// <summary>
    /// 在切换宝宝是调用，显示切换的宝宝
    /// </summary>
    public void ChangeChildRefresh(ChildAttr changeAttr)
    {
        if (changeAttr == null)
        {
            return;
        }

        // This is a reference check, so choosing the same ChildAttr object again does nothing.
        if (changeAttr == CurrentAttr)
        {
            return;
        }

        if(CheckNeedChangeEquip())
        {
           // ClearFitting receives changeAttr as its data through CallBKWithData.
           TipsBoxControl.ShowYesNoTipsBox(SystemTips.GetTipsContent("ChildBag_NotSave"), new CallBKWithData(ClearFitting), changeAttr);
        }
        else
        {
            ChangeChildModel(changeAttr);
        }
    }
    /// <summary>
    /// 点击保存按钮调用
    /// </summary>
    /// <param name="isNeedShow"></param>
    public void ShowSaveEffect(bool isNeedShow)
    {
        UIUtils.SetActive(m_SaveEffect, isNeedShow);
    }

    /// <summary>
    /// 宝宝切换之后改变当前宝宝模型
    /// </summary>
    /// <param name="changeAttr"></param>
    private void ChangeChildModel(ChildAttr changeAttr)
    {
        CurrentAttr = changeAttr;
        InitFitting(CurrentAttr);
    }

    /// <summary>
    /// The revert coroutine is only started here; ChangeChildModel then switches CurrentAttr at
    /// once, so the coroutine keeps the old child's fitting and data from its first step.
    /// </summary>
    void ClearFitting(object changeAttr)
    {
        //恢复宝宝装备改变之前的装备
        uint id = CurrentAttr.ChildID;
        RevertClothCoroutine.StartCoroutine(id, true);

        //切换宝宝
        ChildAttr attr = changeAttr as ChildAttr;
        ChangeChildModel(attr);
    }

    /// <summary>
    /// Reverts the current child's try-on without switching; CurrentAttr must be set.
    /// </summary>
    public void ClearCurrentFitting()
    {
        uint id = CurrentAttr.ChildID;
        RevertClothCoroutine.StartCoroutine(id, true);
    }

    /// <summary>
    /// Forwards each step of RevertBodyAsync, then rebuilds the fitting from the worn clothes so
    /// later checks compare against them. attr and the fitting are read before the first yield.
    /// </summary>
    IEnumerator ChangeChildClear(uint childID)
    {
        if (CurrentChildManger != null)
        {
            ChildAttr attr = CurrentAttr;
            ChildBagFitting fitting = m_BagFittingDic != null && m_BagFittingDic.ContainsKey(childID) ? m_BagFittingDic[childID] : null;
            //恢复宝宝模型
            IEnumerator itor = CurrentChildManger.RevertBodyAsync(true);
            while (itor.MoveNext())
            {
                yield return itor.Current;
            }

            //重置当前宝宝的装备数据
            if (fitting != null && attr != null)
            {
                fitting.InitDicData(attr.CurBodyClothDic);
            }
			// The save effect stays visible only if CheckNeedChangeEquip still finds a difference
			// after the reset.
			ShowSaveEffect(CheckNeedChangeEquip());
        }
    }

    /// <summary>
    /// 当打开宝宝列表的时候调用
    /// </summary>
    void OnShowChildList()
    {
        ChangeScale_ByiTween();
    }

    /// <summary>
    /// 动画放缩
    /// </summary>
    void ChangeScale_ByiTween()
    {
        if (m_ChildListObj != null)
        {
            // Stops any running move and scale tweens, so a quick second click reverses the
            // animation instead of stacking a second one on it.
            iTween.Stop(m_ListObj, "move");
            iTween.Stop(m_ListObj, "scale");

            Vector3 scalePos = Vector3.zero;
            Vector3 movePos = Vector3.zero;

            // m_IsOn toggles: opening turns on the blocking collider and tweens to full scale at
            // m_ShowPos, and closing does the reverse.
            if (m_IsOn)
            {
                UIUtils.ColliderEnable(m_ChildSwitchBlocking, false);
                m_IsOn = false;
                scalePos = new Vector3(0.001f, 0.001f, 1);
                movePos = m_HidePos;

            }
            else
            {
                UIUtils.ColliderEnable(m_ChildSwitchBlocking, true);
                m_IsOn = true;
                scalePos = Vector3.one;
                movePos = m_ShowPos;
            }

            #region 缩放
            Hashtable ht = new Hashtable();
            ht.Add("scale", scalePos);
            ht.Add("time", 0.1f);
            ht.Add("delay", 0f);
            ht.Add("easetype", iTween.EaseType.linear);
            // When the scale tween ends, iTween calls OnCompleteScale on this object, which resets
            // the list panel's scroll position.
            ht.Add("oncomplete", "OnCompleteScale");
            ht.Add("oncompletetarget", this.gameObject);
            iTween.ScaleTo(m_ListObj, ht);
            #endregion

            #region 移动
            Hashtable ht2 = new Hashtable();
            ht2.Add("islocal", true);
            ht2.Add("time", 0.1f);
            ht2.Add("easetype", iTween.EaseType.linear);

            ht2.Add("position", movePos);
            iTween.MoveTo(m_ListObj, ht2);
            #endregion

        }
    }

    void OnCompleteScale()
    {
        m_ChildListPanel.ResetPosition();
    }
    #endregion

    #region ui 刷新装备
    /// <summary>
    /// 删除，替换了装备之后改变此folder数据
    /// </summary>
    /// <param name="childID"></param>
    /// <param name="type"></param>
    /// <param name="clothID"></param>
    public void ChangeFittingCloths(uint childID, ChildItemType type, uint clothID)
    {
        // Unknown child IDs and null fittings are ignored.
        if (m_BagFittingDic != null && m_BagFittingDic.ContainsKey(childID))
        {
            ChildBagFitting fitting = m_BagFittingDic[childID];
            if (fitting != null)
            {
                fitting.RefreshFitting(type, clothID);
            }
        }

    }

    #endregion

    #region child bag rules

    public ChildBagFitting GetCurFitting()
    {
        // CurrentAttr must be set before this is called.
        if (m_BagFittingDic != null && m_BagFittingDic.ContainsKey(CurrentAttr.ChildID))
        {
            return m_BagFittingDic[CurrentAttr.ChildID];
        }
        return null;
    }

    /// <summary>
    /// 判断是否有装备更改过，
    /// 当选中另外宝宝的时候会被调用
    /// </summary>
    /// <returns></returns>
    public bool CheckNeedChangeEquip()
    {
        bool ret = false;
        if (CurrentAttr == null)
        {
        }
        else if (m_BagFittingDic != null && m_BagFittingDic.ContainsKey(CurrentAttr.ChildID))
        {
            //有宝宝穿在身上的装备情况
            Dictionary<ChildItemType, uint> bodyClothes = CurrentAttr.CurBodyClothDic;
            Dictionary<ChildItemType, uint> fittingClothes = m_BagFittingDic[CurrentAttr.ChildID].FittingCloths;
            // Every item type from Hair up to TypeMax is checked, but only types present in the
            // fitting count. For example, fitting Hair 5 against worn Hair 3 gives true, and
            // fitting Hat 7 with no worn Hat gives true. A worn type that is missing from the
            // fitting is ignored.
            for (ChildItemType type = ChildItemType.ItemType_Hair; type < ChildItemType.TypeMax; ++type)
            {
                if (fittingClothes.ContainsKey(type))
                {
                    if (bodyClothes.ContainsKey(type))
                    {
                        if (fittingClothes[type] != bodyClothes[type])
                        {
                            ret = true;
                            break;
                        }
                    }
                    else
                    {
                        ret = true;
                        break;
                    }
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// 获取改变的衣服列表
    /// </summary>
    /// <returns></returns>
    public Dictionary<ChildItemType, uint> GetChangeClothDic()
    {
        // Uses the same rule as CheckNeedChangeEquip but collects each differing type with its
        // fitting ID; it returns an empty dictionary, never null, when nothing differs or no child
        // is selected.
        Dictionary<ChildItemType, uint> ret = null;
        ret = new Dictionary<ChildItemType, uint>();

        if (CurrentAttr == null)
        {
        }
        else if (m_BagFittingDic != null && m_BagFittingDic.ContainsKey(CurrentAttr.ChildID))
        {
            //有宝宝穿在身上的装备情况
            Dictionary<ChildItemType, uint> bodyClothes = CurrentAttr.CurBodyClothDic;
            Dictionary<ChildItemType, uint> fittingClothes = m_BagFittingDic[CurrentAttr.ChildID].FittingCloths;
            for (ChildItemType type = ChildItemType.ItemType_Hair; type < ChildItemType.TypeMax; ++type)
            {
                if (fittingClothes.ContainsKey(type))
                {
                    if (bodyClothes.ContainsKey(type))
                    {
                        if (fittingClothes[type] != bodyClothes[type])
                        {
                            ret.Add( type,fittingClothes[type]);
                        }
                    }
                    else
                    {
                        ret.Add(type, fittingClothes[type]);
                    }
                }
            } 
        }

        return ret;
    }

    #endregion

    /// <summary>
    /// 模块关闭之后清除数据
    /// </summary>
    public void ClearChildData()
    {
        // The half-loaded model is released first, then setting CurrentAttr to null removes the
        // camera, hands back the layer and fires OnAttrChange. Only after that are the cached
        // default models destroyed.
        ReleaseLoading();
        
        m_BagFittingDic = null;
        CurrentAttr = null;
        CurrentChildManger = null;
        if (m_DefultModelDic != null)
        {
            foreach (var d in m_DefultModelDic.Values)
            {
                if (d == null)
                {
                    continue;
                }
                d.DestroyChildObj();
            }
            m_DefultModelDic = null;
        }
        
       
        m_CreatModel = null;
        m_IsOn = false;
    }

    /// <summary>
    /// The UI camera is removed before the full-screen view takes the model, and SetMainCamera is
    /// passed so that view can rebuild it.
    /// </summary>
    void OnClickFull()
    {
        if (CurrentChildManger != null)
        {
            CurrentChildManger.DestroyUIRoleCamera();
            AllPlayBase playBase = new AllPlayBase(null, CurrentChildManger);
            m_FullShow.ShowPlayer(playBase, SetMainCamera, PlayerStyleType.Child, 1, new CameraLevel(CameraLevel.UIPlayer));
        }
    }

    void SetMainCamera()
    {
        if (CurrentChildManger != null)
        {
            CurrentChildManger.DestroyUIRoleCamera();
            // The render area comes from the world positions of the two corner transforms; the
            // scrutinize control is then pointed at the same model.
            CurrentChildManger.CreateUIRoleCamera(m_ChildTL.position, m_ChildBR.position, m_MainCamera, new CameraLevel(CameraLevel.UIPlayer), m_PlayerLayer, m_FOV);

            AllPlayBase playBase = new AllPlayBase(null, CurrentChildManger);
            m_ScrutinizeControl.TargetPlayer = playBase;
        }
    }
    [SerializeField]
    PlayerScrutinizeControl m_ScrutinizeControl = null;
}
