using PrideLor.Client.Common;

namespace PrideLor.Client.Data.LWStar
{
    /// <summary>
    /// The keys of a privilege's OtherEffect table that LWStarLogic looks up. Event_IntensityType
    /// is the charm that a used privilege adds, the value LWStarLogic shows in its toast.
    /// </summary>
    public static class PrivilegeEffectType
    {
        public const byte Event_IntensityType = (byte)ELWStarEffectType.ELWStarEffectType_AddCharm;
    }
}
