/*
 * Byte-sized physics owner kinds, Player 0 through NormalPlayer 7, with no None value.
 */
namespace PrideLor.Client.Common
{
    public enum PhysicsType : byte
    {
        Player,
        NPCMinister,
        NPCGuide,
        NPCDancePartner,
        NPCLantern,
        NPCBigMama,
        Medium,
        NormalPlayer,
    }
}
