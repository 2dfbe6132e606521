/*
 * Information-center message categories and lookup result codes; MAX equals the count of
 * categories, two.
 */
namespace PrideLor.Client.Network.MsgBox
{
    public enum MsgInfoType : byte
    {
        News,    // 资讯
        Sns,     // 活动
        MAX,
    };

    //信息中心返回
    public enum EInfoCenterErr : byte
    {
        EInfoCenter_OK,			//成功
        EInfoCenter_MissID,		//没有此ID
    }
}
