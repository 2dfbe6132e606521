/*
 * Builds the condition rows for one display degree. It looks up the degree's condition table,
 * takes one cached row per condition id, and fills that row from the condition and progress
 * tables. It then places the effect panel below the last row and shows the degree's tip. The row
 * cache is created on the first call and reset on later calls, so InitData can be called again for
 * each degree the panel pages to.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Mail;
using UnityEngine;

public class FriendUI_DegreeItemList : MonoBehaviour {
	
	[SerializeField]
	private UIDraggablePanel m_Panel;
	
	[SerializeField]
	private GameObject m_Prefab;
	
	[SerializeField]
	private UISimpleGrid m_Grid;
	
	[SerializeField]
	private GameObject m_Effect;
	
	[SerializeField]
	private UIMultiLable m_EffectDesc;
	
	[SerializeField]
	private UISprite m_EffectBg;
	
	[SerializeField]
	private Vector3 m_Offset = Vector3.zero;
	
	private DragpanelItemCache<FriendUI_DegreeItem> m_Cache;
	
	public void InitData(int DisplayDegree)
	{
		if(m_Cache == null)
		{
			m_Cache = new DragpanelItemCache<FriendUI_DegreeItem>(m_Prefab,m_Grid,m_Offset);
		}
		else
		{
			m_Cache.ResetCache();
		}
		
		StarFriendDegreeCondition conditionTable = FriendStarData.GetStarDegreeCondition(DisplayDegree);
		
		StarFriendProgress progress = null;
		FriendUI_DegreeItem item = null;
		if(conditionTable !=null)
		{
			StarFriendCondition tableCondition = null;
			string progreString = null;
			int conditionId = 0;
			for(int i=0;i<conditionTable.m_ConditionList.Count;i++)
			{
				item = m_Cache.OccupyItem();
				conditionId = conditionTable.m_ConditionList[i];
				tableCondition = FriendStarData.GetStarCondition(conditionId);
				progress = FriendStarData.GetStarProgress(conditionId);
				// The row is occupied before these checks, so a failed lookup or an empty tip
				// leaves that row unfilled.
				if(item != null && tableCondition != null && progress !=null && !string.IsNullOrEmpty(tableCondition.m_Tip))
				{
					// The tip is a format string: {0} takes the current progress and {1} the
					// condition's param, e.g. tip "{0}/{1}" with progress 3 and param 5 gives
					// "3/5".
					progreString = string.Format(tableCondition.m_Tip,progress.m_Progress,tableCondition.m_Param);
					item.InitData(tableCondition.head,progreString,progress.m_Finished);
				}
			}
		}
		
		if(m_Effect!=null && m_EffectBg!=null && conditionTable!=null)
		{
			Vector3 effectPos = m_Effect.transform.localPosition;
			float height = m_EffectBg.cachedTransform.localScale.y*m_EffectBg.pivotOffset.y;
			// The y position is offset.y minus the row count times the cell height minus the
			// background height; e.g. offset 0, 3 rows of 40 and height 10 give -130.
			effectPos.y = m_Offset.y - conditionTable.m_ConditionList.Count*m_Grid.CellHeight - height;
			m_Effect.transform.localPosition = effectPos;
		}
		if(m_EffectDesc != null && conditionTable != null)
		{
			m_EffectDesc.Text = conditionTable.m_Tip;
		}
		
		if(m_Panel != null){
			m_Panel.ResetPosition();
		}
	}
}
