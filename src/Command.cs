/*
 * Wraps single actions on a player or a Transform as objects whose targets and values are captured
 * in the constructor and applied only when Execute is called, so they can be built ahead of time
 * and run later. Command is the base with an empty Execute, and each subclass overrides it to do
 * one thing.
 */
using UnityEngine;

public class Command
{
    public Command()
    {
    }

    public virtual void Execute()
    {
    }
}

public class Command_PlayerAnimation : Command
{
    private PlayerBase m_Player = null;

    /// <summary>
    /// Bundles the animation name, duration and wrap mode into one object, because SendMessage
    /// passes only a single argument to the receiver.
    /// </summary>
    AmuseAniEventParam m_Param = null;

    public Command_PlayerAnimation(PlayerBase player, string aniName, float duration, WrapMode mode)
    {
        this.m_Player = player;

        this.m_Param = new AmuseAniEventParam();
        m_Param.m_AniName = aniName;
        m_Param.m_Duration = duration;
        m_Param.m_WrapMode = mode;
    }

    public override void Execute()
    {
        // With DontRequireReceiver, nothing happens and no error is logged when no script on the
        // player has a PlayBehaviourAnimation method.
        m_Player.SendMessage("PlayBehaviourAnimation", m_Param, SendMessageOptions.DontRequireReceiver);
    }
}

public class Command_StopPlayerAnimation : Command
{
    private PlayerBase m_Player = null;
    public Command_StopPlayerAnimation(PlayerBase player)
    {
        this.m_Player = player;
    }

    public override void Execute()
    {
        m_Player.SendMessage("StopBehaviourAnimation", SendMessageOptions.DontRequireReceiver);
    }
}

public class Command_SetParent : Command
{
    private Transform m_Trans = null;

    private Transform m_Parent = null;

    public Command_SetParent(Transform objTrans, Transform parTrans)
    {
        this.m_Trans = objTrans;
        this.m_Parent = parTrans;
    }

    public override void Execute()
    {
        // Assigning parent keeps the object's world position, so a later Command_SetLocalPosition
        // is what places it relative to the new parent.
        this.m_Trans.parent = this.m_Parent;
    }
}

public class Command_SetLocalPosition : Command
{
    private Transform m_Trans = null;
    private Vector3 m_Position = Vector3.zero;

    public Command_SetLocalPosition(Transform objTrans, Vector3 position)
    {
        this.m_Trans = objTrans;
        this.m_Position = position;
    }

    public override void Execute()
    {
        this.m_Trans.localPosition = this.m_Position;
    }
}

public class Command_SetLocalRotation : Command
{
    private Transform m_Trans = null;
    private Quaternion m_Rotation = new Quaternion(0f,0f,0f,0f);

    public Command_SetLocalRotation(Transform objTrans, Quaternion rotation)
    {
        this.m_Trans = objTrans;
        this.m_Rotation = rotation;
    }

    public override void Execute()
    {
        this.m_Trans.localRotation = this.m_Rotation;
    }
}
