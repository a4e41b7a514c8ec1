/*
 * Supplies platform paths: the SQLite database file AltaRo.db3 in the app's personal folder, and
 * the system temp folder.
 */
using AltaRo.Droid.Services;
using AltaRo.Interfaces;
using System;
using System.IO;
using Xamarin.Forms;

[assembly: Dependency(typeof(GetPathAndroid))]
namespace AltaRo.Droid.Services
{
    public class GetPathAndroid : IGetPath
    {
        public string getAppPathDb()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "AltaRo.db3");
        }

        public string GetTempPath()
        {
            return Path.GetTempPath();
        }
    }
}
