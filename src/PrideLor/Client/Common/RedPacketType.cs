
/*
 * Byte-sized red packet kinds: None 0, Heroic kinds 1–3, Blessing kinds 4–5.
 */
namespace PrideLor.Client.Common
{
    public enum RedPacketType : byte
    {
        None,  
        HeroicWord, //功勋红包：指定词
        HeroicLucky,
        HeroicFriend,
        BlessingWord,   //祝福红包：指定词
        BlessingLucky,
    }
}
