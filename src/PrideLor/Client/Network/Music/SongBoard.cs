/*
 * Song board ids; None and Max bracket the real boards.
 */
namespace PrideLor.Client.Network.Music
{
    //歌曲推荐榜单
    public enum SongBoard : byte
    {
        None,
        Hot, //热门榜单
        New, //新歌榜单
        Max
    }
}
