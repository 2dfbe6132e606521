/*
 * Shows the rule text in a draggable panel. SetRule fills the text and hides the panel; closing it
 * rewinds the scroll, hides the panel and, while the guide runs, broadcasts
 * BIGMAMA_GUIDE_SHOWHELP.
 */
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Common.Messengers;

public class DanceGroup_BigMamaRuleCtrl : MonoBehaviour
{
	#region define

	[SerializeField]
	UIDraggablePanel m_DragPanel;

	[SerializeField]
	UILabel m_LabelContent;

	#endregion

	#region 重载

	public void SetRule(string content)
	{
		m_LabelContent.text = content;
		m_DragPanel.ResetPosition();
		gameObject.SetActive(false);
	}

	void OnClickCloseBtn()
	{
		if (DanceGroupBigMamaData.m_bInGuide)
		{
			Messenger.Broadcast("BIGMAMA_GUIDE_SHOWHELP");
		}
		m_DragPanel.ResetPosition();
		gameObject.SetActive(false);
	}
	#endregion
}
