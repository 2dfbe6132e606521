using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lantern help panel, which keeps the help props and the friends that the player ticks in its
/// two lists, each once, until they are unticked.
/// </summary>
public class LanternPropUI_Control : MonoBehaviour
{
    private List<uint> m_ChosenProps = new List<uint>();
    private List<uint> m_ChosenFriends = new List<uint>();

    public void UsePropItem(uint itemId)
    {
        if (!m_ChosenProps.Contains(itemId))
        {
            m_ChosenProps.Add(itemId);
        }
    }

    public void DisUsePropItem(uint itemId)
    {
        m_ChosenProps.Remove(itemId);
    }

    public void ChooseFriend(uint roleId)
    {
        if (!m_ChosenFriends.Contains(roleId))
        {
            m_ChosenFriends.Add(roleId);
        }
    }

    public void UnChooseFriend(uint roleId)
    {
        m_ChosenFriends.Remove(roleId);
    }
}
