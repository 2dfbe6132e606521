namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// 保留序号，以确保服务器与客户端的对应关系
    /// </summary>
    public enum TipMsgType : byte
    {
        SelfWeddingAlert = 0,               // 自己结婚提示
        FriendWeddingAlert = 1,             // 好友结婚提示
        AuctionBidNotice = 2,               // 竞拍提示
        DanceGroupInvitationAlert = 3,      // 舞团邀请提示
        CeremonyNotice = 4,                  //大喜之日,仪式开启先关定义
        QuotaExtraReward = 5,               // 配额奖励提示
    }
}
