
/*
 * Byte-sized member list views, Normal 0 to Score 2, with Max 3.
 */
namespace PrideLor.Client.Common
{
    public enum MemberListType : byte
    {
        Normal,  
        OffLine,     
        Score,   
        Max,
    }
}
