
/*
 * Byte-sized reasons a pose fails, implicitly numbered 0 through 4.
 */
namespace PrideLor.Client.Common
{
    public enum GroupAmusePosedFail : byte
    {
        UsingNonePose,   
        NotInRoom,   
        UsingLockedPose, 
        UsingSamePose,   
        Busyness,    
    }
}
