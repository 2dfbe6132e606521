/*
 * Shows the main player's total count of configured items in labels and keeps them current. Awake
 * turns the serialized ID/label pairs into a lookup. Start and OnEnable can refresh every label,
 * and Start registers handlers for the single and batch item-refresh server messages. Those
 * handlers each refresh only the label for the item type in the message.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GlobCountCtrl : NetMonoBehaviour
{
	[SerializeField]
	private bool m_RefreshOnStart;
	
	[SerializeField]
	private bool m_RefreshOnEnable;
	
	[SerializeField]
	private ItemCountParam[] m_Params;
	
	private PlayerItem m_MainItemCache;
	
	/// <summary>
	/// Fetched lazily and cached on first access; while CommonLogic returns null it is asked again
	/// on each access.
	/// </summary>
	public PlayerItem RoleItem
	{
		get{
			if(m_MainItemCache == null)
			{
				m_MainItemCache = CommonLogic.GetMainPlayerItem();
			}
			return m_MainItemCache;
		}
	}
	
	private Dictionary<uint, UILabel> m_IdLabelDic;
	
	private void Awake()
	{
		// Builds the ID-to-label map from m_Params; a null entry gives key 0 and a null label.
		m_IdLabelDic = CommonFunc.BuildDictory(m_Params, 
		(ItemCountParam param)=>
		{
			return param == null ? 0 : param.ID;
		}, 
		(ItemCountParam param)=>
		{
			return param == null ? null : param.m_Label;
		});
	}
	
	void Start () 
	{
		if(m_RefreshOnStart)
		{
			RefreshAll();
		}
		// Handlers are registered after the optional first refresh, so only messages received
		// later update the labels.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RefreshItem, OnRefreshItem);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_BatchRefreshItem, OnBatchRefreshItem);
		
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		if(m_RefreshOnEnable)
		{
			RefreshAll();
		}
	}
	
	private void RefreshAll()
	{
		if(m_IdLabelDic != null)
		{
			foreach(uint key in m_IdLabelDic.Keys)
			{
				RefreshItem(key, m_IdLabelDic[key]);
			}
		}
	}
	
	private void RefreshItem(uint id, UILabel label)
	{
		if(label != null && RoleItem != null)
		{
			// Shows the total across all of the player's holdings for this item ID; a null label
			// or missing player item skips the update.
			UIUtils.LabelShow<uint>(label, RoleItem.GetAllItemTotalCount(id));
		}
	}
	
	/// <summary>
	/// Looks up the label for an item ID from a message, so IDs not set up in m_Params have no
	/// label to update.
	/// </summary>
	private void RefreshItem(uint id)
	{
		RefreshItem(id, CommonFunc.GetValue<uint, UILabel>(m_IdLabelDic, id));
	}
	
	private void OnBatchRefreshItem(GameMsgBase Msg)
	{
		GameMsg_S2C_BatchRefreshItem batchMsg = Msg as GameMsg_S2C_BatchRefreshItem;
		if(batchMsg != null)
		{
			CommonFunc.ForEach(batchMsg.m_ListRefreshItemInfo, (RefreshItemInfo info)=>
			                   {
				if(info != null)
				{
					RefreshItem(info.m_nItemType);
				}
			});
		}
	}
	
	private void OnRefreshItem(GameMsgBase Msg)
	{
		GameMsg_S2C_RefreshItem refreshMsg = Msg as GameMsg_S2C_RefreshItem;
		if(refreshMsg != null)
		{
			RefreshItem(refreshMsg.nItemType); 
		}
	}
	
	[Serializable]
	private class ItemCountParam
	{
		[SerializeField]
		private int m_ID;
		public uint ID
		{get{
				return (uint) m_ID;
		}}
		
		[SerializeField] 
		public UILabel m_Label;
	}
}
