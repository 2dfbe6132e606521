/*
 * Device invite targets: None, All, SameSex or DiffSex, stored as bytes.
 */
namespace PrideLor.Client.Logic.Amusement
{
    public enum DeviceInviteType : byte
    {
        None,
        All,
        SameSex,
        DiffSex
    }
}
