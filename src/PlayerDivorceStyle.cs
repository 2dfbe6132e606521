/*
 * Player style that reports the Divorce style type, walk movement and no chat bubble; its awake
 * and removal hooks are empty, so it adds no collider, clips or other components of its own.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Studio;
using PrideLor.Client.Loader;
using UnityEngine;
using PrideLor.Client.Data;

public class PlayerDivorceStyle : PlayerStyle
{
    public PlayerDivorceStyle() { }

    public override PlayerStyleType StyleType
    {
        get { return PlayerStyleType.Divorce; }
    }

    public override PlayerMoveType StyleMoveType
    {
        get { return PlayerMoveType.Walk; }
    }

    public override bool NeedChatBubble
    {
        get { return false; }
    }

    //-----------------------------------------------------------------------
    public override void OnAwake()
    {
    }

    //-----------------------------------------------------------------------
    public override void BeRemoved()
    {

    }
}
