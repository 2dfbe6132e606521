namespace PrideLor.Client.Logic.Rank
{
    /// <summary>
    /// Implicit values from 0; weekly rankings follow the all-time ones, so order matters if values
    /// are exchanged.
    /// </summary>
    public enum RankingType:byte
    {
        ShopaHolic,     //败家排行榜
        TrumpetKing,    //喇叭排行榜
        UpgradeTopMan,  //升级排行榜
        HonorDance,     //荣耀舞步排行
        StarCouple,     //前三名情侣
        Collector,      //收藏排行榜
        ShiningStar,    //闪光排行榜
        MedalPoints,    //勋章点数排行
        CollectorWeek,  //周收藏排行榜
        ShiningStarWeek,//周炫风排行榜
        MedalPointsWeek,//周勋章排行榜
    }
}
