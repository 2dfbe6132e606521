/*
 * Holds the SNS page size set in the inspector and a page count derived from the message data, and
 * passes initialisation and refresh calls on to the SNS list.
 */
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using PrideLor.Client.Network.MsgBox;
using UnityEngine;

public class MsgBoxUI_Sns : MonoBehaviour
{
    [SerializeField]
    private MsgBoxUI_SnsList m_SnsList;
    [SerializeField]
    private int m_nItemCount = 0;//每页数量
    private int m_nMaxCount = 0;//最大页数

    public int ItemCount
    {
        get
        {
            return m_nItemCount;
        }
    }

    public int MaxCount
    {
        get
        {
            return m_nMaxCount;
        }
    }

    public void InitSns()
    {
        //每页不能为空
        if (ItemCount == 0)
        {
            m_nMaxCount = 0;
        }
        else
        {
            // Ceiling division: 23 items at 10 per page gives (23+9)/10 = 3 pages; zero items
            // gives zero pages.
            m_nMaxCount = (MsgBoxData.SnsCount + ItemCount - 1) / ItemCount;
        }

        m_SnsList.InitSnsList(0);
    }

    //刷新列表
    public void RefreshSns()
    {
        m_SnsList.RefreshSnsList();
    }
}
