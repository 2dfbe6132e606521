/*
 * Collects a new role name and sends a rename request when the main player holds the rename item
 * of a fixed type; without that item, it offers to buy the item through the mall cart. An empty
 * name shows a tip instead of sending anything.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using UnityEngine;

public class PersonalBoard_ChangeName : MonoBehaviour
{
    [SerializeField]
    private UIInput m_InputName;

    public void InitChangeName()
    {
        // Cleared on each init so that text from an earlier attempt does not carry over.
        m_InputName.text = string.Empty;
    }

    void OnClickCancelBtn()
    {
        this.gameObject.SetActive(false);
    }

    void OnClickConfirmBtn()
    {
        if (!string.IsNullOrEmpty(m_InputName.text))
        {
            if (CommonLogicData.MainPlayer != null)
            {
                PlayerBase tempPlayer = CommonLogicData.MainPlayer;
                if (tempPlayer != null)
                {
                    GameMsg_C2S_ChangeRoleName tempPara = new GameMsg_C2S_ChangeRoleName();
                    var changeNameCard = tempPlayer.RoleItem.GetItemByType(31003);
                    if (changeNameCard != null)
                    {
                        tempPara.m_strRoleName = m_InputName.text;
                        NetworkMgr.SendMsg(tempPara);
                    }
                    else
                    {
                        // The item id is passed as a boxed uint (31003u) and unboxed in
                        // OnGotoMallCart; a plain int literal here would make the (uint) unboxing
                        // throw InvalidCastException.
                        TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("World_NoChangeNameCard"), SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart, 31003u);
                    }
                }
            }
            else
            {
                Debug.LogError("PersonalBoard_Information OnChangeName, NewPlayer can not be null.");
            }
        }
        else
        {
            string tempTips = SystemTips.GetTipsContent("CreateRole_EmptyNick");
            TipsBoxMgr.ShowOKTipsBox(tempTips);
        }
    }

    /// <summary>
    /// Receives the callback argument given to ShowYesNoTipsBox and opens the cart with that single
    /// id.
    /// </summary>
    void OnGotoMallCart(object idObj)
    {
        var id = (uint)idObj;
        CartControl.CallMallCart(CartControl.CartType.PackageProp, new System.Collections.Generic.List<uint> { id });
    }
}
