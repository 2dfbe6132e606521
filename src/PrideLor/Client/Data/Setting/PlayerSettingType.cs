namespace PrideLor.Client.Data.Setting
{
    /// <summary>
    /// Keys of PlayerSetting.m_SomePlayerSetting for the options MainLogic updates; each is the
    /// key of its GameSettingType option (AcceptInviteRoom 1, LBS 2, RefuseStrangerChat 4,
    /// IntimateAsk 5), the keys the settings screen and PlayerSetting.IntimateAsk read.
    /// </summary>
    public enum PlayerSettingType : byte
    {
        ReceiveFromFriend = 1,
        ShowTransmit = 2,
        NoTempFriendChat = 4,
        PetLevelUp = 5,
    }
}
