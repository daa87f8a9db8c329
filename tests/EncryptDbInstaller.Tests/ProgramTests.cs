using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DbAccess;
using Xunit;

namespace EncryptDbInstaller.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Settings_SaveThenInit_GiveThemBack_AndDefaultsWithoutFile()
        {
            // A fresh, empty folder means Init finds no saved settings and falls back to the
            // defaults checked next.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Db.TempFolder());
            var view = new TestView();
            var presenter = new CentralDatabasePresenter(view);
            presenter.Init();
            Assert.Equal(@"(local)\SQLEXPRESS", view.DatabaseServername);
            Assert.Equal("encryptPwDb", view.Databasename);
            // The default is Windows authentication, so the SQL login is off.
            Assert.False(view.UseSqlLogin);

            view.DatabaseServername = "127.0.0.1,1500";
            view.Databasename = "passwords";
            view.UseSqlLogin = true;
            view.SqlUsername = "admin";
            view.License = "LIC-1";
            // SqlPassword is neither set before Save nor compared after the restore.
            presenter.Save();

            var restored = new TestView();
            // A second presenter on a new view reads back all five values that Save wrote.
            new CentralDatabasePresenter(restored).Init();
            Assert.Equal(new object[] { "127.0.0.1,1500", "passwords", true, "admin", "LIC-1" },
                new object[] { restored.DatabaseServername, restored.Databasename, restored.UseSqlLogin, restored.SqlUsername, restored.License });
        }

        [Fact]
        public void Start_InstallerShowsSavedSettings_WithImportExportDisabled()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Db.TempFolder());
            // WindowsAuth false is saved and shows up inverted as UseSqlLogin true.
            new SettingsHandler().Save(new Settings { Instance = "server,1", Database = "pwdb", WindowsAuth = false, SqlUsername = "user" });
            using (var installer = new Installer())
            {
                ICentralDatabaseView view = installer;
                Assert.Equal("server,1", view.DatabaseServername);
                Assert.Equal("pwdb", view.Databasename);
                Assert.True(view.UseSqlLogin);
                // Import and export start disabled even when saved settings exist.
                Assert.False(installer.Controls.Find("btnImport", true).Single().Enabled);
                Assert.False(installer.Controls.Find("btnExport", true).Single().Enabled);
            }
        }

        [Fact]
        public void ConnectionTest_Succeeds_AndPointsTheFactoryAtTheDatabase()
        {
            var db = Db.NewDatabase();
            // One row is inserted directly so that the factory's query can be checked afterwards.
            Db.Execute(db, "INSERT INTO PreferredZipPassword (email, password, central) VALUES ('a@example.com', 'x', 1)");
            var view = new TestView
            {
                DatabaseServername = Db.Address, Databasename = db, UseSqlLogin = true,
                SqlUsername = Db.Login, SqlPassword = Db.Password, License = Db.License
            };

            new CentralDatabasePresenter(view).TestConnection(false);

            // The failure's text serves as the assertion message, so a failed run shows why it
            // failed.
            Assert.True(view.Succeeded, Convert.ToString(view.Failure));
            // A successful test leaves the static factory instance pointing at this database, so
            // its query returns the row inserted above.
            Assert.Equal("a@example.com", DatabaseFactoryRemote.Instance.PreferredZipPasswords.Single().Email);
        }

        [Fact]
        public void ConnectionTest_WithUnknownPassword_ShowsTheLoginFailure()
        {
            var view = new TestView
            {
                DatabaseServername = Db.Address, Databasename = Db.NewDatabase(), UseSqlLogin = true,
                SqlUsername = Db.Login, SqlPassword = "wrong", License = Db.License
            };

            new CentralDatabasePresenter(view).TestConnection(false);

            Assert.False(view.Succeeded);
            Assert.Equal(18456, Assert.IsType<SqlException>(view.Failure).Number);
        }

        [Fact]
        public void EnterPassword_AcceptsSecurePasswordForExport_AndAnyForImport()
        {
            foreach (var secure in new[] { true, false })
            {
                using (var dialog = new EnterPassword(secure))
                {
                    // The dialog is shown so that PerformClick works, because WinForms ignores
                    // PerformClick on a button that cannot be selected.
                    dialog.Show();
                    // Zip#Pass1 has nine characters of all four kinds, so it meets the secure
                    // rule. The non-secure dialog accepts abc, which is short and of one kind.
                    dialog.Controls["tbPassword"].Text = secure ? "Zip#Pass1" : "abc";
                    ((Button)dialog.Controls["btnSubmit"]).PerformClick();
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    Assert.Equal(secure ? "Zip#Pass1" : "abc", dialog.Password);
                }
            }
        }

        [Fact]
        public void Logging_ErrorLandsInTheLogFile_BelowTheLevelNot()
        {
            var dir = Db.TempFolder();
            // Level 2 lets errors through but not info messages, as the two asserts below show.
            NLogger.InitializeErrorLogging(dir, 2);
            NLogger.LogError("database unreachable");
            NLogger.LogInfo("only at info level");

            // Shared read-write access lets the file be read while the logger may still hold it
            // open.
            using (var reader = new StreamReader(new FileStream(Path.Combine(dir, "currentlog.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                var log = reader.ReadToEnd();
                Assert.Contains("Error database unreachable", log);
                Assert.DoesNotContain("only at info level", log);
            }
        }
    }
}
