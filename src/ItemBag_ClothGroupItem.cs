/*
 * Shows one row of the outfit group list and is driven by the grid's OnCellCreate, OnCellAdd and
 * OnCellShow callbacks. The row shows the group id and an editable name. An icon and a blocking
 * collider lock the row when the player's VIP level is below the group's requirement. The cached
 * info, id, name and lock state let OnCellShow skip redrawing when nothing has changed. Selecting
 * the row and committing a changed name both go through the ItemBag_ClothGroup controller.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.VIP;

public class ItemBag_ClothGroupItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_GroupID = null;
    [SerializeField]
    private UIInput m_GroupName = null;
    [SerializeField]
    private UISprite m_LockIcon = null;
    [SerializeField]
    private UISprite m_VipIcon = null;
    [SerializeField]
    private BoxCollider m_Block = null;
    [SerializeField]
    private UIDragPanelContents[] m_Contents = null;

    private ItemBag_ClothGroup m_Control;
    private ClothGroupInfo m_ClothGroupInfo = null;
    private byte m_nClothGroupID = 0;
    private string m_strClothGroupName = String.Empty;
    private bool m_bIsLock = false;

    private void SetClothGroupItem(ClothGroupInfo info)
    {
        if (info == null)
        {
            Debug.Log("Set Cloth Group Item Error: info is null");
            return;
        }

        m_GroupID.text = info.m_nGroupID.ToString();
        m_GroupName.text = info.m_strGroupName;
        // A row is locked when it has a VIP requirement and the player is not VIP or has a lower
        // level. A requirement of 3 with a VIP level-2 player gives a locked row.
        if (info.m_nVipLevReq > 0)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;
            if (mainPlayer != null && mainPlayer.RoleAttr != null && mainPlayer.RoleAttr.IsVIP && mainPlayer.RoleAttr.VIPLevel >= info.m_nVipLevReq)
            {
                m_bIsLock = false;
                m_LockIcon.gameObject.SetActive(false);
                m_Block.gameObject.SetActive(false);
            }
            else
            {
                m_bIsLock = true;
                m_LockIcon.gameObject.SetActive(true);
                m_Block.gameObject.SetActive(true);
            }
        }
        else
        {
            m_bIsLock = false;
            m_LockIcon.gameObject.SetActive(false);
            m_Block.gameObject.SetActive(false);
        }

        // The VIP badge shows whenever a requirement exists, locked or not, and is rescaled to its
        // sprite's size.
        if (info.m_nVipLevReq > 0)
        {
            m_VipIcon.gameObject.SetActive(true);
            m_VipIcon.spriteName = VIPData.GetVIPSpriteName(true, info.m_nVipLevReq);
            m_VipIcon.cachedTransform.localScale = GlobalFunc.SpriteScale(m_VipIcon.atlas, m_VipIcon.spriteName);
        }
        else
        {
            m_VipIcon.gameObject.SetActive(false);
        }

        m_ClothGroupInfo = info;
        m_nClothGroupID = info.m_nGroupID;
        m_strClothGroupName = info.m_strGroupName;
    }

    private void OnCellCreate(List<object> attachData)
    {
        // The attached data order (controller first, then drag panel) follows the AttachData calls
        // in ItemBag_ClothGroupList.Awake.
        m_Control = (ItemBag_ClothGroup)attachData[0];
        UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];

        int nLengh = m_Contents.Length;
        for (int i = 0; i < nLengh; ++i)
        {
            // Linking every content piece to the panel lets a drag that starts on this row scroll
            // the list.
            m_Contents[i].draggablePanel = dragPanel;
        }
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(object refreshData)
    {
        ClothGroupInfo info = (ClothGroupInfo)refreshData;
        if (info != null)
        {
            // The lock state is worked out again here with the same rule as in SetClothGroupItem,
            // so a change in VIP level also triggers a redraw.
            bool isLock = false;
            if (info.m_nVipLevReq > 0)
            {
                PlayerBase mainPlayer = CommonLogicData.MainPlayer;
                if (mainPlayer != null && mainPlayer.RoleAttr != null && mainPlayer.RoleAttr.IsVIP && mainPlayer.RoleAttr.VIPLevel >= info.m_nVipLevReq)
                {
                    isLock = false;
                }
                else
                {
                    isLock = true;
                }
            }

            // Any change in object identity, id, name or lock state causes a redraw. A redraw also
            // happens when the input text differs from the stored name, which replaces uncommitted
            // typing.
            if (m_ClothGroupInfo == null || 
                !ReferenceEquals(m_ClothGroupInfo, info) ||
                m_nClothGroupID != info.m_nGroupID ||
                !m_strClothGroupName.Equals(info.m_strGroupName) ||
                !m_GroupName.text.Equals(info.m_strGroupName)||
                !m_bIsLock.Equals(isLock))
            {
                SetClothGroupItem(info);
            }
        }
    }

    private void OnSelectClothGroup()
    {
        if (m_Control != null)
        {
            m_Control.SelectClothGroup(m_nClothGroupID);
        }
    }

    private void OnFinishInput()
    {
        // An emptied name goes back to the stored name.
        if (m_GroupName.text.Length == 0)
        {
            m_GroupName.text = m_strClothGroupName;
        }

        // A rename is sent only for a real change; m_strClothGroupName itself changes only when
        // newer group data is shown.
        if (!m_GroupName.text.Equals(m_strClothGroupName))
        {
            m_Control.UpdateClothGroupName(m_nClothGroupID, m_GroupName.text);
        }
    }
}
