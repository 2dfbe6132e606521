
/*
 * Contract for items that carry a card identified by a uint.
 */
namespace PrideLor.Client.Common
{
    public interface ICardFrameItemInfo
    {
        /// <summary>
        /// 名片ID
        /// </summary>
        uint CardId { get; }
    }

}
