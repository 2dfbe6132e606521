using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Data.Amusement
{
    /// <summary>
    /// One interaction of two players in a room: its kind, name and icon, the item it costs, and
    /// the animations, effects and voice of the one who sends it and the one who receives it.
    /// </summary>
    public class CAmusementInteractionInfo
    {
        public byte ID;
        public AmusementInteractActionType m_ActionType;
        public string m_strName = string.Empty;
        public string m_strActionIcon = string.Empty;
        public bool m_IsNew;
        public CItemReward m_ItemReward = new CItemReward();
        public string m_strAnimationNameSend = string.Empty;
        public string m_strAnimationNameReceive = string.Empty;
        public string m_strEffectSend = string.Empty;
        public string m_strEffectReceive = string.Empty;
        public string m_strVoice = string.Empty;
    }
}
