/*
 * Byte labels for a buff's source and its effect kind, each with None = 0 unset.
 */
namespace PrideLor.Client.Logic.PlayerBuff
{
    public enum BuffSrcType : byte
    {
        None = 0,
        Gene = 1,
        VIP = 2,
        Activity = 3,
    }

    public enum BuffType : byte
    {
        None = 0,
        Exp = 1,
        Transform = 2,
        Other = 3,
    }
}
