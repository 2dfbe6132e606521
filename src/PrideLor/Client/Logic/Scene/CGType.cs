/*
 * Numbers the CG kinds; Max is 4, one past SongZou.
 */
namespace PrideLor.Client.Logic.Scene
{
    /// <summary>
    /// CG类型
    /// </summary>
    public enum CGType
    {
        None = 0,
        XuYuanXing = 1,
        XinYuan = 2,
        SongZou = 3,
        Max = 4,
    }
}
