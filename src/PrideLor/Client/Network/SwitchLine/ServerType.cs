/*
 * Server line types for line switching; zero marks an invalid type.
 */
namespace PrideLor.Client.Network.SwitchLine
{
    public enum ServerType : byte
    {
        Invalid=0,
        New = 1,
        All = 2,
    }
}
