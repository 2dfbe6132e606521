/*
 * Shows or hides the "towards min" and "towards max" buttons of a draggable panel from its scroll
 * bar's value. Start uses the assigned bar or takes the panel's bar for the chosen orientation,
 * subscribes OnScrollChange, and does a first refresh. After that, every bar change or Refresh
 * call re-evaluates the two buttons against the thresholds.
 */
using UnityEngine;

public class UIDragPanelDirectionCtrl : MonoBehaviour
{
	public enum Orientation
	{
		Horizontal,
		Vertical,
	}

	[SerializeField]
	private UIDraggablePanel m_DraggablePanel;
	[SerializeField]
	private GameObject m_ButtonMin;
	[SerializeField]
	private GameObject m_ButtonMax;
	[SerializeField]
	private UIScrollBar m_ScrollBar;
	[SerializeField]
	private Orientation m_Orientation = Orientation.Vertical;
	[SerializeField]
	private float m_ScrollMinValue = 0.02f;
	[SerializeField]
	private float m_ScrollMaxValue = 0.98f;
	
	void Start ()
	{
		// A bar taken from the panel is hooked to onChange as well, when the panel has one.
		if (null == m_ScrollBar)
		{
			if(null != m_DraggablePanel)
			{
				switch(m_Orientation)
				{
					case Orientation.Horizontal:
						m_ScrollBar = m_DraggablePanel.horizontalScrollBar;
						break;
					case Orientation.Vertical:
						m_ScrollBar = m_DraggablePanel.verticalScrollBar;
						break;
				}
				if (null != m_ScrollBar)
				{
					m_ScrollBar.onChange += OnScrollChange;
					RefreshBtn();
				}
			}
			else
			{
				UnityEngine.Debug.LogError("DragableButtonShow.Strat m_DraggablePanel can not be null");
			}
		}
		else
		{
			// Assigning rather than adding replaces any handlers already on an explicitly set bar.
			m_ScrollBar.onChange = OnScrollChange;
			RefreshBtn();
		}
	}
	
	public void Refresh()
	{
		if(null != m_DraggablePanel &&  null != m_ScrollBar)
		{
			switch(m_Orientation)
			{
			case Orientation.Horizontal:
				// The buttons are only re-evaluated when the panel can scroll along this axis.
				if(m_DraggablePanel.shouldMoveHorizontally)
					RefreshBtn();
				break;
			case Orientation.Vertical:
				if(m_DraggablePanel.shouldMoveVertically)
					RefreshBtn();
				break;
			}
		}
	}

	private void OnScrollChange(UIScrollBar bar)
	{
		RefreshBtn();
	}

	private void RefreshBtn()
	{
		if(null != m_ButtonMin)
		{
			// For example, a value of 0.01 hides the min button, since it is not above 0.02, and
			// shows the max button, since it is below 0.98.
			m_ButtonMin.SetActive(m_ScrollBar.scrollValue > m_ScrollMinValue);
		}
		if(null != m_ButtonMax)
		{
			m_ButtonMax.SetActive(m_ScrollBar.scrollValue < m_ScrollMaxValue);
		}
	}
}
