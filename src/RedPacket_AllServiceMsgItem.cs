using PrideLor.Client.Data.Tips;
using UnityEngine;

public class RedPacket_AllServiceMsgItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_MsgLabel;

    // Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
    void Update()
    {
	}

    public void InitData(string name, string msg, int num)
    {
        // The tip is formatted with the name, then the message, then the number in that order.
        string str = SystemTips.GetTipsContent("RedPacket_AllServiceTip", name, msg, num);
        UIUtils.LabelShow(m_MsgLabel, str);
    }
}
