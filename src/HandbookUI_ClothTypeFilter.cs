/*
 * Manages the panel of cloth-type filter buttons. On first use it hides the types that have no
 * handbook entries for the player's gender and packs the rest into a grid. Each call then checks
 * the button that matches the current type.
 */
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Handbook;

public class HandbookUI_ClothTypeFilter : MonoBehaviour
{
    [SerializeField]
    private HandbookUI_ClothTypeFilterBtn[] mArrayBtn;
    [SerializeField]
    private UISimpleGrid m_Grid;

    private bool m_HasInit = false;
   
    public void OnInit(HandbookClothTypeFilter clothType)
    {
        if (!m_HasInit)
        {
            m_HasInit = true;
            OnInitBtn();
        }

        for (int i = 0; i < mArrayBtn.Length; ++i)
        {
            mArrayBtn[i].IsCheck = (clothType == mArrayBtn[i].ClothType);
        }
    }

    /// <summary>
    /// The All button is always kept, and other types show only when their count is above zero.
    /// Visible buttons take consecutive slots, so hidden ones leave no gaps, and the layout is
    /// built once and never recomputed.
    /// </summary>
    private void OnInitBtn()
    {
        int index = 0;

        AllTypeHandbookData curHandbook = new AllTypeHandbookData(CommonLogicData.MainPlayer.RoleAttr.IsBoy);

        for (int i = 0; i < mArrayBtn.Length; ++i)
        {
            bool bIsShow = curHandbook.GetHandbookCountByType(mArrayBtn[i].ClothType) > 0;
            if (mArrayBtn[i].ClothType == HandbookClothTypeFilter.All)
            {
                bIsShow = true;
            }

            mArrayBtn[i].gameObject.SetActive(bIsShow);
            if (bIsShow)
            {
                AddItemToGrid(mArrayBtn[i].gameObject, index);
                index++;
            }
        }
    }

    /// <summary>
    /// The column is count % MaxPerLine and the row is count / MaxPerLine, with rows going
    /// downward. With MaxPerLine 3, slot 4 lands at (CellWidth, -CellHeight). A MaxPerLine of 0 or
    /// less puts every button on one row.
    /// </summary>
    private void AddItemToGrid(GameObject go, int count)
    {
        int lineCount = count;
        int raceLineIndex = 0;
        if (m_Grid.MaxPerLine > 0)
        {
            lineCount = count % m_Grid.MaxPerLine;
            raceLineIndex = count / m_Grid.MaxPerLine;
        }

        go.transform.localPosition = new Vector3(m_Grid.CellWidth * lineCount, -m_Grid.CellHeight * raceLineIndex, 0);
    }

}
