/*
 * Two modes: a messenger either requires a listener or does not.
 */
namespace PrideLor.Client.Common.Messengers
{
    public enum MessengerMode : byte
    {
        DONT_REQUIRE_LISTENER,
        REQUIRE_LISTENER
    }
}
