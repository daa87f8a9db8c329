/*
 * Persists the installer settings as serialized text at the path given by AppPath.GetSettingsPath.
 * Save creates the target directory first if it is missing. Load returns defaults instead when the
 * directory or the file does not exist: a local SQLEXPRESS instance, the encryptPwDb database and
 * Windows authentication.
 */
using System.IO;
using ElreBex.Shared.Data;

namespace EncryptDbInstaller
{
    public class SettingsHandler
    {
        public void Save(Settings settings)
        {
            var fileName = AppPath.GetSettingsPath();

            //write to file
            var dir = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            var serialized = SerializationUtils.SerializeObject(settings);
            // Overwrites any previous settings file completely.
            File.WriteAllText(fileName, serialized);
        }

        public Settings Load()
        {
            var fileName = AppPath.GetSettingsPath();
            var dir = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(dir) || !File.Exists(fileName))
            {
                return new Settings
                {
                    Instance = @"(local)\SQLEXPRESS",
                    Database = "encryptPwDb",
                    WindowsAuth = true
                };
            }
            // A file that exists but cannot be deserialized is not caught here.
            var deserialized = SerializationUtils.DeserializeObject<Settings>(File.ReadAllText(fileName));
            return deserialized;
        }
    }
}
