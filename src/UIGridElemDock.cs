using UnityEngine;

/// <summary>
/// Docks the elements of a grid: Refresh lays out the grid again after its items were rebuilt.
/// </summary>
public class UIGridElemDock : MonoBehaviour
{
    [SerializeField]
    private UIGrid m_Grid;

    public void Refresh()
    {
        UIGrid grid = m_Grid != null ? m_Grid : GetComponentInChildren<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }
}
