/*
 * Parameterless, void callback type for signalling that tips have finished.
 */
namespace PrideLor.Client.Common
{
    public delegate void OnFinishTips();
}
