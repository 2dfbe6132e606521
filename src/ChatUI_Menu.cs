/*
 * Controls two sliding chat menus, friend and auto, which tween between default, out and in
 * positions. A blocking object is shown while one of them is out. Opening one menu moves it out,
 * pushes the other in and shows the blocker. Clicking the same button again, or the blocker,
 * tweens both back to default. ChatMenu wraps one target, its three position parameters and an out
 * flag that its MoveTo methods keep in step.
 */
using System;
using UnityEngine;

public class ChatUI_Menu : MonoBehaviour
{
    [SerializeField]
    ChatMenu m_FriendMenu;
    [SerializeField]
    ChatMenu m_AutoMenu;

    [SerializeField]
    GameObject m_GoBlocking;

    /// <summary>
    /// Snaps both menus to default without tweening.
    /// </summary>
    public void Init()
    {
        ShowBlocking(false);
        if (m_FriendMenu != null)
        {
            m_FriendMenu.MoveToDefault(true);
        }
        if (m_AutoMenu != null)
        {
            m_AutoMenu.MoveToDefault(true);
        }
    }
    
    void MoveToDefault()
    {
        ShowBlocking(false);
        if (m_FriendMenu != null)
        {
            m_FriendMenu.MoveToDefault(false);
        }
        if (m_AutoMenu != null)
        {
            m_AutoMenu.MoveToDefault(false);
        }
    }

    void ShowBlocking(bool isShow)
    {
        if (m_GoBlocking != null)
        {
            m_GoBlocking.SetActive(isShow);
        }
    }

    void OnClickBlocking()
    {
        MoveToDefault();
    }

    void OnClickFriend()
    {
        // Both menus are needed; if either is null the click does nothing.
        if (m_FriendMenu != null && m_AutoMenu != null)
        {
            if (m_FriendMenu.IsOut)
            {
                MoveToDefault();
            }
            else
            {
                ShowBlocking(true);
                m_FriendMenu.MoveToOut();
                m_AutoMenu.MoveToIn();
            }
        }
    }

    void OnClickAuto()
    {
        if (m_FriendMenu != null && m_AutoMenu != null)
        {
            if (m_AutoMenu.IsOut)
            {
                MoveToDefault();
            }
            else
            {
                ShowBlocking(true);
                m_AutoMenu.MoveToOut();
                m_FriendMenu.MoveToIn();
            }
        }
    }

    [Serializable]
    class ChatMenu
    {
        [SerializeField]
        GameObject m_Target;
        [SerializeField]
        ITweenMoveToParam m_Default;
        [SerializeField]
        ITweenMoveToParam m_Out;
        [SerializeField]
        ITweenMoveToParam m_In;


        /// <summary>
        /// True only after MoveToOut. MoveToIn clears it, so a menu pushed in counts as not out and
        /// opens on its next click.
        /// </summary>
        bool m_IsOut = false;
        public bool IsOut
        {
            get
            {
                return m_IsOut;
            }
        }

        public void MoveToOut(bool immediately = false)
        {
            m_IsOut = true;
            MoveTo(m_Out, immediately);
        }
        public void MoveToDefault(bool immediately = false)
        {
            m_IsOut = false;
            MoveTo(m_Default, immediately);
        }
        public void MoveToIn(bool immediately = false)
        {
            m_IsOut = false;
            MoveTo(m_In, immediately);
        }

        void MoveTo(ITweenMoveToParam param, bool immediately)
        {
            if (m_Target != null && param != null)
            {
                // An immediate move sets the position directly, in local or world space according
                // to param.IsLocal.
                if (immediately)
                {
                    Transform target = m_Target.transform;
                    if (param.IsLocal)
                    {
                        target.localPosition = param.ToPos;
                    }
                    else
                    {
                        target.position = param.ToPos;
                    }
                }
                else
                {
                    // Stops any running tween on the target so the new move does not compete with
                    // an earlier one.
                    iTween.Stop(m_Target);
                    iTween.MoveTo(m_Target, param.TweenHash);
                } 
            }
        }
    }
}
