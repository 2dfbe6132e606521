/*
 * Parameterless, void callback type for signalling that a toast has finished.
 */
namespace PrideLor.Client.Common
{
    public delegate void OnFinishToast();
}
