/*
 * Plain settings record saved to disk; it holds a SQL username and license, but no password.
 */
namespace EncryptDbInstaller
{
    public class Settings
    {
        public string Instance { get; set; }
        public string Database { get; set; }
        public bool WindowsAuth { get; set; }
        public string SqlUsername { get; set; }
        public string License { get; set; }
    }
}
