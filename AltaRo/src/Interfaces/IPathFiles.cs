/*
 * Platform contract that supplies the app's root folder path and image folder path.
 */
namespace AltaRo.Interfaces
{
    public interface IPathFiles
  {
    string GetAppRootFolder ();
    string GetAppFolderImage ();
  }
}
