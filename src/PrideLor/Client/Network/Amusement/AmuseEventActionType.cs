namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The action type byte of the amusement action messages: each value is the ActionType its
    /// AmusementActionParam sends.
    /// </summary>
    public enum AmuseEventActionType : byte
    {
        AmuseEventAction_Pose = AmusementAction.Pose,
        AmuseEventAction_StopPose = AmusementAction.StopPose,
        AmuseEventAction_UseItem = AmusementAction.UseItem,
        AmuseEventAction_StopUseItem = AmusementAction.StopUseItem,
        AmuseEventAction_Invite = AmusementAction.Invite,
        AmuseEventAction_GetRequest = AmusementAction.GetRequest,
        AmuseEventAction_Response = AmusementAction.Response,
    }
}
