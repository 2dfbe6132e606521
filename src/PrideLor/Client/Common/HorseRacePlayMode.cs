
/*
 * Byte-sized horse race play modes: Common 0 and Insert 1.
 */
namespace PrideLor.Client.Common
{
    public enum HorseRacePlayMode : byte
    {
        Common,     
        Insert,     
    }
}
