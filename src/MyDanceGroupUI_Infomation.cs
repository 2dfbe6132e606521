/*
 * Copies the group record, plus the player's own position and contribution, from MyDanceGroupData
 * into the labels in one pass. The labels change only when this is called again.
 */
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

/// <summary>
/// The info tab of the my-dance-group window: the group as MyDanceGroupData holds it, and the
/// player's own position and contribution in it.
/// </summary>
public class MyDanceGroupUI_Infomation : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelGroupName = null;
    [SerializeField]
    private UILabel m_LabelGroupId = null;
    [SerializeField]
    private UILabel m_LabelLeaderName = null;
    [SerializeField]
    private UILabel m_LabelLevel = null;
    [SerializeField]
    private UILabel m_LabelMemberCount = null;
    [SerializeField]
    private UILabel m_LabelHonor = null;
    [SerializeField]
    private UILabel m_LabelResA = null;
    [SerializeField]
    private UILabel m_LabelResB = null;
    [SerializeField]
    private UILabel m_LabelResC = null;
    [SerializeField]
    private UILabel m_LabelProfile = null;
    [SerializeField]
    private UILabel m_LabelMyPosition = null;
    [SerializeField]
    private UILabel m_LabelMyContribution = null;

    public void SetMyDanceGroupInfo()
    {
        MyDanceGroupInfo info = MyDanceGroupData.m_MyGroupInfo;
        m_LabelGroupName.text = info.m_strGroupName;
        m_LabelGroupId.text = info.m_nGroupID.ToString();
        m_LabelLeaderName.text = info.m_strLeaderRoleName;
        // A level of 5 shows as "Lv 5".
        m_LabelLevel.text = "Lv " + info.m_nLevel;
        // The member count comes from the member list, not the group record: 12 members out of a
        // maximum of 30 shows "12/30".
        m_LabelMemberCount.text = MyDanceGroupData.GetMemberCount() + "/" + info.m_nMaxMemberCount;
        m_LabelHonor.text = info.m_nHonor.ToString();
        m_LabelResA.text = info.m_nResA.ToString();
        m_LabelResB.text = info.m_nResB.ToString();
        m_LabelResC.text = info.m_nResC.ToString();
        m_LabelProfile.text = info.m_strProfile;
        // The stored position is a value, and GetPositionTitle turns it into its title text.
        m_LabelMyPosition.text = MyDanceGroupData.GetPositionTitle(MyDanceGroupData.m_MyPosition);
        m_LabelMyContribution.text = MyDanceGroupData.m_MyContribution.ToString();
    }
}
