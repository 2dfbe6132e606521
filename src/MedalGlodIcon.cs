using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Medal;

/// <summary>
/// A medal's icon, on a screen or over a player's head; the icon is named by the medal's info.
/// </summary>
public class MedalGlodIcon : MonoBehaviour
{
    [SerializeField]
    private UISprite m_Icon = null;

    /// <summary>
    /// A null info leaves the icon empty.
    /// </summary>
    public void InitIcon(MedalInfo info)
    {
        SetIcon(info != null ? info.m_strIcon : string.Empty);
    }

    public void InitIcon(string strIcon, GameLayer layer)
    {
        SetIcon(strIcon);
        gameObject.SetLayer(layer);
    }

    public void FreeResources()
    {
        SetIcon(string.Empty);
    }

    private void SetIcon(string strIcon)
    {
        if (m_Icon != null)
        {
            m_Icon.spriteName = strIcon;
            m_Icon.gameObject.SetActive(!string.IsNullOrEmpty(strIcon));
        }
    }
}
