/*
 * Pops up a list of option buttons next to a target transform and clamps it inside two bound
 * transforms. ShowOption asks the registered active handlers which items to show and the enable
 * handlers which of those can be clicked. It then sizes the background to the visible count and
 * positions the panel. Clicking an option runs its execute handlers and hides the panel, as does
 * the back button; both paths call the onHide callback.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

public class GlobOptionMgr : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField]
	private GlobOptionItemBase[] m_OptionArr;

	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_GoOptionContent;

	[UnityEngine.SerializeField]
	private UnityEngine.GameObject m_GoBlocking;

	[UnityEngine.SerializeField]
	private UISprite m_SprBg;

	[UnityEngine.SerializeField]
	private UIGrid m_Grid;

	[UnityEngine.SerializeField]
	private UnityEngine.Camera m_Camera;

	[UnityEngine.SerializeField]
	private UnityEngine.Transform m_TransTLBound;

	[UnityEngine.SerializeField]
	private UnityEngine.Transform m_TransBRBound;

	[UnityEngine.SerializeField]
	private UnityEngine.Vector4 m_Padding = UnityEngine.Vector4.zero;
	
	/// <summary>
	/// Execute handlers are combined per option type, so every registered callback for a type runs
	/// on click.
	/// </summary>
	private Dictionary<byte, Callback> m_OptionExecuteHandleDic;

	/// <summary>
	/// One visibility check per option type; types without a check are always shown.
	/// </summary>
	private Dictionary<byte, CallbackReturn<bool>> m_OptionActiveHandleDic;

	/// <summary>
	/// One enabled check per option type; types without a check are always clickable.
	/// </summary>
	private Dictionary<byte, CallbackReturn<bool>> m_OptionEnableHandleDic;

	private Callback m_OnHideCallback;

	#region Ex Interface

	/// <summary>
	/// Items must be shown first because their count sets the panel size used for positioning.
	/// </summary>
	public void ShowOption(UnityEngine.Transform transTarget, Callback onHide)
	{
		m_OnHideCallback = onHide;
		byte btnCount = ShowOptionItems();
		CalcPosition(btnCount, transTarget);

		if(m_GoOptionContent != null)
		{
			m_GoOptionContent.gameObject.SetActive(true);
		}
		if(m_GoBlocking != null)
		{
			m_GoBlocking.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// A repeat registration for a type is added to the existing delegate rather than replacing it.
	/// </summary>
	public void RegistExecuteHandle(byte type, Callback cb)
	{
		if(m_OptionExecuteHandleDic == null)
		{
			m_OptionExecuteHandleDic = new Dictionary<byte, Callback>();
		}
		
		if(m_OptionExecuteHandleDic.ContainsKey(type))
		{
			m_OptionExecuteHandleDic[type] += cb;
		}
		else
		{
			m_OptionExecuteHandleDic.Add(type, cb);
		}
	}

	/// <summary>
	/// Only the first handler for a type is kept; later registrations are ignored.
	/// </summary>
	public void RegistActiveHandle(byte type, CallbackReturn<bool> cb)
	{
		if(m_OptionActiveHandleDic == null)
		{
			m_OptionActiveHandleDic = new Dictionary<byte, CallbackReturn<bool>>();
		}
		
		if(m_OptionActiveHandleDic.ContainsKey(type) == false)
		{
			m_OptionActiveHandleDic.Add(type, cb);
		}
	}

	public void RegistEnableHandle(byte type, CallbackReturn<bool> cb)
	{
		if(m_OptionEnableHandleDic == null)
		{
			m_OptionEnableHandleDic = new Dictionary<byte, CallbackReturn<bool>>();
		}
		
		if(m_OptionEnableHandleDic.ContainsKey(type) == false)
		{
			m_OptionEnableHandleDic.Add(type, cb);
		}
	}
	#endregion

	#region Unity Event
	void OnClickBack()
	{
		HideOption();
	}
	#endregion

	private void OnClickOption(byte type)
	{
		if(m_OptionExecuteHandleDic != null && m_OptionExecuteHandleDic.ContainsKey(type))
		{
			m_OptionExecuteHandleDic[type]();
		}

		HideOption();
	}

	/// <summary>
	/// Sizes the grid and background for showCount rows, then moves the panel so it fits between
	/// the bound transforms in screen space.
	/// </summary>
	private void CalcPosition(byte showCount, UnityEngine.Transform transTarget)
	{
		float height = 0.0f;
		float width = 0.0f;
		if(m_Grid != null)
		{
			height = m_Grid.cellHeight * showCount;
			width = m_Grid.cellWidth;
			// Padding is read as x top, y right, z bottom, w left, going by how each part is
			// added.
			m_Grid.transform.localPosition = new UnityEngine.Vector3(width / 2 + m_Padding.w, -m_Grid.cellHeight / 2 - m_Padding.x);
		}
		// Example: cellWidth 100, cellHeight 40, three rows and padding (10, 5, 10, 5) give a grid
		// position of (55, -30) and a background scale of (110, 140, 1).
		UnityEngine.Vector3 newScale = new UnityEngine.Vector3(width + m_Padding.y + m_Padding.w, height + m_Padding.x + m_Padding.z, 1.0f);
		if(m_SprBg != null)
		{
			m_SprBg.transform.localScale = newScale;
		}

		//计算座标
		if(m_Camera != null && m_GoOptionContent != null)
		{
			UnityEngine.Vector3 screenTL = m_Camera.WorldToScreenPoint(m_TransTLBound.position);
			UnityEngine.Vector3 screenBR = m_Camera.WorldToScreenPoint(m_TransBRBound.position);

			// Finds the panel's on-screen size by offsetting the target's local position by the
			// background scale in the parent's space and projecting both points.
			UnityEngine.Vector3 preBtnRelativePos = transTarget.localPosition;
			preBtnRelativePos.x += newScale.x;
			preBtnRelativePos.y += newScale.y;
			UnityEngine.Vector3 preBtnWorldPos = transTarget.parent.TransformPoint(preBtnRelativePos);
			preBtnWorldPos.z = 0.0f;
			UnityEngine.Vector3 btnWorldPos = transTarget.position;
			btnWorldPos.z = 0.0f;

			UnityEngine.Vector3 screenPos = m_Camera.WorldToScreenPoint(btnWorldPos);
			UnityEngine.Vector3 offsetScreenPos = m_Camera.WorldToScreenPoint(preBtnWorldPos) - screenPos;
			
			// The panel is treated as reaching offset.y below the anchor. If it is taller than the
			// bound area it is centred; otherwise its top or bottom is clamped. Example: bounds
			// 700 and 100, height 200, anchor 150 gives bottom -50, so the anchor moves to 300.
			if(screenTL.y - screenBR.y < offsetScreenPos.y)
			{
				screenPos.y = (screenTL.y + screenBR.y + offsetScreenPos.y) / 2;
			}
			else if(screenPos.y > screenTL.y)
			{
				screenPos.y = screenTL.y;
			}
			else if(screenPos.y - offsetScreenPos.y < screenBR.y)
			{
				screenPos.y = screenBR.y + offsetScreenPos.y;
			}
			
			// Horizontally the panel reaches offset.x to the right; the left edge is clamped
			// first, then the right edge.
			if(screenPos.x < screenTL.x)
			{
				screenPos.x = screenTL.x;
			}
			else if(screenPos.x + offsetScreenPos.x > screenBR.x)
			{
				screenPos.x = screenBR.x - offsetScreenPos.x;
			}

			// Only x and y are copied back, so the panel keeps its own depth.
			UnityEngine.Vector3 worldPos = m_Camera.ScreenToWorldPoint(screenPos);
			UnityEngine.Vector3 curPos = m_GoOptionContent.transform.position;
			curPos.x = worldPos.x;
			curPos.y = worldPos.y;

			m_GoOptionContent.transform.position = curPos;
		}
	}

	/// <summary>
	/// Returns the number of visible items. Each non-null item is shown or hidden from its active
	/// check, and its button is enabled from its enable check.
	/// </summary>
	private byte ShowOptionItems()
	{
		byte count = 0;
		if(m_OptionArr != null)
		{
			GlobOptionItemBase item = null;
			bool enable = true;
			bool active = true;
			byte type = 0;
			for(byte i = 0;i < m_OptionArr.Length;++i)
			{
				item = m_OptionArr[i];
				if(item != null)
				{
					type = item.OptionType;
					active = true;
					if(m_OptionActiveHandleDic != null && m_OptionActiveHandleDic.ContainsKey(type))
					{
						active = m_OptionActiveHandleDic[type]();
					}

					if(active == true)
					{
						enable = true;
						if(m_OptionEnableHandleDic != null && m_OptionEnableHandleDic.ContainsKey(type))
						{
							enable = m_OptionEnableHandleDic[type]();
						}
						item.ShowItem(enable, OnClickOption);
						count++;
					}
					else
					{
						item.Hide();
					}
				}
			}
		}
		if(m_Grid != null)
		{
			// The grid lays out the remaining visible items again.
			m_Grid.repositionNow = true;
		}

		return count;
	}

	/// <summary>
	/// The onHide callback is kept, so it runs on every hide until the next ShowOption replaces it.
	/// </summary>
	private void HideOption()
	{
		if(m_GoOptionContent != null)
		{
			m_GoOptionContent.SetActive(false);
		}
		if(m_GoBlocking != null)
		{
			m_GoBlocking.SetActive(false);
		}
		if(m_OnHideCallback != null)
		{
			m_OnHideCallback();
		}
	}
}
