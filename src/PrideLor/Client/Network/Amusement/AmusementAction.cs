namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// What a player does with an amusement device, as its action message names it: the action
    /// type byte (AmusementActionParam.ActionType, the messages' m_ActionType).
    /// </summary>
    public static class AmusementAction
    {
        public const byte Pose = 0;
        public const byte StopPose = 1;
        public const byte UseItem = 2;
        public const byte StopUseItem = 3;
        public const byte Invite = 4;
        public const byte GetRequest = 5;
        public const byte Response = 6;
    }
}
