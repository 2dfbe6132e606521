
/*
 * Byte-sized reward tabs: None 0, Shortlisted 1, Fans 2, Max 3.
 */
namespace PrideLor.Client.Common
{
    public enum RewardTabType : byte
    {
        None,
        Shortlisted,//入围用户
        Fans,//粉丝
        Max
    }
}
