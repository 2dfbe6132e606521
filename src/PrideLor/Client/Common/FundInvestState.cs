
/*
 * Byte-sized fund investment states, implicitly numbered 0, 1 and 2.
 */
namespace PrideLor.Client.Common
{
    public enum FundInvestState : byte
    {
        NotInvest,   
        HasInvestReward,   
        AlreadyInvest, 
    }
}
