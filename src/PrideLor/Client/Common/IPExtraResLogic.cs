/*
 * Contract for checking, sizing and downloading extra resources by version.
 */
namespace PrideLor.Client.Common
{
    public interface IPExtraResLogic
    {
        string GetLastestVersion();
        bool HasNewExtra();
        void DownloadExtra();
        string GetSize();
    }
}
