/*
 * Emote button. Start sets every button state and the label from the emote ID, and a click passes
 * that ID to the shared emote control for the main player.
 */
using UnityEngine;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Data.Tips;

public class CatWalkPKUI_FacialExItem : MonoBehaviour
{
	[SerializeField]
	CatWalkPKUI_FacialExControl m_Control;
	
	[SerializeField]
	byte m_nID;

	[SerializeField]
	UIImageButton m_btnFacialEx;
	
	[SerializeField]
	UILabel m_txtName;

	void Start()
	{
		string spriteName = StringUtil.Concat("titai_bq_", m_nID.ToString("00"));

		m_btnFacialEx.normalSprite = spriteName;
		m_btnFacialEx.hoverSprite = spriteName;
		m_btnFacialEx.pressedSprite = spriteName;
		m_btnFacialEx.target.spriteName = spriteName;

		// The name key is unpadded, e.g. ID 7 reads titai_bq_7 while the sprite is titai_bq_07.
		m_txtName.text = SystemTips.GetTipsContent(StringUtil.Concat("titai_bq_",m_nID));
	}
	
	public void OnClickBtn()
	{
		m_Control.ClickFacialEx(m_nID);
	}
}
