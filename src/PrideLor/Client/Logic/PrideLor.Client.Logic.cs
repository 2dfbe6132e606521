/*
 * Scene kinds numbered from None 0 to ChildCG 10, stored in a byte.
 */
namespace PrideLor.Client.Logic
{
    public enum ScenceType : byte
    {
        None,
        CeremonyOut_Scene,
        CeremonyIn_Scene,
        Fairy_Scene,
        StarShow_Scene,
        CatWalkPK,
        Room_Scene,
        Novice,
        LWStarHall,
        LWStarPKScene,
        ChildCG
    }
}
