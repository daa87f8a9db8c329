/*
 * Declares what the installer's central-database form offers: connection fields, SQL or Windows
 * login choice, license, import options, and calls to show a wait dialog and the outcome of a
 * database test.
 */
using System;

namespace EncryptDbInstaller
{
    public interface ICentralDatabaseView
    {
        string DatabaseServername { get; set; }
        string Databasename { get; set; }
        string SqlUsername { get; set; }
        string SqlPassword { get; set; }
        bool UseSqlLogin { get; set; }
        string License { get; set; }
        bool DeletePaswordsBeforeImport { get; set; }
        bool OverwriteExistingPasswords { get; set; }
        void ShowPleaseWait();
        void ClosePleaseWait();
        void ShowTestDatabaseSuccess();
        void ShowTestDatabaseFailed(Exception exception);
        void ShowTestDatabaseLicenseWrong(Exception exception);
    }
}
