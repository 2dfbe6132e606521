/*
 * Reference-counted loading overlay: each "SHOW_LOADING" true adds one user and each false removes
 * one, and the object stays active while the count is above zero. "HIDE_VIOLENTLY" zeroes the
 * count at once. The overlay starts inactive and survives scene loads.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using UnityEngine;

/// <summary>
/// 负责控制Loading的显隐，在任何UI之上屏蔽用户操作
/// </summary>
public class LoadingControl : MonoBehaviour
{
    //计数
    int m_nInUsing = 0;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        gameObject.SetActive(false);

        Messenger<bool>.AddListener("SHOW_LOADING", ShowLoading);
        Messenger.AddListener("HIDE_VIOLENTLY", HideViolently);
    }

    void OnDestroy()
    {
        Messenger<bool>.RemoveListener("SHOW_LOADING", ShowLoading);
        Messenger.RemoveListener("HIDE_VIOLENTLY", HideViolently);
    }

    /// <summary>
    /// 显示或者隐藏Loading
    /// </summary>
    void ShowLoading(bool bShow)
    {
        if (bShow)
        {
            ShowOne();
        }
        else
        {
            HideOne();
        }
    }

    void HideViolently()
    {
        HideAll();
    }

    void ShowOne()
    {
        if (m_nInUsing > 0)
        {
            m_nInUsing++;
        }
        else
        {
            gameObject.SetActive(true);

            m_nInUsing = 1;
        }
    }

    /// <summary>
    /// Hides at zero never push the count negative; for example, show, show, hide leaves 1 and the
    /// overlay visible.
    /// </summary>
    void HideOne()
    {
        if (m_nInUsing > 0)
        {
            m_nInUsing--;
        }

        if (m_nInUsing <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    void HideAll()
    {
        m_nInUsing = 0;
        gameObject.SetActive(false);
    }
}
