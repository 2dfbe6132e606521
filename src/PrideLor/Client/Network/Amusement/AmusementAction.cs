namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// What a player does with an amusement device, as its action message names it.
    /// </summary>
    public enum AmusementAction : byte
    {
        Pose,
        StopPose,
        UseItem,
        StopUseItem,
        Invite,
        GetRequest,
        Response,
    }
}
