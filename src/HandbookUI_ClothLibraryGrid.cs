using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Handbook;

/// <summary>
/// The grid of handbook clothes: it lays the list out in pages and its items report clicks to the
/// handler set on it.
/// </summary>
public class HandbookUI_ClothLibraryGrid : MonoBehaviour
{
    [SerializeField]
    private OverlappedGrid m_Grid = null;

    private IHandbookUI_LibraryHandler m_Handler;

    public void SetHandler(IHandbookUI_LibraryHandler handler)
    {
        m_Handler = handler;
    }

    public void RefreshGrid(List<CHandbookInfo> list)
    {
        m_Grid.RefreshGrid(list, m_Handler, null);
    }
}
