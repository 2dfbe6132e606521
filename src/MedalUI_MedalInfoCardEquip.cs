using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Medal;

/// <summary>
/// The medals another player wears, on his info card: DicEquipMedal holds the medal worn for each
/// medal type, and the page shows them in its icon slots in that order; the slots left over are
/// emptied.
/// </summary>
public class MedalUI_MedalInfoCardEquip : MonoBehaviour
{
    [SerializeField]
    private MedalGlodIcon[] m_arrMedalIcon = null;

    private Dictionary<int, int> m_DicEquipMedal = new Dictionary<int, int>();

    public Dictionary<int, int> DicEquipMedal
    {
        get { return m_DicEquipMedal; }
    }

    public void ShowMedalUsingPage()
    {
        int i = 0;
        foreach (int medalID in m_DicEquipMedal.Values)
        {
            if (i >= m_arrMedalIcon.Length)
            {
                break;
            }
            m_arrMedalIcon[i++].InitIcon(MedalData.GetMedalInfo(medalID));
        }
        for (; i < m_arrMedalIcon.Length; i++)
        {
            m_arrMedalIcon[i].FreeResources();
        }
    }

    public void ClearAllEquipResources()
    {
        for (int i = 0; i < m_arrMedalIcon.Length; i++)
        {
            m_arrMedalIcon[i].FreeResources();
        }
    }
}
