
/*
 * Sign-in reward kinds and states. Their None values are 4 and 9, so the defaults are Money and
 * NeedSign.
 */
namespace PrideLor.Client.Common
{
    public enum SigninRewardType : byte
    {
        Money,
        BindCoin,
        Cloth,
        Prop,
        None = 4,
        Error = 5,
    }

    public enum SigninState : byte
    {
        NeedSign,
        FullSign,
        PartSign,
        NotYet,
        None = 9
    }
}
