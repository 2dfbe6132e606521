using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;

/// <summary>
/// The notice tab of the my-dance-group window: the group's announcement, and the mark that an
/// activity has a reward waiting.
/// </summary>
public class MyDanceGroupUI_Post : MonoBehaviour
{
    [SerializeField]
    private UILabel m_LabelAnnouncement = null;
    [SerializeField]
    private GameObject m_GoActivityTip = null;

    public void SetActivityTip(bool show)
    {
        m_GoActivityTip.SetActive(show);
    }

    public void ShowPost()
    {
        m_LabelAnnouncement.text = MyDanceGroupData.m_MyGroupInfo.m_strAnnouncement;
    }
}
