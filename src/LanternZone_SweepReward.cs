using System.Collections.Generic;
using System.Text;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// The panel that shows what a sweep of a stage won, the pieces of the sweep reply one line each,
/// for the window that FromUI names.
/// </summary>
public class LanternZone_SweepReward : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelPieces;

    public UIFlag FromUI { get; set; }

    public void RefreshRewardList(GameMsg_S2C_QuickFinishParcloseSuc msg)
    {
        ShowPieces(m_LabelPieces, msg.m_PieceRewardInfoList);
    }

    public static void ShowPieces(UILabel label, List<LanternPieceRewardInfo> pieceList)
    {
        StringBuilder text = new StringBuilder();
        for (int i = 0; pieceList != null && i < pieceList.Count; ++i)
        {
            text.Append(pieceList[i].m_strPieceName).Append(" x").Append(pieceList[i].m_PieceCount).Append('\n');
        }
        if (label != null)
        {
            label.text = text.ToString();
        }
    }

    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
