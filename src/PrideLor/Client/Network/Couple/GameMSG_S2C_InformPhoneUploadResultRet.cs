namespace PrideLor.Client.Network.Couple
{
    /// <summary>
    /// The server's answer to the photo edit window's upload result (GameMSG_C2S_InformUploadPhotoResult),
    /// which ends the window's wait; it carries its message type only.
    /// </summary>
    public class GameMSG_S2C_InformPhoneUploadResultRet : GameMsgBase
    {
        public GameMSG_S2C_InformPhoneUploadResultRet()
            : base(GameMsgType.MSG_S2C_InformPhoneUploadResultRet)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_InformPhoneUploadResultRet();
        }
    }
}
