using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level-up window's section of features unlocked at this level: a title and one icon a
/// feature, its sprite named by FunIconHelper.
/// </summary>
public class LevelUp_UnLockIconList : MonoBehaviour
{
    [SerializeField] private UILabel m_Title;
    [SerializeField] private UISprite[] m_Icons;

    public void CreateIcons(List<int> listFunIDs, string title)
    {
        m_Title.text = title;
        for (int i = 0; i < m_Icons.Length; ++i)
        {
            bool show = i < listFunIDs.Count;
            if (show)
            {
                m_Icons[i].spriteName = FunIconHelper.Instance.GetFunIconSpriteName((FunIconHelper.UnlockGameFun)listFunIDs[i]);
            }
            m_Icons[i].gameObject.SetActive(show);
        }
    }

    public void ResetIcons()
    {
        for (int i = 0; i < m_Icons.Length; ++i)
        {
            m_Icons[i].gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
