
/*
 * Byte-sized guide steps: None 0, four steps 1 to 4, and Max 5.
 */
namespace PrideLor.Client.Common
{
    public enum MagicArrayGuideStep :byte
    {
        None = 0,
        ClickMBindBtn,
        CallOnce,
        GetReward,
        GoBack,
        Max
    }
}
