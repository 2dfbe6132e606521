/*
 * A grid entry for one interaction action. InitItem stores the CAmusementInteractionInfo it is
 * given and shows the new marker, the item count and an icon that loads asynchronously.
 * SetOverlappedItemCtrl supplies the AmusementUI_InteractionCtrl that is used later. A click shows
 * a yes/no tip naming the cost. On yes, IsEnough compares the main player's item total with that
 * cost and either asks the controller to perform the action or offers the mall cart. DestroyItem
 * puts back the default icon and releases the loaded texture.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Amusement;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;

public class AmusemenInteraction_Item : OverlappedItemBase {
	[SerializeField]
	private UILabel m_LabelNum;

	[SerializeField]
	private UIOverlappedContents m_OverlappedContent;

	[SerializeField]
	private UITexture m_TextureIcon;

	[SerializeField]
	private Texture2D m_TextureDefault;

	[SerializeField]
	private GameObject m_ObjLoading;

	[SerializeField]
	private GameObject m_ObjNew;

	private CAmusementInteractionInfo m_AmusementInteractionInfo;
	private AmusementUI_InteractionCtrl m_InteractionCtrl;

	public override void InitItem (object data)
	{
		// The cast yields null for any other data type, and in that case the item draws nothing.
		m_AmusementInteractionInfo = data as CAmusementInteractionInfo;
		if(m_AmusementInteractionInfo != null) {
			FillData ();
		}
	}
	
	public override void RefreshItem()
	{
		FillData ();
	}
	
	public override void DestroyItem ()
	{
		FreeResources ();
	}

	public override void SetOverlappedItemCtrl (object ctrl, UISimpleGrid grid)
	{
		m_InteractionCtrl = ctrl as AmusementUI_InteractionCtrl;
	}

	private void FillData()
	{
		if(m_AmusementInteractionInfo != null) {
			SetObjEnable(m_ObjNew, m_AmusementInteractionInfo.m_IsNew);

			if(null != m_LabelNum) {
				// Shows how many of the reward item the action costs; a Count of 3 reads "3".
				m_LabelNum.text = m_AmusementInteractionInfo.m_ItemReward.Count.ToString();
			}

			// The icon arrives later through LoadIconFinish, and FreeResources passes the same
			// name and callback when it releases the icon.
			IconLoader.LoadTextureAsync (m_AmusementInteractionInfo.m_strActionIcon, LoadIconFinish);
		}
	}

	private void LoadIconFinish(string name)
	{
		// Falls back to m_TextureDefault when the loader has no texture for the name. The loading
		// marker is hidden in both cases.
		Texture t2d = IconLoader.GetTexture (name);
		if (null != t2d) {
			SetIcon (t2d);
		} else {
			SetIcon(m_TextureDefault);
		}
		SetObjEnable (m_ObjLoading, false);
	}
	
	private void SetIcon (Texture textureName)
	{
		if (null != m_TextureIcon) {
			m_TextureIcon.mainTexture = textureName;
		}
	}

	private void SetObjEnable(GameObject go, bool isEnable)
	{
		if(go != null) {
			go.SetActive (isEnable);
		}
	}

	private void  FreeResources()
	{
		SetIcon (m_TextureDefault);
		// The release runs only when an icon name was set, which matches the load that FillData
		// made.
		if(m_AmusementInteractionInfo != null && !string.IsNullOrEmpty(m_AmusementInteractionInfo.m_strActionIcon) ) {
			IconLoader.ReleaseTexture(m_AmusementInteractionInfo.m_strActionIcon, LoadIconFinish);
		}
		SetObjEnable(m_ObjLoading, false);
	}

	void OnClickItemSelf() {
		// The tip text is filled with the action name, the required count and the item's display
		// name.
		string strTips = SystemTips.GetTipsContent ("Amusement_NeedItemCount", null, m_AmusementInteractionInfo.m_strName, m_AmusementInteractionInfo.m_ItemReward.Count.ToString (), ItemDataMgr.GetItemName (m_AmusementInteractionInfo.m_ItemReward.ItemId));
		// IsEnough runs only when the player answers yes.
		TipsBoxMgr.ShowYesNoTipsBox (strTips, IsEnough);
	}

	void IsEnough(){
		PlayerBase player = CommonLogicData.MainPlayer;
		if (null != player) {
			uint itemCount = player.RoleItem.GetAllItemTotalCount ( m_AmusementInteractionInfo.m_ItemReward.ItemId);

			// Compares against the total across all of the player's stacks of that item. With a
			// cost of 5 and 3 held, the not-enough tip appears instead of the request.
			if( m_AmusementInteractionInfo.m_ItemReward.Count > itemCount) {
				TipsBoxMgr.ShowYesNoTipsBox( SystemTips.GetTipsContent("Amusement_ItemNotEnough"), DoBuy);
			}else {
				// The action ID is narrowed to a byte for the request.
				m_InteractionCtrl.RequestChooseInteractAction ( (byte)m_AmusementInteractionInfo.ID);
			}
		}
	}

	void DoBuy() {
		// Opens the Swim cart holding only the needed item.
		CartControl.CallMallCart(CartControl.CartType.Swim, new List<uint>{ m_AmusementInteractionInfo.m_ItemReward.ItemId } );
	}
}
