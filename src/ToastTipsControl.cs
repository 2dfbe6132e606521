/*
 * Shows stacked toast messages received through the "TOASTTIPS_SHOW" messenger event while this
 * component is enabled. Each ToastTipInfo is mapped to one of the serialized anchor transforms and
 * given a ToastTipsItem, taken from the reuse queue or instantiated from the prefab. Every already
 * visible item is tweened upward by the new item's background height before the new one joins the
 * visible list. Items come back through RecycleItem, either when their fade finishes or when the
 * visible list reaches its cap, and are queued for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;


/// <summary>
/// 飘窗提示控制，由场景预设控制
/// </summary>
public class ToastTipsControl : MonoBehaviour
{
    /// <summary>
    /// Camera whose pixel size and projection each item uses through ToastCamera to keep its
    /// background on screen.
    /// </summary>
    [SerializeField]
    private Camera m_Camera;

    /// <summary>
    /// Anchors for each ToastPos value, picked in GetTransByToastPos; a toast's offset is applied
    /// in the chosen anchor's local space.
    /// </summary>
    [SerializeField]
    private Transform m_TransTL;
    [SerializeField]
    private Transform m_TransTop;
    [SerializeField]
    private Transform m_TransTR;
    [SerializeField]
    private Transform m_TransLeft;
    [SerializeField]
    private Transform m_TransCenter;
    [SerializeField]
    private Transform m_TransRight;
    [SerializeField]
    private Transform m_TransBL;
    [SerializeField]
    private Transform m_TransBottom;
    [SerializeField]
    private Transform m_TransBR;
    [SerializeField]
    private Transform m_TransDefault;

    /// <summary>
    /// 用于显示的预设物体
    /// </summary>
    [SerializeField]
    GameObject m_TipsItem = null;

    /// <summary>
    /// 显示物体的主节点
    /// </summary>
    [SerializeField]
    Transform m_TipsParent = null;

    /// <summary>
    /// 用于保存单提示
    /// </summary>
    ToastTipsItem m_SingleTipsItem = null;

    /// <summary>
    /// 多提示的最大个数
    /// </summary>
    [SerializeField]
    private int m_MaxMultiCount = 2;
    
    /// <summary>
    /// 用于保存正在显示的多提示物体，一定大于一个
    /// </summary>
    List<ToastTipsItem> m_MultiItemList = new List<ToastTipsItem>();

    /// <summary>
    /// 用于缓存当前显示完毕的提示预设物体
    /// </summary>
    Queue<ToastTipsItem> m_ItemListCache = new Queue<ToastTipsItem>();

    #region Properties

    public Camera ToastCamera
    {
        get
        {
            return m_Camera;
        }
    }

    /// <summary>
    /// Clamps the serialized cap to at least 2 and writes the clamp back, so an inspector value of
    /// 0 or 1 reads as 2. With a cap of 0 the eviction loop in ShowToast would index an empty list.
    /// </summary>
    private int MaxMultiCount
    {
        get
        {

            if (m_MaxMultiCount < 2)
            {
                m_MaxMultiCount = 2;
            }
            return m_MaxMultiCount;
        }
    }

    #endregion

    #region unity life

    /// <summary>
    /// The listener lives only while the component is enabled; OnDisable removes the same delegate,
    /// so a disabled controller receives no toasts.
    /// </summary>
    void OnEnable()
    {
        Messenger<object>.AddListener("TOASTTIPS_SHOW", ShowToast);
       
    }

    void OnDisable()
    {
        Messenger<object>.RemoveListener("TOASTTIPS_SHOW", ShowToast);
    }

    #endregion

    #region public methods

    /// <summary>
    /// 回收当前 item 以复用
    /// </summary>
    /// <param name="item">回收的 item</param>
    public  void RecycleItem(ToastTipsItem item)
    {
        // A null item is ignored. ResetState runs the item's finish callback, stops its tweens and
        // zeroes its position before it is hidden. The item is then taken out of whichever slot
        // holds it and queued for OccupyItem. An item held by neither slot, including one recycled
        // a second time, is logged and not queued again, so the queue never gets duplicates.
        if (null != item)
        {
            item.ResetState();
            item.gameObject.SetActive(false);

            if (m_SingleTipsItem == item)
            {
                m_SingleTipsItem = null;
                m_ItemListCache.Enqueue(item);
            }
            else if (m_MultiItemList.Contains(item))
            {
                m_MultiItemList.Remove(item);
                m_ItemListCache.Enqueue(item);
            }
            else
            {
                Debug.LogError("ToastTipsControl.DequeueItem.All Showing Items do not contains item");
            }
        }
    }

    #endregion

    #region private methods

    /// <summary>
    /// 给指定或者空闲的 item 播放提示
    /// </summary>
    /// <param name="obj">ToastTipInfo 类型数据</param>
    private void ShowToast(System.Object obj)
    {
        // Anything that is not a ToastTipInfo, including null, becomes null here and is only
        // logged.
        ToastTipInfo info = obj as ToastTipInfo;

        if (null != info)
        {
            //计算偏移锚点的 Transform
            Transform offsetTrans = GetTransByToastPos(info.m_TipsPos);

            //超过最大个数时回收最早显示的提示
            while (m_MultiItemList.Count >= MaxMultiCount)
            {
                // Evicts from the front, where the oldest toast sits, until there is room.
                // RecycleItem removes the item from the list, so each pass shrinks Count. For
                // example, with a cap of 2 and two toasts showing, the first is recycled, and
                // after the Add below the list again holds 2.
                RecycleItem(m_MultiItemList[0]);
            }

            //要显示多提示
            ToastTipsItem curItem = OccupyItem();
            // Null only when the queue is empty and instantiating the prefab failed.
            if (null != curItem)
            {
                //下面这个方法已经将毛玻璃的物理宽度设置好了
                curItem.PrepareToast(info, offsetTrans, this);

                //所有显示中的 item 向上移动的一个 item 毛玻璃的高度
                Vector3 moveOffset = curItem.BgHeight * Vector3.up;
                // Older items move up by the new background height, which is read after
                // PrepareToast has resized it. For example, a background 40 units tall moves each
                // older toast 40 units up from its current local position. The new item is added
                // after this loop, so it does not move itself.
                ToastTipsItem tempItem = null;
                for (int iIndex = 0; iIndex < m_MultiItemList.Count; iIndex++)
                {
                    tempItem = m_MultiItemList[iIndex];
                    if (null != tempItem)
                    {
                        tempItem.TweenMove(moveOffset);
                    }
                }
                m_MultiItemList.Add(curItem);
                // Starts the delayed fade; its finish callback returns the item through
                // RecycleItem.
                curItem.StartTween();
            }
            else
            {
                Debug.LogError("ToastTipsControl.ShowToast.curItem can not be null");
            }
        }
        else
        {
            Debug.LogError("ToastTipsControl.ShowToast.data can not be null");
        }
    }

    private Transform GetTransByToastPos(ToastPos pos)
    {
        // An unmapped value logs and returns null, and the item's SetOffset then keeps the item at
        // its current position.
        Transform trans = null;
        switch (pos)
        {
            case ToastPos.TopLeft:
                trans = m_TransTL;
                break;
            case ToastPos.Top:
                trans = m_TransTop;
                break;
            case ToastPos.TopRight:
                trans = m_TransTR;
                break;
            case ToastPos.Left:
                trans = m_TransLeft;
                break;
            case ToastPos.Center:
                trans = m_TransCenter;
                break;
            case ToastPos.Right:
                trans = m_TransRight;
                break;
            case ToastPos.BottomLeft:
                trans = m_TransBL;
                break;
            case ToastPos.Bottom:
                trans = m_TransBottom;
                break;
            case ToastPos.BottomRight:
                trans = m_TransBR;
                break;
            case ToastPos.Default:
                trans = m_TransDefault;
                break;
            default:
                Debug.LogError("ToastTipsControl.SetOffset.Invalid pos " + pos);
                break;
        }

        return trans;
    }

    /// <summary>
    /// 占用一个ToastTipsItem，如果有则提供可用的，没有则创建
    /// </summary>
    /// <returns>空闲的 ToastTipsItem</returns>
    private ToastTipsItem OccupyItem()
    {
        // Reuse is preferred over instantiation. A dequeued item is already out of the queue, so
        // two callers never share it.
        ToastTipsItem item = null;

        //这里直接将占用的 item 返回，所以它实际上已经从可用列表中移除了
        if (m_ItemListCache.Count > 0) 
        {
            item = m_ItemListCache.Dequeue();
        }
        else if (null != m_TipsItem)
        {
            GameObject temp_obj = Instantiate(m_TipsItem) as GameObject;
            if (null != temp_obj)
            {
                item = temp_obj.GetComponent<ToastTipsItem>();
                if (null != item)
                {
                    // Assigning the parent keeps world values, so the prefab's local position,
                    // rotation and scale are copied afterwards to place the clone as the prefab is
                    // placed.
                    temp_obj.transform.parent = m_TipsParent;
                    temp_obj.transform.localPosition = m_TipsItem.transform.localPosition;
                    temp_obj.transform.localRotation = m_TipsItem.transform.localRotation;
                    temp_obj.transform.localScale = m_TipsItem.transform.localScale;
                }
                else
                {
                    // A clone without a ToastTipsItem is destroyed, so a broken prefab leaves no
                    // stray objects.
                    Destroy(temp_obj);
                    Debug.LogError("ToastTipsControl.OccupyItem.GetComponent<ToastTipsItem> fail");
                }
            }
            else
            {
                Debug.LogError("ToastTipsControl.OccupyItem.Instantiate fail");
            }
        }

        if (null != item)
        {
            // Queued items were deactivated in RecycleItem, so they are reactivated here. The
            // caller must hand the item back to RecycleItem eventually.
            item.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("ToastTipsControl.OccupyItem.Occupy an item fail");
        }

        return item;
    }

    #endregion

}
