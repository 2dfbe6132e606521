/*
 * Filter button carrying one sort type, which is Collect unless set in the inspector. A click
 * passes the button to the library.
 */
using UnityEngine;
using PrideLor.Client.Logic.Handbook;

public class HandbookUI_SortFilterBtn : HandbookUI_FilterBtnBase
{
    [SerializeField]
    private HandbookSortType mSortFilter = HandbookSortType.Collect;

    public HandbookSortType SortType
    {
        get
        {
            return mSortFilter;
        }
    }

    private void OnClick()
    {
        LibraryCtrl.OnSortFilter(this);
    }
}
