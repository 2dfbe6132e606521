namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Asks for the medals still to be got and the progress towards them.
    /// </summary>
    public class GameMsg_C2S_GetMedalConditionInfo : GameMsgBase
    {
        public GameMsg_C2S_GetMedalConditionInfo()
            : base(GameMsgType.MSG_C2S_GET_MEDALCONDITIONINFO)
        {
        }
    }
}
