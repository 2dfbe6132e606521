/*
 * Drives one row of an activeness list. The owning controller and the item info are assigned from
 * outside, and then UpdateView fills the labels. It also shows either the goto button or the
 * completed icon, by comparing the current value with the minimum. Clicking goto hands the item's
 * condition back to the controller to open a page. SetDragPanel links the row's drag contents to a
 * scrolling panel.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

using ActivenessItemInfo = PrideLor.Client.Network.Activity.ActivenessItemInfo;
using NetMsgprocessor = PrideLor.Client.Network.NetMsgProcessor;
using GameMsgBase = PrideLor.Client.Network.GameMsgBase;
using NetworkMgr = PrideLor.Client.Network.NetworkMgr;
using GameMsgType = PrideLor.Client.Network.GameMsgType;

public class ActivenessItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CompletedIconObj = null;
    [SerializeField]
    private UILabel m_CompleteStatusLabel = null;
    [SerializeField]
    private UILabel m_DescriptionLabel = null;
    [SerializeField]
    private GameObject m_GotoButtonObj = null;
    [SerializeField]
    private UIDragPanelContents m_PanelContents = null;
    
    public ActivenessUI_Controller ActivenessViewCtrl
    {
        get;
        set;
    }

    public ActivenessItemInfo ActivenessItemInfo
    {
        get;
        set;
    }
    /// <summary>
    /// Does nothing when the drag contents reference was not assigned in the inspector.
    /// </summary>
    public void SetDragPanel(UIDraggablePanel panel)
    {
        if (m_PanelContents != null)
        {
            m_PanelContents.draggablePanel = panel;
        }
    }
    /// <summary>
    /// Needs all four serialized references and the item info; if any is missing it only logs an
    /// error and leaves the row as it was. Example: CurrentValue 3 and MinValue 5 give "3/5" with
    /// the goto button shown, while CurrentValue 5 gives "5/5" and the completed icon.
    /// </summary>
    public void UpdateView()
    {
        if (m_CompletedIconObj != null && m_GotoButtonObj != null && m_CompleteStatusLabel != null
            && m_DescriptionLabel != null && ActivenessItemInfo != null)
        {
            // The text is the tip found under the key "Activeness_" plus the condition, followed
            // by " +" and the reward, so an ActivenessValue of 10 appends " +10".
            m_DescriptionLabel.text = SystemTips.GetTipsContent("Activeness_" + ActivenessItemInfo.Condition)+" +" + ActivenessItemInfo.ActivenessValue;
            m_CompleteStatusLabel.text = ActivenessItemInfo.CurrentValue
                + "/" + ActivenessItemInfo.MinValue;
            // The item counts as complete when the current value reaches or passes the target.
            if (ActivenessItemInfo.CurrentValue >= ActivenessItemInfo.MinValue)
            {
                m_GotoButtonObj.SetActive(false);
                m_CompletedIconObj.SetActive(true);

            }
            else
            {
                m_GotoButtonObj.SetActive(true);
                m_CompletedIconObj.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("ActivenessItemController UpdateView Null Error!");
        }
    }
    /// <summary>
    /// The condition doubles as the page identifier passed to the controller; without a controller
    /// or item info nothing opens and an error is logged instead.
    /// </summary>
    public void OnClickGotoBtn()
    {
        if (ActivenessViewCtrl != null && ActivenessItemInfo != null)
        {
            ActivenessViewCtrl.OpenPage(ActivenessItemInfo.Condition);
        }
        else
        {
            Debug.LogError("ActivenessViewCtrl or ActivenessItemData can not be null !! ");
        }
    }
    /// <summary>
    /// 在Actliveness的view中点击后，Destroy对应的Item.
    /// </summary>
    public void DestroySelf()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Shows the item's detail text in an OK tip box whose callback does nothing.
    /// </summary>
    private void OnItemClick()
    {
        TipsBoxMgr.ShowOKTipsBox(ActivenessItemInfo.Detail, () =>
        {
            return;
        });
    }
}
