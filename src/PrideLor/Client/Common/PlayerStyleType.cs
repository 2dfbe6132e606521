
/*
 * Byte-sized player style kinds, None 0 through WeddingShoot 26, with no Max member. All values
 * are implicit, so inserting a member renumbers every later one.
 */
namespace PrideLor.Client.Common
{
    public enum PlayerStyleType : byte
    {
        None,
        World,
        Room,
        Stage,
        Guide,
        WeddingOut,
        WeddingIn,
        Amusement,
        Encounter,
        Create,
        CeremonyOut,
        CeremonyIn,
        Handbook,
        BigMamaPlayer,
        BigMamaNpc,
        Transform,
        StarShowHeadline,
        StarShowAgent,
        Interaction,
        Novice,
        Review,
        PickUpItem,  //神秘之门关卡
        Divorce,
        Studio,
        Child,
        BattleField,
        WeddingShoot,
    }
}
