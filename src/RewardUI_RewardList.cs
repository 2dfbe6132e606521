using PrideLor.Client.Network;
using System.Collections.Generic;

/// <summary>
/// The items of a reward, with its money and bound M coin, one cell each, in that order: the
/// visitor reward list's rows, also taken with only the items.
/// </summary>
public class RewardUI_RewardList : VisitorRewardList
{
    /// <summary>
    /// Only the items; posType says where the row lines up.
    /// </summary>
    public void InitItemList(List<RewardItemElem> itemList, eAttachmentPosType posType)
    {
        InitItemList(itemList, 0, 0);
    }
}
