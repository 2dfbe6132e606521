/*
 * Shows the player's collected handbook entries in a grid that scales in and out with an iTween
 * animation. Opening the panel bounces the content up to full size, and only when that tween
 * completes does RequestMyCollect show the scroll bar and send the collection request. The server
 * reply, whose handler is registered in Start, is turned into a handbook info list through
 * CollectHandbookSeed. That list is pushed into the grid and copied into a linked list. Clicking
 * an item looks up its node in that linked list and passes the node, not just the entry, to the
 * detail controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Handbook;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Handbook;

public class HandbookUI_MyCollectCtrl : NetMonoBehaviour, IHandbookUI_LibraryHandler
{

    [SerializeField]
    private GameObject mContent;
    [SerializeField]
    private GameObject mLabelNoneCollect;
	[SerializeField]
	private HandbookUI_ClothLibraryGrid mGrid;
	
	[SerializeField]
	private GameObject mScrollBar;
    [SerializeField]
    private HandbookUI_DetailCtrl mDetailCtrl;
	public void OnInit()
	{ 
       // Starts the content at near-zero scale so the first OnShow(true) tween grows it from
       // almost nothing.
       mContent.transform.localScale =  Vector3.one * 0.001f;
	}
	
	public void OnShow(bool bShow)
	{
        //Content Anim
        mLabelNoneCollect.SetActive(false);
        Hashtable ht = new Hashtable();
        ht.Add("time", 0.3f);
        ht.Add("islocal", true);
        if (bShow){
            mScrollBar.SetActive(false);
            ht.Add("easetype", iTween.EaseType.easeOutBounce);
            ht.Add("scale", Vector3.one );
            // iTween calls back by method name on this GameObject, so the request is sent only
            // after the 0.3 second open tween ends, and RequestMyCollect must keep that exact
            // name.
            ht.Add("oncompletetarget", gameObject);
            ht.Add("oncomplete", "RequestMyCollect");
        }
        else{
            // Hiding only shrinks the content to near zero; the GameObject itself stays active.
            ht.Add("easetype", iTween.EaseType.easeInBack);
            ht.Add("scale", Vector3.one * 0.0001f);
        }
        iTween.ScaleTo(mContent, ht);
	}

    public void OnDragItem()
    {
        
    }
    void Awake()
    {
		// Registers this controller with the grid so the grid can call back into it through
		// IHandbookUI_LibraryHandler.
		mGrid.SetHandler(this);
    }
    void Start()
    {
        // The reply handler is registered here, so replies that arrive before Start runs are not
        // handled by this panel.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestMyCollectHandbook, OnGetMyCollect);
    }
    
    void RequestMyCollect()
    {
        mScrollBar.SetActive(true);
        GameMsg_C2S_RequestMyCollectHandbook msg = new GameMsg_C2S_RequestMyCollectHandbook();
        NetworkMgr.SendMsg(msg);
    }
    /// <summary>
    /// 获得收藏
    /// </summary>
    /// <param name="msg"></param>
    void OnGetMyCollect(GameMsgBase msg)
    {
        GameMsg_S2C_RequestMyCollectHandbook collectData = msg as GameMsg_S2C_RequestMyCollectHandbook;
        if (collectData != null)
        {
            IHandbookSeed iSeed = new CollectHandbookSeed(collectData.mListCollectHandbook);
			List<CHandbookInfo> list = iSeed.GetHandbookInfoList();
			mGrid.RefreshGrid(list);
            RefreshHandbookLinkedList(list);
            // Checks the raw server list rather than the converted list, so the label appears
            // exactly when the server returned no entries.
            mLabelNoneCollect.SetActive(collectData.mListCollectHandbook.Count == 0);
        }
    }
    /// <summary>
    /// 点击关闭
    /// </summary>
    void OnClickClose()
    {
        OnShow(false);

    }
    #region Drag Item
    private LinkedList<CHandbookInfo> m_LinkedListHandbookInfo = new LinkedList<CHandbookInfo>();
    public void OnClickItem(CHandbookInfo handbookInfo)
    {
        if (handbookInfo != null)
        {
            // Find compares with Equals and returns the first match; an entry that is not in the
            // list from the last reply opens nothing.
            LinkedListNode<CHandbookInfo> tempNode = m_LinkedListHandbookInfo.Find(handbookInfo);
            if (tempNode != null)
            {
                mDetailCtrl.OnShow(tempNode);
            }
        }
    }
    /// <summary>
    ///  刷新链表
    /// </summary>
    /// <param name="list"></param>
    void RefreshHandbookLinkedList(List<CHandbookInfo> list)
    {
        // Rebuilt from the same list and in the same order as the grid, so neighbouring nodes
        // match neighbouring grid cells.
        m_LinkedListHandbookInfo.Clear();
        for (int index = 0; index < list.Count; index++)
        {
            m_LinkedListHandbookInfo.AddLast(list[index]);
        }
    }
    #endregion
}
