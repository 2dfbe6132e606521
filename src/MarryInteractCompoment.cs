/*
 * Plays wedding-ring interaction animations. When the main player types the ring's command into
 * the current chat channel and every precondition passes, it sends a ring-action request, passes
 * the player and effect to the handler, and hides or disables the configured UI. Server sync
 * messages add other players through the handler. MarryInteract entries created by AddPlayer are
 * ticked every frame. Each one's finish callback removes it and restores the UI.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

public class MarryInteractCompoment : NetMonoBehaviour
{
    [SerializeField]
    private GameObject[] m_NeedHideObjs;

    [SerializeField]
    private UIImageButton[] m_NeedDisableBtns;

    private IMarryInteractHandler m_InteractHandler;

    /// <summary>
    /// True while the UI is hidden for an interaction. It blocks new chat triggers until
    /// FinishedAni restores the UI.
    /// </summary>
    private bool m_HasBeSet = false;

    private float m_Deltatime = 0f;

    private List<MarryInteract> m_InteractList = new List<MarryInteract>();

    #region liftcircle
    protected override void OnEnable()
    {
        base.OnEnable();
        Messenger<ChatInfo>.AddListener("Chat_Refresh", OnReceiveData);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Messenger<ChatInfo>.RemoveListener("Chat_Refresh", OnReceiveData);
    }

    /// <summary>
    /// Gives each remaining interaction a chance to clean up before the component is destroyed.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (m_InteractList != null)
        {
            for (int i = 0; i < m_InteractList.Count; ++i)
            {
                if (m_InteractList[i] != null)
                {
                    m_InteractList[i].OnDestroyEx();
                }
            }
        }
    }
    #endregion

    #region MonoBehaviour
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncWeddingRingAction,
            OnSyncWeddingRingAction);
    }

    /// <summary>
    /// Every live interaction gets the same frame delta, and null slots are skipped.
    /// </summary>
    void Update()
    {
        if (m_InteractList != null)
        {
            m_Deltatime = Time.deltaTime;
            for (int i = 0; i < m_InteractList.Count; ++i)
            {
                if (m_InteractList[i] == null)
                {
                    continue;
                }
                m_InteractList[i].OnUpdate(m_Deltatime);
            }
        }
    }
    #endregion

    #region method
    public void OnInit(IMarryInteractHandler handler)
    {
        m_InteractHandler = handler;
    }

    /// <summary>
    /// FinishedAni is passed as the completion callback, so each interaction removes itself from
    /// the list and restores the UI when it ends.
    /// </summary>
    public void AddPlayer(PlayerBase player, uint actionID)
    {
        MarryInteract interact = new MarryInteract(player, actionID,
            FinishedAni);
        m_InteractList.Add(interact);
    }
    #endregion

    #region registers
    /// <summary>
    /// Returns early at each check that fails. The message must be a non-empty current-channel line
    /// sent by the main player. The player must not be on a vehicle and must have a wedding ring
    /// with effect data whose command text appears in the message. The handler must exist and be
    /// idle, and no interaction may already be in progress.
    /// </summary>
    private void OnReceiveData(ChatInfo chatInfo)
    {
        if (chatInfo == null)
        {
            return;
        }
        if (chatInfo.Channel != ChatChannel.Current)
        {
            return;
        }
        if (chatInfo.SendRoleId != CommonLogicData.MainPlayerID)
        {
            return;
        }
        if (string.IsNullOrEmpty(chatInfo.Txt))
        {
            return;
        }
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer == null)
        {
            Debug.LogError("mainPlayer is null");
            return;
        }
        if (mainPlayer.RoleItem == null)
        {
            Debug.LogError("MainPlayer.RoleAttr is null");
            return;
        }
        if (mainPlayer.RoleAttr == null)
        {
            return;
        }
        if (mainPlayer.RoleAttr.VehicleID != 0)
        {
            return;
        }
        uint ringid = mainPlayer.RoleItem.GetWeddingRingID();
        if (ringid == 0)
        {
            return;
        }
        WeddingActionEffectInfo actioninfo =
            StaticData.WeddingRingMgr.GetActEffInfoByRingId(ringid);
        if (actioninfo == null)
        {
            return;
        }
        if (!chatInfo.Txt.Contains(actioninfo.nCommend))
        {
            return;
        }
        if (m_InteractHandler == null)
        {
            return;
        }
        if (m_InteractHandler.IsBusy())
        {
            return;
        }
        if (m_HasBeSet)
        {
            return;
        }

        // The request is sent with no fields set here. The handler is given the main player right
        // away, without waiting for the server to echo the action.
        GameMsg_C2S_WeddingRingAction msg
           = new GameMsg_C2S_WeddingRingAction();
        NetworkMgr.SendMsg(msg);

        m_InteractHandler.AddPlayer(mainPlayer.RoleAttr.RoleID,
            (uint)actioninfo.nActEffectID);
        SetObjectsStatus(false);
    }

    /// <summary>
    /// UI is restored even when the interaction is null or already removed.
    /// </summary>
    private void FinishedAni(MarryInteract interactInfo)
    {
        if (interactInfo != null && m_InteractList.Contains(interactInfo))
        {
            m_InteractList.Remove(interactInfo);
        }
        SetObjectsStatus(true);
    }

    /// <summary>
    /// The flag is the inverse of isEnabled, so hiding the UI also locks out further chat triggers.
    /// </summary>
    private void SetObjectsStatus(bool isEnabled)
    {
        m_HasBeSet = !isEnabled;

        if (m_NeedHideObjs != null)
        {
            for (int i = 0; i < m_NeedHideObjs.Length; ++i)
            {
                UIUtils.SetActive(m_NeedHideObjs[i], isEnabled);
            }
        }
        if (m_NeedDisableBtns != null)
        {
            for (int i = 0; i < m_NeedDisableBtns.Length; ++i)
            {
                UIUtils.SetButtonEnable(m_NeedDisableBtns[i],
                    isEnabled);
            }
        }
    }

    /// <summary>
    /// Messages of any other type are ignored. The action value is cast to uint and used as the
    /// effect ID for the synced role.
    /// </summary>
    private void OnSyncWeddingRingAction(GameMsgBase msg)
    {
        GameMsg_S2C_SyncWeddingRingAction gameMsg_S2C_WeddingRingAction
            = msg as GameMsg_S2C_SyncWeddingRingAction;
        if (gameMsg_S2C_WeddingRingAction != null)
        {
            if (m_InteractHandler != null)
            {
                m_InteractHandler.AddPlayer(
                    gameMsg_S2C_WeddingRingAction.m_nRoleID,
                    (uint)gameMsg_S2C_WeddingRingAction.m_strAction);
            }
        }
    }
    #endregion
}
