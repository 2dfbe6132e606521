
/*
 * Byte-sized lantern mall guide steps, None 0 through BackToRoom 7, then Max 8.
 */
namespace PrideLor.Client.Common
{
    public enum LanternMallGuideStep : byte
    {
        None,
         MallMedal,
         FirstItem,
         Exchage,
         ExchageIntro, 
            ExchageBack, 
            SecondItem,
         BackToRoom,
        Max
    }
}
