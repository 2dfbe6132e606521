/*
 * Byte stages of the show event in numeric order: none, sign-up, preparing, entering, fighting,
 * end.
 */
namespace PrideLor.Client.Common
{
    public enum ETShowState : byte
    {
        ETShowState_None = 0,
        ETShowState_SigningUp = 1,
        ETShowState_Preparing = 2,
        ETShowState_Entering = 3,
        ETShowState_Fighting = 4,
        ETShowState_End = 5,
    }
}
