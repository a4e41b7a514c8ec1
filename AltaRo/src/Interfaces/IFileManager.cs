/*
 * Platform contract for opening a file, either by URL and name or by URL alone.
 */
namespace AltaRo.Interfaces
{
    public interface IFileManager
    {
        void DeviceOpenFile(string url, string name);

        void OpenFile(string fileUrl);
    }
}
