namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// Missing from the first commit and written from its senders (MainLogic,
    /// ActivityCenterUI_Control): asks for the activities; it has no body.
    /// </summary>
    public class GameMsg_C2S_GetAllActivitiesInfo : GameMsgBase
    {
        public GameMsg_C2S_GetAllActivitiesInfo()
            : base(GameMsgType.MSG_C2S_GetAllActivitiesInfo)
        {
        }
    }
}
