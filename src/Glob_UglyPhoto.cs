/*
 * Holds inspector-assigned textures and returns the first one whose asset name equals the
 * requested name, or null when none matches.
 */
using UnityEngine;

public class Glob_UglyPhoto : MonoBehaviour
{
    [SerializeField]
    Texture2D[] m_UglyIcon;

    public Texture2D GetUglyIconByName(string name)
    {
        if (m_UglyIcon != null)
        {
            for (int i = 0; i < m_UglyIcon.Length; ++i)
            {
                // An exact, case-sensitive match; a null name matches none.
                if ( m_UglyIcon[i].name == name)
                {
                    return m_UglyIcon[i];
                }
            }
        }
        return null;
    }
}
