/*
 * InitPicSpotList throws away the old spots and builds one new spot per picture from the prefab,
 * numbered 0 to count minus 1, then lights the first. CheckSpot later lights the spot whose index
 * matches the picture shown.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The row of light spots under the lantern's prize pictures: one spot a picture, the current
/// picture's spot lit.
/// </summary>
public class LanternPictureSpotList : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]
    private GameObject m_SpotPrefab;

    private List<LanternPictureSpotItem> m_ListSpots = new List<LanternPictureSpotItem>();

    public void InitPicSpotList(int count)
    {
        m_Grid.DestoryItems();
        m_ListSpots.Clear();
        for (int i = 0; i < count; ++i)
        {
            GameObject go = Instantiate(m_SpotPrefab) as GameObject;
            LanternPictureSpotItem spot = go.GetComponent<LanternPictureSpotItem>();
            spot.SetPicSpotIndex(i);
            // Every spot uses this transform as its radio root, so the spots act as one group and
            // lighting one turns the others off.
            spot.PicSpotRadio.radioButtonRoot = transform;
            m_Grid.AddItemToGrid(go);
            m_ListSpots.Add(spot);
        }
        CheckSpot(0);
    }

    public void CheckSpot(int index)
    {
        for (int i = 0; i < m_ListSpots.Count; ++i)
        {
            // An index that no spot has lights nothing. With a count of 0 this is true of every
            // index.
            if (m_ListSpots[i].PicSpotIndex == index)
            {
                m_ListSpots[i].PicSpotRadio.CheckedInstantly = true;
            }
        }
    }
}
