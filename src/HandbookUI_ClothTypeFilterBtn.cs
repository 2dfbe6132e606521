/*
 * Filter button carrying one cloth type. A click hands the button itself to the library, which
 * reads ClothType and copies its icon and label.
 */
using UnityEngine;
using PrideLor.Client.Logic.Handbook;

public class HandbookUI_ClothTypeFilterBtn : HandbookUI_FilterBtnBase
{
    [SerializeField]
    private HandbookClothTypeFilter mClothTypeFilter;

    public HandbookClothTypeFilter ClothType
    {
        get
        {
            return mClothTypeFilter;
        }
    }

    private void OnClick()
    {
        LibraryCtrl.OnClothTypeFilter(this);
    }
}
