/*
 * Marks one dancer a player can pick as partner: the control initialises it with a role ID and
 * shows it, and a click sends the choice to the server.
 */
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;
using PrideLor.Client.Logic.Room;

public class HeartBeatSelectItem : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_SelectParticle;

    private bool m_Valid = false;
    private uint m_RoleID = 0;

    private HeartBeatSelectControl m_Control;
    
    public void InitSelectItem(uint roleId, HeartBeatSelectControl control)
    {
        // A role ID of 0 is ignored, so the item keeps its previous state and stays hidden unless
        // it was valid before.
        if (roleId != 0)
        {
            m_Valid = true;
            m_RoleID = roleId;
            m_Control = control;
        }
    }

    public void ShowSelectItem()
    {
        RoomPlayer playerInfo = RoomData.GetPlayerInfoByID(RoleRoomType.Dancer, m_RoleID);
        // Shown only if initialised and the role is still a dancer in the room.
        if (m_Valid && playerInfo != null)
        {
            gameObject.SetActive(true);
        }
    }

    void OnSelectPartner()
    {
        if (m_Valid)
        {
            GameMsg_C2S_SelectPartner msg = new GameMsg_C2S_SelectPartner();
            msg.m_PartnerID = m_RoleID;
            NetworkMgr.SendMsg(msg);

            // All markers hide after the first pick, so no second pick can be made until they are
            // shown again.
            m_Control.HideSelectItem();
        }
    }

    void Start()
    {
        Vector3 scale = Vector3.one;
        // Scales the particle to match the UI root's scale.
        scale = CommonFunc.GetRootScale(m_SelectParticle.gameObject);
        m_SelectParticle.transform.localScale = scale;
    }
}
