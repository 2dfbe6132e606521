/*
 * Runs the send-a-wish panel: it shows the target player's name and the first good of a mall good
 * map, loads that good's icon asynchronously behind a loading indicator, and lays out currency
 * toggles for each price the good has. Choosing a toggle uses its currency type as the map key to
 * switch the selected good and its price. Sending builds a friend-desire message from the selected
 * good and the typed words, then hides the panel. Closing releases the icon request.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Loader;

public class InfocardUI_SendWish : MonoBehaviour
{
	[SerializeField]
	private UILabel		m_PlayerName;
	[SerializeField]
	private UITexture	m_ItemIcon;
	[SerializeField]
	private GameObject	m_LoadingTexture;
	[SerializeField]
	private UILabel		m_ItemName;
	[SerializeField]
	private UILabel		m_ItemPrice;
	[SerializeField]
	private UIInput		m_SendWords;
	[SerializeField]
	private List<InfocardUI_SendWishExpType> m_ExpTypes;
	
	private uint m_PlayerId;
	
	private MallGood m_SendItem;
	private XQHashtable m_SendItemMap;
	
	private string m_IconName;

	/// <summary>
	/// A missing indicator is only logged, so icon loading still goes ahead.
	/// </summary>
	void EnableLoadingTexture(bool isEnable)
	{
		if(m_LoadingTexture != null)
		{
			m_LoadingTexture.SetActive(isEnable);
		}
		else
		{
			Debug.LogError("InfocardUI_SendWish failed. LoadingTexture can not be null.");
		}
	}
	
	/// <summary>
	/// Callback for IconLoader.LoadTextureAsync. It hides the loading indicator whether or not the
	/// texture exists.
	/// </summary>
	void LoadIconFinish(string strIcon)
	{
		Texture texture = IconLoader.GetTexture(strIcon);
		if(texture != null)
		{
			if(m_ItemIcon != null)
			{
				m_ItemIcon.mainTexture = texture;
				Vector3 scale = CommonFunc.GetTextureScale(texture);
				m_ItemIcon.cachedTransform.localScale = scale;
			}
		}
		else
		{
			Debug.Log("InfocardUI_SendWish LoadIconFinish,there is no Icon: " + strIcon);
		}
		
		EnableLoadingTexture(false);
	}
	
	
	public void InitInfo(PlayerCardInfo playerInfo, MallGood good, XQHashtable goodMap)
	{
		if(playerInfo != null)
		{
			m_PlayerId = playerInfo.m_nRoleID;
			
			m_PlayerName.text = playerInfo.m_strName;
		}
		else
		{
			Debug.Log("Init Infocard Send Wish Info Error: playerInfo is null");
		}
		
		m_SendItemMap = goodMap;
		m_SendItem = MallUtil.GetFirstGood(m_SendItemMap);
		// Nothing below runs unless the first good is valid and the map has entries, so the
		// previous contents stay on screen.
		if(m_SendItem != null && m_SendItem.m_ItemInfo != null && m_SendItem.IsValid() &&
			m_SendItemMap != null && m_SendItemMap.Count > 0)
		{
			EnableLoadingTexture(true);
			
			m_IconName = m_SendItem.m_ItemInfo.m_strIcon;
			IconLoader.LoadTextureAsync(m_IconName, LoadIconFinish);
			
			m_ItemName.text = m_SendItem.m_ItemInfo.m_strName;
			//设置价格
			m_ItemPrice.text = m_SendItem.m_nPrice.ToString();
			
			//初始化
			//清楚标签
			for(int i=m_ExpTypes.Count, j=0; j < i; j++)
			{
				m_ExpTypes[j].gameObject.SetActive(false);
			}
			
			
			// numLabels is read by currency position (0 coin, 1 love, 2 risk, 3 talent), while
			// toggles are filled in order. For example, prices 0, 5, 3, 0 put love on toggle 0
			// with numLabels[1] and risk on toggle 1 with numLabels[2].
			List<string> numLabels= MallUtil.GetNumsLabel(good);
			
			
			int index = 0;
			// At most three toggles are filled, and never more than m_ExpTypes holds.
			if (good.m_nPrice > 0 && index < 3 && index < m_ExpTypes.Count)
			{
				m_ExpTypes[index].gameObject.SetActive(true);
				m_ExpTypes[index].Type = (byte)MoneyType_Enum.Coin_Type;
				m_ExpTypes[index].SetLabel(numLabels[0]);
				index++;
			}
			
			if(good.m_nPrice1 > 0 && index < 3 && index < m_ExpTypes.Count)
			{
				m_ExpTypes[index].gameObject.SetActive(true);
				m_ExpTypes[index].Type = (byte)MoneyType_Enum.Love_Type;
				m_ExpTypes[index].SetLabel(numLabels[1]);
				index++;
			}
			
			if(good.m_nPrice2 > 0 && index < 3 && index < m_ExpTypes.Count)
			{
				m_ExpTypes[index].gameObject.SetActive(true);
				m_ExpTypes[index].Type = (byte)MoneyType_Enum.Risk_Type;
				m_ExpTypes[index].SetLabel(numLabels[2]);
				index++;
			}
			
			if(good.m_nPrice3 > 0 && index < 3 && index < m_ExpTypes.Count)
			{
				m_ExpTypes[index].gameObject.SetActive(true);
				m_ExpTypes[index].Type = (byte)MoneyType_Enum.Talent_Type;
				m_ExpTypes[index].SetLabel(numLabels[3]);
				index++;
			}
			
			//设置初始选中第一个
			m_ExpTypes[0].GetComponent<UICheckboxExtern>().CheckedInstantly = true;
		}
	}
	
	
	private void OnExpTypeChoose(GameObject go)
	{
		if(go != null && m_SendItemMap != null)
		{
			var type = go.GetComponent<InfocardUI_SendWishExpType>();
			if(type != null)
			{
				// The toggle's Type byte, set in InitInfo, is the key into m_SendItemMap.
				byte index = type.Type;
				
				if(m_SendItemMap.Contains(index))
				{
					MallGood good = (MallGood)m_SendItemMap[index];
					
					m_SendItem = good;
					
					// The price label changes only when the chosen good is valid and its stored
					// map index equals the key.
					if(m_SendItem != null && m_SendItem.IsValid() && m_SendItem.m_nIndexInMap == index)
					{
						m_ItemPrice.text = m_SendItem.m_nPrice.ToString();
					}
				}
			}
		}
	}


	private void OnClickCloseBtn()
	{
		if(!string.IsNullOrEmpty(m_IconName))
		{
			// Releases with the same callback that InitInfo registered.
			IconLoader.ReleaseTexture(m_IconName, LoadIconFinish);
		}
		
		gameObject.SetActive(false);
	}
	
	private void OnClickSendBtn()
	{
		// Without a selected good or a nonzero player ID, the click does nothing and the panel
		// stays open.
		if(m_SendItem != null && m_PlayerId > 0)
		{
			var msg = new GameMsg_C2S_SendFriendDesire();
			msg.m_nFriendRoleID = m_PlayerId;
			msg.AddGood(MallUtil.TransGoodToPeddle(m_SendItem, true));
			msg.m_strInfo = m_SendWords.text;
			NetworkMgr.SendMsg(msg);
			
			gameObject.SetActive(false);
		}
	}
}
