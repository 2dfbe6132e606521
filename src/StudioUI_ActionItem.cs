/*
 * Displays one entry of the studio group-action grid. OnCellCreate takes the interior controller
 * from the attached data. OnCellShow fills the icon and a two-digit number from a
 * StudioActionItem. A click sends the action's own m_ID to the controller.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Studio;
using UnityEngine;

public class StudioUI_ActionItem : MonoBehaviour 
{
	[SerializeField] private UISprite m_IconSprite;
	[SerializeField] private UILabel m_ActionID;

	private StudioActionItem m_StudioActionInfo;
    private StudioUI_InteriorCtrl m_StudioUIInteriorCtrl;

    private void OnActionClickEvent()
    {
        m_StudioUIInteriorCtrl.OnSelectGroup((int)m_StudioActionInfo.StudioGroupActionInfo.m_ID);
    }

    private void OnCellCreate(List<object> attachData)
    {
        // Expects the controller as the first attached object.
        m_StudioUIInteriorCtrl = attachData[0] as StudioUI_InteriorCtrl;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

	private void OnCellShow(object refreshData)
	{
		StudioActionItem si = refreshData as StudioActionItem;
        // Rebinds only when a different item arrives, so showing the same cell again does not
        // reset its sprite.
        if (si != null && m_StudioActionInfo != si)
		{
			InitUnit(si);
		}
	}

    private void InitUnit(StudioActionItem si)
	{
		m_IconSprite.spriteName = si.StudioGroupActionInfo.m_Icon;
        m_IconSprite.MakePixelPerfect();
		m_StudioActionInfo = si;
		// D2 pads to two digits, e.g. ID 3 shows as 03.
		m_ActionID.text = si.ID.ToString("D2");
	}
}
