
/*
 * Byte-sized origin of an LBS info request, either 0 or 1.
 */
namespace PrideLor.Client.Common
{
    public enum LBSGetInfoType : byte
    {
        WorldUI_EnterMap = 0,       //世界地图上发起 
        FriendUI_GetNearby = 1,     //用户界面发起
    }
}
