
/*
 * Byte-sized invite destinations: Room 0, Studio 1, Wait 2.
 */
namespace PrideLor.Client.Common
{
    public enum InviteeType : byte
    {

        Room,             //只能邀请到普通棋牌室
        Studio,           //某些服务器直接邀请到工作室
        Wait,
    }
}
