
/*
 * Byte-sized pickup results: Success is 0, and the other two results are 1 and 2.
 */
namespace PrideLor.Client.Common
{
    public enum PickUpItemState : byte
    {
        Success,                 //道具领取成功
        Invalid,               //道具已失效
        HasPickedUp,               //该道具已被领取
    }
}
