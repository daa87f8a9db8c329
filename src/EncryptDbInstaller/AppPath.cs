/*
 * Builds the application's file locations under the roaming application data folder: a vendor
 * folder, with the settings file and log folder inside an installer subfolder.
 */
using System;
using System.IO;

namespace EncryptDbInstaller
{
    public class AppPath
    {
        public static string GetSettingsPath()
        {
            return Path.Combine(GetApplicationDataPath(), "IS-FOX Encrypt Installer\\settings.xml");
        }

        public static string GetApplicationDataPath()
        {      
            // The vendor folder is appended by string concatenation with a backslash rather than
            // through Path.Combine.
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Example-Vendor";
        }

        public static string GetLoggingPath()
        {
            return Path.Combine(GetApplicationDataPath(), "IS-FOX Encrypt Installer\\Logs");
        }
    }
}
