/// <summary>
/// Player style that reports Encounter as its style type and Walk as its movement type, turns off
/// the chat bubble, and overrides awake, update, removal and AddWalkAnimation with empty bodies, so
/// the base AddWalkAnimation does not run.
/// </summary>
public class PlayerEncounterStyle : PlayerStyle {
    public override PrideLor.Client.Common.PlayerStyleType StyleType
    {
        get
        {
            return PrideLor.Client.Common.PlayerStyleType.Encounter;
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
    public override void OnUpdate()
    {

    }

    public override void BeRemoved()
    {

    }

    public override void AddWalkAnimation()
    {

    }

}
