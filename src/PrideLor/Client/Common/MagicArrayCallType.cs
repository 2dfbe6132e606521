
/*
 * Byte-sized call modes. The values 0 and 1 are not the call counts.
 */
namespace PrideLor.Client.Common
{
    public enum MagicArrayCallType :byte
    {
        CallOnce,
        CallTenTimes,
    }
}
