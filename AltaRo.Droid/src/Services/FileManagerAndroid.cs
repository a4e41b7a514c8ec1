/*
 * Downloads a file over HTTP into the app's personal folder under the given name, blocking until
 * the download finishes. It then asks the system, through the Xamarin.Essentials Launcher, to open
 * the file with a suitable app.
 */
using AltaRo.Droid.Services;
using AltaRo.Interfaces;
using System;
using System.IO;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileManagerAndroid))]
namespace AltaRo.Droid.Services
{
    public class FileManagerAndroid : IFileManager
    {
        public void DeviceOpenFile(string url, string name)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), name);
            using (var client = new HttpClient())
            {
                // An existing file with the same name is overwritten.
                File.WriteAllBytes(path, client.GetByteArrayAsync(url).Result);
            }
            OpenFile(path);
        }

        public void OpenFile(string fileUrl)
        {
            Launcher.OpenAsync(new OpenFileRequest { File = new ReadOnlyFile(fileUrl) });
        }
    }
}
