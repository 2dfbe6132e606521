/*
 * Drives the wardrobe picker shown during the catwalk backstage. It fills the title from a tips
 * template and registers two server message handlers in Awake. It closes its main UI once the
 * backstage phase ends. After a successful cloth save it hides the item controller's save effect
 * and reloads its pick grid in a coroutine. The save handler and the finish callback share the
 * coroutine handle, so only one grid refresh runs at a time.
 */
using UnityEngine;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Data;

/// <summary>
/// 衣柜控制界面
/// </summary>
public class CatWalkItemBagPickCtrl : ItemBagPickOtherBase
{
    #region 数据成员
    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    UILabel m_LblTitle;

    /// <summary>
    /// Handle of the running grid refresh; it is non-null only while a refresh started here has not
    /// yet called back.
    /// </summary>
    Coroutine m_RefreshPickGridCor = null;
    #endregion


    #region 实现基类

    public override void OnShow(object data)
    {
        if (m_LblTitle != null)
        {
            // data is used as the template argument only when it is a string; any other type
            // becomes null through the as cast.
            m_LblTitle.text = SystemTips.GetTipsContent("CatWalk_ItemBagPick", null, data as string);
        }
    }

    #endregion
    #region 初始化

    public void Awake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_SaveClothRes, OnSaveClothRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetStageInfoRes, OnGetStageInfoRes);
    }

	#endregion

	#region 网络响应
	/// <summary>
	/// 刷新当前时段
	/// </summary>
	private void OnGetStageInfoRes(GameMsgBase Msg)
	{
		// Any stage other than normal backstage ends picking, and the UI closes only after the
		// player confirms the tip box.
		if (CatWalkData.TimeStage != CatWalkTimeStage.BackstageNormal)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalk_ItemBag_Quit"), OnQuitItemBagPick);
		}
	}

	private void OnQuitItemBagPick()
	{
		UIMgr.CloseUI(MainCtrl);
	}

    private void OnSaveClothRes(GameMsgBase Msg)
    {
        GameMsg_S2C_TShow_SaveClothRes SaveClothRes = Msg as GameMsg_S2C_TShow_SaveClothRes;

        if (SaveClothRes == null)
        {
            UnityEngine.Debug.LogError("CatWalkItemBagPickCtrl.OnSaveClothRes msg can not be null");
            return;
        }

        if (SaveClothRes.m_nRes == CatWalkSaveClothRes.Success)
        {
            if (MainCtrl == null)
            {
                UnityEngine.Debug.LogError("CatWalkItemBagPickCtrl.OnSaveClothRes m_MainCtrl can not be null");
                return;
            }

            var itemCtrl = MainCtrl.ItemCtrl;
            if (itemCtrl == null)
            {
                UnityEngine.Debug.LogError("CatWalkItemBagPickCtrl.OnSaveClothRes itemCtrl can not be null");
                return;
            }

            itemCtrl.ShowSaveEffect(false);
            
            // Stopping the earlier refresh first keeps two coroutines from filling the same grid
            // at once.
            if (m_RefreshPickGridCor != null)
            {
                StopCoroutine(m_RefreshPickGridCor);
            }
            m_RefreshPickGridCor = StartCoroutine(itemCtrl.RefreshPickGrid(CatWalkData.SavedClothGroup, OnFinishRefreshPickGrid));
        }
    }

    private void OnFinishRefreshPickGrid()
    {
        // Clearing the handle tells the next save that there is nothing to stop.
        m_RefreshPickGridCor = null;
    }

    #endregion
}
