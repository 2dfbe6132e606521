/*
 * Lists the byte-sized results of filling a puzzle piece.
 */
namespace PrideLor.Client.Logic.Puzzle
{
    public enum EFillPuzzleError : byte
    {
        /// <summary>
        /// Success is 0, so any nonzero value is a failure, up to eFillPuzzleError_HasFill at 6.
        /// </summary>
        eFillPuzzleError_Success,
        eFillPuzzleError_NotOpen,					// 碎片活动未开启
        eFillPuzzleError_NotConfig,				    // 碎片配置有误
        eFillPuzzleError_NotBegin,				    // 碎片活动尚未开始
        eFillPuzzleError_Close,				    // 碎片活动遭遇闭门羹
        eFillPuzzleError_NotItem,					// 合成所需碎片物品不足
        eFillPuzzleError_HasFill,					// 本身已经有这个碎片了
    }
}
