/*
 * Drives the fly/walk toggle button for the main player. AttachFlyState syncs the forbid sprite
 * and local flag with the player's current move type. If the client's default move type is not
 * Fly, it disables the button instead. A click flips the flag, sets the player's move type and
 * stops any Amusement pose. It then changes the move animation and sends the new type with the
 * scene ID to the server. SetSceneID should be called before clicks, since that ID is sent in the
 * message and decides whether a pose is stopped.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;

public class Glob_FlyStateControl : MonoBehaviour
{
    //场景ID
    [SerializeField]
    SceneMove m_SceneId;
    //禁止飞行的标志
    [SerializeField]
    UISprite m_SprFlyForbid = null;
    //飞行按钮
    [SerializeField]
    UIImageButton m_ImageButton = null;
    //标志飞行标志
    bool m_bFlyStateFlag = true;
    

    public void SetSceneID(SceneMove sceneID)
    {
        m_SceneId = sceneID;
    }

    public void AttachFlyState()
    {
        //客户端配置默认飞行
        PlayerMoveType moveType = SystemManager.SysMgr.m_DefPlayerMoveType;

        //客户端配置的默认移动方式是飞行
        if(moveType == PlayerMoveType.Fly)
        {
            //获得主玩家
            PlayerBase player = CommonLogicData.MainPlayer;

            if(player != null)
            {
                //如果人物是飞行状态
                if (player.PlayerMoveType == PlayerMoveType.Fly)
                {
                    m_SprFlyForbid.gameObject.SetActive(false);
                    m_bFlyStateFlag = true;
                }
                else
                {
                    m_SprFlyForbid.gameObject.SetActive(true);
                    // A player who is walking shows the forbid mark, so the next click switches to
                    // flying.
                    m_bFlyStateFlag = false;
                }

            }
        }
        //没有飞行能力
        else
        {
            // The button is disabled and the flag and sprite are left as they were.
            m_ImageButton.isEnabled = false;
        }
    }

    //按鈕响应事件
    void OnFlyStateClickEvent()
    {
        //客户端配置默认飞行
        PlayerMoveType moveType = SystemManager.SysMgr.m_DefPlayerMoveType;

        //客户端配置的默认移动方式是飞行
        if (moveType == PlayerMoveType.Fly)
        {
            //获得主玩家
            PlayerBase player = CommonLogicData.MainPlayer;

            if (player != null && player.RoleStyle != null)
            {
                // The new state is the flag flipped, so the flag must match the player (via
                // AttachFlyState) or a click may set the type the player already has.
                m_bFlyStateFlag = !m_bFlyStateFlag;
                
                //如果人物是飞行状态
                if (m_bFlyStateFlag)
                {
                    m_SprFlyForbid.gameObject.SetActive(false);
                    player.PlayerMoveType = PlayerMoveType.Fly;
                }
                else
                {
                    m_SprFlyForbid.gameObject.SetActive(true);
                    player.PlayerMoveType = PlayerMoveType.Walk;
                }

                //可能是Amusement是自由POSE 需要停止POSE
                if(m_SceneId == SceneMove.Amusement && AmusementData.m_MePoseID != 0)
                {
                    AmusementMgr.RequestStopPose();
                }

                //角色换动作
                player.RoleStyle.ChangeMoveAnimation();

                //发送角色切换了消息
                SendFlyStateMsg(player.PlayerMoveType);
            }
        }
    }

    //发送移动类型改变的消息
    void SendFlyStateMsg(PlayerMoveType moveType)
    {
        // Narrows the scene ID to ushort and the move type to byte, so both enum values must fit
        // those ranges.
        GameMsg_C2S_PlayerMoveType msg = new GameMsg_C2S_PlayerMoveType()
        { 
            m_nSceneID = (ushort)m_SceneId, 
            m_nMoveType = (byte)moveType 
        };
        NetworkMgr.SendMsg(msg);   
    }

}
