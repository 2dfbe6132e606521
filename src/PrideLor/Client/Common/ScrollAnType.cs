
/*
 * Int-backed ScrollAn kinds: None -1, then Default 0, Admin 1, Player 2.
 */
namespace PrideLor.Client.Common
{
    public enum ScrollAnType
    {
        None =-1,
        Default,
        Admin,
        Player,
    }
}
