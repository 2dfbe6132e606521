using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Amusement;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the amusement table into StaticData.AmusementMgr: "interact" rows, the interactions of
    /// two players in a room (id, AmusementInteractActionType, name, icon, 1 for a new one, the
    /// item a use costs as id*count, the sender's and the receiver's animations and effects, the
    /// voice).
    /// </summary>
    public class AmusementInfoLoader : TxtRowLoader
    {
        protected override void LoadRow(string[] cols)
        {
            if (cols[0] == "interact" && cols.Length >= 12)
            {
                CAmusementInteractionInfo info = new CAmusementInteractionInfo();
                info.ID = byte.Parse(cols[1]);
                info.m_ActionType = (AmusementInteractActionType)byte.Parse(cols[2]);
                info.m_strName = cols[3];
                info.m_strActionIcon = cols[4];
                info.m_IsNew = cols[5] == "1";
                info.m_ItemReward = ParseItem(cols[6]);
                info.m_strAnimationNameSend = cols[7];
                info.m_strAnimationNameReceive = cols[8];
                info.m_strEffectSend = cols[9];
                info.m_strEffectReceive = cols[10];
                info.m_strVoice = cols[11];
                StaticData.AmusementMgr.AddInteractInfo(info);
            }
        }
    }
}
