/*
 * Shows a compact, scrollable list of friends to pick from, built from FriendData.m_FriendList
 * with online friends first. Instatiate adds a copy of the prefab under a parent and sets its
 * camera depth. Show sorts the friends and calls Init, which fills pooled FriendUI_SimpleItem
 * objects from ItemCache and links each one to the target object and this controller. SelectedItem
 * highlights the item for a role ID and scrolls the panel to bring it into view; items report
 * their own clicks to the target.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using UnityEngine;

/// <summary>
/// 好友UIItem控制
/// </summary>
public class FriendUI_SimpleCtrl : MonoBehaviour
{
    #region 属性

    [SerializeField]
    private UISimpleGrid record;

    [SerializeField]
    private UIDraggablePanel recordDraggablePanel;

    [SerializeField]
    private UIPanel recordPanel;

    /// <summary>
    /// Clip centre y recorded in Awake, so SelectedItem can tell how far the panel has scrolled
    /// since then.
    /// </summary>
    private float m_OrgClipRangeY;

    [SerializeField]
    GameObject simpleItemPrefab;

    /// <summary>
    /// 简易好友item缓存
    /// </summary>
    ItemCache<FriendUI_SimpleItem> m_ItemCache;

    /// <summary>
    /// 简易item默认个数
    /// </summary>
    private int m_InitCount = 20;

    #endregion

    /// <summary>
    /// Occupies m_InitCount items up front, then calls ResetCache, the same call DisableList makes
    /// before each fill, so items are created before the first Init.
    /// </summary>
    void Awake()
    {
        GlobalFunc.SetFont(gameObject);

        m_OrgClipRangeY = recordPanel.clipRange.y;
        if (m_ItemCache == null)
        {
            m_ItemCache = new ItemCache<FriendUI_SimpleItem>(simpleItemPrefab, record.transform);
        }
        for (int i = 0; i < m_InitCount; i++)
        {
            m_ItemCache.OccupyItem();
        }
        m_ItemCache.ResetCache();
    }

    /// <summary>
    /// 静态默认处理，用来初始化物体
    /// </summary>
    public static FriendUI_SimpleCtrl Instatiate(Vector3 pos, int cameraDepth, GameObject mParent, GameObject prefab)
    {
        GameObject obj = NGUITools.AddChild(mParent, prefab);
        FriendUI_SimpleCtrl ctrl = obj.GetComponent<FriendUI_SimpleCtrl>();
        // GetComponentInChildren searches the object itself and its children; the depth is then
        // set on the camera it returns.
        Camera camera = ctrl.GetComponentInChildren<Camera>();
        Transform objTran = obj.transform;
        objTran.localPosition = pos;
        camera.depth = cameraDepth;
        return ctrl;
    }

    /// <summary>
    /// 根据好友列表初始化该ui的内容
    /// </summary>
    /// <param name="list">好友信息列表</param>
    public void Init(List<FriendInfo> list, GameObject target)
    {
        // The cache is also built here in case Init runs before Awake.
        if (m_ItemCache == null)
        {
            m_ItemCache = new ItemCache<FriendUI_SimpleItem>(simpleItemPrefab, record.transform);
        }
        DisableList();

        var tempCount = 0;

        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            FriendInfo info = list[i];
            if (info != null)
            {
                FriendUI_SimpleItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    // Items are stacked 45 units apart going down: the first at y 0, the second at
                    // -45, the eighth at -315. Null entries take no slot.
                    item.transform.localPosition = Vector3.up * tempCount;
                    tempCount -= 45;
                    item.m_FriendInfo = info;
                    item.m_RootTarget = target;
                    item.m_FriendSimpleCtrl = this;
                    bool isOnline = info.IsOnLine;
                    item.SetName(info.m_strRoleName, true);
                    // Any sex value other than male is shown as female.
                    if (info.m_nSex == (byte)Sex_Type.Male)
                    {
                        item.SetSex(Sex_Type.Male, isOnline);
                    }
                    else
                    {
                        item.SetSex(Sex_Type.Female, isOnline);
                    }
                    // Every item starts unselected, so its look depends only on its online state.
                    item.SetState(isOnline, false);
                }
            }
            else
            {
                Debug.LogError("FriendUI_SimpleCtrl Init failed.FriendInfo can not be null.");
            }
        }
    }
    /// <summary>
    /// 设置聊天界面
    /// </summary>
    public void Show(GameObject target)
    {
        gameObject.SetActive(true);

        // Online friends come first, then offline ones, each group in the list's own order.
        List<FriendInfo> onLineList = new List<FriendInfo>();
        List<FriendInfo> offLineList = new List<FriendInfo>();
        List<FriendInfo> chatFriendList = FriendData.m_FriendList;
        int count = chatFriendList.Count;
        for (int i = 0; i < count; i++)
        {
            FriendInfo info = chatFriendList[i];
            if (info != null)
            {
                if (info.IsOnLine)
                {
                    onLineList.Add(info);
                }
                else
                {
                    offLineList.Add(info);
                }
            }
            else
            {
                Debug.LogError("FriendUI_SimpleCtrl Show failed.FriendInfo can not be null.");
            }
        }
        onLineList.AddRange(offLineList);

        // With no friends, Init is not called, so the items from an earlier fill are not reset.
        if (onLineList.Count > 0)
        {
            Init(onLineList, target);
        }
    }

    /// <summary>
    /// 选择指定key的简易对象
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns>选择的对象是谁，没找到则返回空</returns>
    public FriendInfo SelectedItem(uint roleId)
    {
        FriendInfo info = FriendData.GetFriend(roleId);
        if (info == null)
        {
            Debug.LogError("Can not find this player,roleId=" + roleId);
            return null;
        }

        FriendUI_SimpleItem item = GetItem(roleId);
        if (item == null)
        {
            Debug.LogError("FriendUI_SimpleItem can not be null");
            return null;
        }

        item.SetState(info.IsOnLine, true);

        #region 如果被选中物体需要拖动之后才能看得到

        Transform itemTransform = item.transform;
        // Items at y -300 or lower are scrolled into view. The shift is the scroll already applied
        // plus how far the item sits past -300; for an unscrolled panel and the eighth item that
        // is 0 + 15 = 15. RestrictWithinBounds then keeps the panel inside its content.
        if (itemTransform.localPosition.y <= -300)
        {
            var tempOffVal = recordPanel.clipRange.y - m_OrgClipRangeY;
            var absLocalVal = Mathf.Abs(itemTransform.localPosition.y + 300);
            recordDraggablePanel.MoveRelative(Vector3.up * (tempOffVal + absLocalVal), false);
            recordDraggablePanel.RestrictWithinBounds(true);
        }

        #endregion
        return info;
    }

    /// <summary>
    /// 获取指定键值的选项,没有的话返回空
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    FriendUI_SimpleItem GetItem(uint roleId)
    {
        // Linear search over all cached items by role ID; the first match is returned.
        int count = m_ItemCache.ItemList.Count;
        for (int i = 0; i < count; i++)
        {
            FriendUI_SimpleItem item = m_ItemCache.ItemList[i];
            if (item != null)
            {
                if (item.m_FriendInfo.m_nRoleID == roleId)
                {
                    return item;
                }
            }
            else
            {
                Debug.LogError("FriendUI_SimpleCtrl GetItem failed.FriendUI_SimpleItem can not be null.");
            }
        }
        return null;
    }

    /// <summary>
    /// 禁用列表（补充）
    /// </summary>
    private void DisableList()
    {
        if (m_ItemCache != null)
            m_ItemCache.ResetCache();
    }

    public void OnBlockClickEvent()
    {
        //基础清除
        gameObject.SetActive(false);
    }
}
