
/*
 * Byte-sized horse race skins: Common 0, Love 1, Shout 2.
 */
namespace PrideLor.Client.Common
{
    public enum HorseRaceSkin : byte
    {
        Common, 
        Love,   
        Shout,  
    }
}
