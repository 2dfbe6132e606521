using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// What DoPickUpBehaviour carries: the pick-up's behaviour parameter, how lucky it was, the items
    /// and rare items it gave, and the cloth the player is shown in.
    /// </summary>
    public class ScenePickUpParam
    {
        public SceneBehaviourParam m_Param;
        public PickUpLucky m_RareType;
        public List<RewardItemElem> m_ItemList;
        public List<RewardItemElem> m_RareItemList;
        public uint m_ClothId;
    }
}
