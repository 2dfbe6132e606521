/*
 * Byte result codes for friend-recommendation requests; Success is zero by implicit numbering.
 */
namespace PrideLor.Client.Network.Friend
{
	//推荐好友
    public enum RecommendFriendsError : byte
	{
		RecommendFriendsError_Success,     // 成功
		RecommendFriendsError_InCD,        // 冷却中
		RecommendFriendsError_InvalidType, // 不支持的推荐类型
		RecommendFriendsError_NotReset,    // 还没有推荐过
	};
}
