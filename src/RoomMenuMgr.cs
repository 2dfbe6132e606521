/*
 * Chooses which of three RoomMenuGrid instances serves the current room from RoomData.RoomType:
 * Normal uses the normal menu, Lantern the lantern menu and Fairy the secret menu. Most calls
 * forward to the selected grid only, and any other room type makes them do nothing. HideMenu
 * instead calls OnHide on all three grids.
 */
using UnityEngine;
using PrideLor.Client.Logic.Room;

public class RoomMenuMgr : MonoBehaviour
{
    [SerializeField]
    private RoomMenuGrid m_NormalMenu;
    [SerializeField]
    private RoomMenuGrid m_LaternMenu;
    [SerializeField]
    private RoomMenuGrid m_SecretMenu;

    /// <summary>
    /// Always reads the normal menu's scale, whatever the room type.
    /// </summary>
    public Vector3 MenuLocalScale
    {
        get { return m_NormalMenu.transform.localScale; }
    }

    /// <summary>
    /// Only the selected grid's root stays active, and only that grid re-runs OnMenuInit so its
    /// layout and FSM endpoints are rebuilt.
    /// </summary>
    public void ShowRoomType()
    {
        switch (RoomData.RoomType)
        {
            case PrideLor.Client.Common.CreateRoomType.Normal:
                m_NormalMenu.m_MenuRoot.SetActive(true);
                m_NormalMenu.OnMenuInit();
                m_LaternMenu.m_MenuRoot.SetActive(false);
                m_SecretMenu.m_MenuRoot.SetActive(false);
                break;
            case PrideLor.Client.Common.CreateRoomType.Lantern:
                m_NormalMenu.m_MenuRoot.SetActive(false);
                m_LaternMenu.m_MenuRoot.SetActive(true);
                m_LaternMenu.OnMenuInit();
                m_SecretMenu.m_MenuRoot.SetActive(false);
                break;
            case PrideLor.Client.Common.CreateRoomType.Fairy:
                m_NormalMenu.m_MenuRoot.SetActive(false);
                m_LaternMenu.m_MenuRoot.SetActive(false);
                m_SecretMenu.m_MenuRoot.SetActive(true);
                m_SecretMenu.OnMenuInit();
                break;
        }
    }

    /// <summary>
    /// Recomputes red points on the current room's grid only; the others keep their last state.
    /// </summary>
    public void ShowRedPoint()
    {
        switch (RoomData.RoomType)
        {
            case PrideLor.Client.Common.CreateRoomType.Normal:
                m_NormalMenu.RefreshMenuNew();
                break;
            case PrideLor.Client.Common.CreateRoomType.Lantern:
                m_LaternMenu.RefreshMenuNew();
                break;
            case PrideLor.Client.Common.CreateRoomType.Fairy:
                m_SecretMenu.RefreshMenuNew();
                break;
        }
    }

    /// <summary>
    /// Runs the full OnShow setup on the current room's grid, which attaches the shared panels to
    /// it and subscribes its callbacks.
    /// </summary>
    public void ShowMenu()
    {
        switch (RoomData.RoomType)
        {
            case PrideLor.Client.Common.CreateRoomType.Normal:
                m_NormalMenu.OnShow();
                break;
            case PrideLor.Client.Common.CreateRoomType.Lantern:
                m_LaternMenu.OnShow();
                break;
            case PrideLor.Client.Common.CreateRoomType.Fairy:
                m_SecretMenu.OnShow();
                break;
        }
    }

    /// <summary>
    /// Calls OnHide on every grid, so the shared panels are detached and callbacks removed
    /// whichever grid was shown, even if the room type changed after ShowMenu.
    /// </summary>
    public void HideMenu()
    {
        m_NormalMenu.OnHide();
        m_LaternMenu.OnHide();
        m_SecretMenu.OnHide();
    }

    /// <summary>
    /// Passes to the current grid, which sends its FSM event only when that menu's isShow flag is
    /// false.
    /// </summary>
    public void ResetUI()
    {
        switch (RoomData.RoomType)
        {
            case PrideLor.Client.Common.CreateRoomType.Normal:
                m_NormalMenu.SendHideEvent();
                break;
            case PrideLor.Client.Common.CreateRoomType.Lantern:
                m_LaternMenu.SendHideEvent();
                break;
            case PrideLor.Client.Common.CreateRoomType.Fairy:
                m_SecretMenu.SendHideEvent();
                break;
        }
    }

    /// <summary>
    /// Has an effect in Normal rooms only; OnMenuInit rebuilds the FSM endpoints first, then
    /// ReInstallPos moves the shared panels back onto their anchors.
    /// </summary>
    public void NormalMenuReset()
    {
        if (RoomData.RoomType == PrideLor.Client.Common.CreateRoomType.Normal)
        {
            m_NormalMenu.OnMenuInit();
            m_NormalMenu.ReInstallPos();
        }
    }
}
