/*
 * Drives the chat-side red packet button and the grab result popup. Start registers handlers for
 * the sync, grab and config messages, shows the button if red packets are open, and measures the
 * grab effect's clip length as the result delay. Update keeps the button's rotate animation and
 * red dot on while a packet is available. Clicking the button sends a grab request when a packet
 * exists, and otherwise opens the red packet window. A grab response shows the effect, may queue a
 * message box, and then runs Delay to show the result, grab list and sender photo.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using PrideLor.Client.Network;
using PrideLor.Client.Network.RedPacket;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.RedPacket;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;

using UnityEngine;

using Object = UnityEngine.Object;

public class RedPacket_GrabCtrl : NetMonoBehaviour
{
    [SerializeField]
    private GameObject m_SuccessShow;
    [SerializeField]
    private UILabel m_SuccessLabel;
    [SerializeField]
    private Transform m_SuccessSprite;
    [SerializeField]
    private string m_SuccessSpritePlaceHold;
    [SerializeField]
    private GameObject m_FailShow;
    [SerializeField]
    private Glob_UIPhoto m_Photo;
    [SerializeField]
    private UILabel m_WhosePacket;
    [SerializeField]
    private RedPacket_GrabList m_GrabList;
    [SerializeField]
    private GameObject m_RedPacketBtn;
    [SerializeField]
    private Animation m_RotateAnim;
    [SerializeField]
    private GameObject m_RedPoint;
    [SerializeField]
    private GameObject m_Anchor;
    [SerializeField]
    private GameObject m_Node;
    [SerializeField]
    private CreatePrefab m_Effect;
    [SerializeField]
    private GameObject m_EffectRoot;
    [SerializeField]
    private Vector3 m_SuccessOffset = Vector3.zero;

    private CoroutineHelper<GameMsg_S2C_GrabPacket> m_PhotoCoroutine;
    private float m_DelayTime;
    private bool m_ShowEffecting;

    /// <summary>
    /// Created on first use so that it wraps Delay for this behaviour. OnDisable, OnClickClose and
    /// each grab response all go through this one instance.
    /// </summary>
    private CoroutineHelper<GameMsg_S2C_GrabPacket> PhotoCoroutine
    {
        get
        {
            if(m_PhotoCoroutine == null)
            {
                m_PhotoCoroutine = new CoroutineHelper<GameMsg_S2C_GrabPacket>(this, Delay);
            }
            return m_PhotoCoroutine;
        }
    }

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RedPacketSyn, OnGetRedPacketSyn);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GrabRedPacket, OnGrabRedPacketRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RedPacketConfig, OnGetRedPacketConfig);

        UIUtils.SetActive(m_RedPacketBtn, RedPacketData.s_IsOpen);
        // A null message works here because the handler reads only RedPacketData.
        OnGetRedPacketSyn(null);

        Transform effect = m_Effect.CreateItemPrefab<Transform>();
        Animation anim = effect.GetComponentInChildren<Animation>();
        // Clip length over playback speed, in seconds. For example, a 1.5-second clip at speed 1.5
        // gives a 1-second wait before results show.
        m_DelayTime = anim.clip.length / anim[anim.clip.name].speed;

        // These stay hidden until a grab response arrives.
        UIUtils.SetActive(m_EffectRoot, false);
        UIUtils.SetActive(m_Node, false);
        UIUtils.SetActive(m_Anchor, false);
    }

    private void Update()
    {
        // Polled every frame: while a packet exists the notice is kept on. Once no packet remains,
        // it is stopped only if the rotate animation is still playing.
        if (RedPacketData.HasRedPacket)
        {
            SetNoticeState(true);
        }
        else
        {
            if (m_RotateAnim.isPlaying)
            {
                SetNoticeState(false);
            }
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Resetting the flag lets the button send grabs again after the object is re-enabled
        // mid-effect.
        ReleasePhoto();
        m_ShowEffecting = false;
    }
    
    private void OnGetRedPacketSyn(GameMsgBase Msg)
    {
        SetNoticeState(RedPacketData.HasRedPacket);
    }

    private void SetNoticeState(bool isPlay)
    {
        if (m_RotateAnim != null)
        {
            if (isPlay)
            {
                m_RotateAnim.enabled = true;
                m_RotateAnim.Play();
            }
            else
            {
                // Each state is sampled at time zero and then disabled, so the icon rests at its
                // first frame instead of freezing mid-turn.
                foreach(AnimationState state in m_RotateAnim)
                {
                    state.time = 0.0f;
                    m_RotateAnim.Sample();
                    state.enabled = false;
                }
                m_RotateAnim.enabled = false;
            }
        }

        UIUtils.SetActive(m_RedPoint, isPlay);
    }

    private void OnGrabRedPacketRes(GameMsgBase Msg)
    {
        GameMsg_S2C_GrabPacket resPonse = Msg as GameMsg_S2C_GrabPacket;
        if (resPonse != null)
        {
            // Called for every grab response, whatever its error.
            RedPacketData.RemoveID();
            UIUtils.SetActive(m_Anchor, true);
            UIUtils.SetActive(m_EffectRoot, true);
            SetNoticeState(false);

            // A message box is queued only when the packet's role ID is not the main player's and
            // it paid more than 0 coins. A player's own packet, or one paying 0, queues nothing.
            if(resPonse.m_RoleId != CommonLogicData.MainPlayerID && resPonse.m_MBCoin > 0)
            {
                RedPacketMsgBoxParam param = new RedPacketMsgBoxParam();
                param.m_PlayerName = resPonse.m_RoleName;
                param.m_MBCoin = resPonse.m_MBCoin;

                param.ConvertToScope(resPonse.m_RedPacketType);
                param.IsReceived = true;

                MsgBoxData.AddMsg(MsgBoxInfoType.Custom, UIFlag.ui_redpacket, param);
            }

            PhotoCoroutine.StartCoroutine(resPonse, true);
        }
    }

    private void OnGetRedPacketConfig(GameMsgBase Msg)
    {
        GameMsg_S2C_RedPacketConfig response = Msg as GameMsg_S2C_RedPacketConfig;
        UIUtils.SetActive(m_RedPacketBtn, response.m_IsOpen);
    }

    private IEnumerator Delay(GameMsg_S2C_GrabPacket res)
    {
        UIUtils.SetActive(m_Node, false);
        // While set, OnClickRedPacketBtn ignores clicks, so no second grab is sent during the
        // effect or the photo load.
        m_ShowEffecting = true;
        yield return new WaitForSeconds(m_DelayTime);
        UIUtils.SetActive(m_Node, true);

        if (res != null)
        {
            bool isSuccess = (res.m_Error == RedPacketError.RedPacket_Success);
            if (isSuccess && m_SuccessLabel != null)
            {
               // The coin count with the placeholder string appended fills the tips text, and the
               // sprite is then placed after the printed text.
               m_SuccessLabel.text = SystemTips.GetTipsContent("RedPacket_GradDesc", res.m_MBCoin + m_SuccessSpritePlaceHold);
                // Position = label position + printed size × label scale × (label pivot offset +
                // (1,0)) + m_SuccessOffset. For example, a printed width of 100 at scale 0.5 with
                // a pivot offset x of 0 shifts the sprite 50 to the right.
                m_SuccessSprite.localPosition = m_SuccessLabel.cachedTransform.localPosition +
                    Vector3.Scale(Vector3.Scale(GlobalFunc.GetStringPrintedSize(m_SuccessLabel.text), m_SuccessLabel.cachedTransform.localScale), m_SuccessLabel.pivotOffset + Vector2.right) +
                    m_SuccessOffset;
            }

            // Exactly one of the success and failure views is shown.
            UIUtils.SetActive(m_SuccessShow, isSuccess);
            UIUtils.SetActive(m_FailShow, !isSuccess);

            UIUtils.LabelShow(m_WhosePacket, SystemTips.GetTipsContent("RedPacket_GradWhosePacket", res.m_RoleName));

            if (m_GrabList != null && res.m_GrabList != null)
            {
                m_GrabList.InitData(res.m_GrabList);
            }

            // The photo load is advanced one step per frame inside this coroutine, so stopping
            // PhotoCoroutine also halts the load.
            IEnumerator itor = m_Photo.LoadPhoto(res.m_RoleId, res.m_Sex, PhotoType.Type200);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        // Also reached when res is null, which clears the flag right after the effect delay.
        m_ShowEffecting = false;
    }

    private void OnClickClose()
    {
        // Stops a pending Delay so that the closed popup is not filled in later.
        PhotoCoroutine.StopCoroutine();

        UIUtils.SetActive(m_Anchor, false);
        m_ShowEffecting = false;
    }

    private void OnClickRedPacketBtn()
    {
        if (m_ShowEffecting)
        {
            return;
        }

        if (RedPacketData.HasRedPacket)
        {
            GameMsg_C2S_GrabRedPacket request = new GameMsg_C2S_GrabRedPacket();
            request.m_RedPacketId = RedPacketData.PacketId;
            NetworkMgr.SendMsg(request);
            // Waits on the grab response type, which OnGrabRedPacketRes handles.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GrabRedPacket);
        }
        else
        {
            // With no packet available, the button opens the red packet window with the chat
            // window passed as the second argument.
            UIMgr.ShowUISync(UIFlag.ui_redpacket, UIFlag.ui_chat);
        }
    }

    private IEnumerator LoadPhoto(KeyValuePair<uint, Sex_Type> pair)
    {
        return m_Photo.LoadPhoto(pair.Key, pair.Value, PhotoType.Type200);
    }

    private void ReleasePhoto()
    {
        // The coroutine is stopped first, so Delay no longer advances the photo load, and the
        // photo is released afterwards.
        PhotoCoroutine.StopCoroutine();
        if (m_Photo != null)
        {
            m_Photo.ReleasePhoto();
        }
    }
}
