using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Network.Lantern;
using UnityEngine;

/// <summary>
/// The panel of the lantern pieces, one label a piece in the order LanternData lists them, each
/// showing how many the player has of how many are needed.
/// </summary>
public class LanternPiece : MonoBehaviour
{
    [SerializeField]
    private UILabel[] m_LabelPieces;

    public void InitPieceList()
    {
        RefreshPieceList();
    }

    public void RefreshPieceList()
    {
        for (int i = 0; m_LabelPieces != null && i < m_LabelPieces.Length; i++)
        {
            LanternPieceInfo info = i < LanternData.m_ListPiece.Count ? LanternData.m_ListPiece[i] : null;
            UIUtils.SetActive(m_LabelPieces[i], info != null);
            if (info != null)
            {
                m_LabelPieces[i].text = info.m_PieceName + " " + info.m_PieceCount + "/" + info.m_PieceDemanded;
            }
        }
    }
}
