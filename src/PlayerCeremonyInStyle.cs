/// <summary>
/// Player style that reports CeremonyIn as its style type and Walk as its movement type, turns off
/// the chat bubble, and leaves awake, per-frame update and removal as empty hooks.
/// </summary>
public class PlayerCeremonyInStyle : PlayerStyle {
    public override PrideLor.Client.Common.PlayerStyleType StyleType
    {
        get
        {
            return PrideLor.Client.Common.PlayerStyleType.CeremonyIn;
        }
    }
    public override PrideLor.Client.Common.PlayerMoveType StyleMoveType
    {
        get
        {
            return PrideLor.Client.Common.PlayerMoveType.Walk;
        }
    }

    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }
    public override void OnAwake()
    {

    }

    public override void BeRemoved()
    {
    }

    public override void OnUpdate()
    {
    }
}
