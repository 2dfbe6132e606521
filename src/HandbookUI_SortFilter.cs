/*
 * Checks each sort button whose type equals the current sort and clears the check on the rest.
 */
using UnityEngine;
using PrideLor.Client.Logic.Handbook;

public class HandbookUI_SortFilter : MonoBehaviour 
{
    [SerializeField]
    private HandbookUI_SortFilterBtn[] mArrayBtn;

    public void OnInit(HandbookSortType sortType)
    {
        for (int i = 0; i < mArrayBtn.Length; ++i)
        {
            mArrayBtn[i].IsCheck = (sortType == mArrayBtn[i].SortType);
        }
    }
}
