/*
 * One row of the grab result list, showing a grabber's name and coin amount with a coin icon
 * placed right after the text.
 */
using UnityEngine;

public class RedPacket_GrabItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_Desc;
    [SerializeField]
    private UISprite m_Coin;
    [SerializeField]
    private int m_MaxNameLength;
    [SerializeField]
    private Vector3 m_Offset = Vector3.zero;

    public void InitData(string name, uint coin)
    {
        // The name is shortened by ProcessPartialText to m_MaxNameLength using the label's x
        // scale, or 0 when there is no label. The RedPacket_GrabItemDesc key then formats the name
        // and coin.
        UIUtils.LabelShow(m_Desc, "RedPacket_GrabItemDesc", GlobalFunc.ProcessPartialText(name, m_Desc != null ? m_Desc.cachedTransform.localScale.x : 0, m_MaxNameLength), coin);
        if(m_Desc != null && m_Coin != null)
        {
            Transform descTrans = m_Desc.cachedTransform;
            Transform coinTrans = m_Coin.cachedTransform;

            if (descTrans == null || coinTrans == null)
            {
                Debug.LogError("RedPacket_GrabItem.InitData descTrans and coinTrans can not be null");
                return;
            }

            // Coin position = label position + printed size × label scale × (label pivot offset +
            // (1,0)) − coin scale × coin pivot offset + m_Offset. The subtraction aligns the icon
            // by its own pivot.
            coinTrans.localPosition = descTrans.localPosition + 
                Vector3.Scale(Vector3.Scale(GlobalFunc.GetStringPrintedSize(m_Desc.text, true), descTrans.localScale), m_Desc.pivotOffset + Vector2.right) - 
                Vector3.Scale(coinTrans.localScale, m_Coin.pivotOffset) + 
                m_Offset;
        }
    }
}
