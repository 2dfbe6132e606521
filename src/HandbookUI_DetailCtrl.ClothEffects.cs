using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;

/// <summary>
/// The handbook detail view's removal of the preview avatar's cloth effects, which _Release calls.
/// </summary>
public partial class HandbookUI_DetailCtrl
{
    /// <summary>
    /// Takes the cloth effects of the shown item and its recommended set off the preview avatar
    /// before the avatar is destroyed.
    /// </summary>
    private void RelesePartEffect()
    {
        if (mPlayer == null)
        {
            return;
        }
        List<uint> clothList = GetListCloth(mHandbookInfo);
        for (int i = 0; i < clothList.Count; i++)
        {
            CItemInfo clothInfo = ItemDataMgr.GetByID(clothList[i]);
            if (clothInfo != null)
            {
                IEnumerator itor = mPlayer.UnloadClothEffect((ItemCloth_Type)clothInfo.GetClothPos());
                while (itor.MoveNext())
                {
                }
            }
        }
    }
}
