using System;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DbAccess;
using ElreBex.Shared.Security;
using Rebex.IO.Compression;
using SqlServerStandIn;
using Xunit;

// The tests share static state of the program (DatabaseFactoryRemote, NLogger, the settings folder).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EncryptDbInstaller.Tests
{
    /// <summary>The SQL Server stand-in on a free port with a temporary data folder, started once for all tests.</summary>
    internal static class Db
    {
        public const string Login = "sa";
        public const string Password = "Test#Pass1";
        /// <summary>
        /// Repositories hash this to get the password key, and RepositoryTests decrypt with the
        /// same hash.
        /// </summary>
        public const string License = "TEST-LICENSE";

        /// <summary>
        /// Runs when Db's static fields are initialised, before the first use of Server. One
        /// instance serves all tests.
        /// </summary>
        private static readonly TdsServer Server = Start();

        public static string Address
        {
            // Host and port are joined by a comma, as SQL Server connection strings expect.
            get { return "127.0.0.1," + Server.Port; }
        }

        private static TdsServer Start()
        {
            var server = new TdsServer(0, TempFolder(), Login, Password);
            server.Start();
            // Stops the server when the test process ends.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => server.Stop();
            return server;
        }

        public static string TempFolder()
        {
            // The 32-character GUID without hyphens makes every call return a new, empty folder.
            var path = Path.Combine(Path.GetTempPath(), "encryptdb-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>A new database with the table that the connection test creates.</summary>
        public static string NewDatabase()
        {
            // A unique name per call keeps tests from seeing each other's rows.
            var name = "db" + Guid.NewGuid().ToString("N");
            Execute(name, @"CREATE TABLE [dbo].[PreferredZipPassword]([email] [varchar](512) NOT NULL, [password] [varchar](50) NULL,
                            [creator] [varchar](50) NULL, [central] [bit] NOT NULL) ON [PRIMARY]");
            return name;
        }

        public static object Execute(string db, string sql)
        {
            using (var con = new SqlConnection(DatabaseFactoryRemote.CreateConnectionString(Address, db, true, Login, Password)))
            {
                con.Open();
                // ExecuteScalar returns the first column of the first row, or null when there is
                // none, so the same helper serves both inserts and queries.
                return new SqlCommand(sql, con).ExecuteScalar();
            }
        }

        public static DbContext Context(string db)
        {
            return DatabaseFactoryRemote.GetNewDbContext(Address, db, true, Login, Password);
        }

        public static PreferredPasswordRepository Repository(DbContext ctx, string license = License, bool clear = false, bool overwrite = false)
        {
            // clear and overwrite are passed through as given, and the key comes from the license
            // hashed with ShaHashing.
            return new PreferredPasswordRepository(ctx, new AesEncryptionClass(), new PasswordContainer(new ShaHashing(), license), clear, overwrite);
        }

        public static string Zip(string password, string comment, string entry = "PasswordManager")
        {
            var path = Path.Combine(TempFolder(), "test.zip");
            using (var zip = new ZipArchive(path, ArchiveOpenMode.Create))
            using (var data = "<data/>".GenerateZipStreamFromString())
            {
                // A null password leaves the entry unencrypted. The stub applies the password and
                // AES-256 inside AddFile, so both must be set before that call.
                if (password != null)
                {
                    zip.Password = password;
                    zip.EncryptionAlgorithm = EncryptionAlgorithm.Aes256;
                }
                // IsValidEncryptDb checks this comment, so any other comment makes the file
                // invalid.
                zip.Comment = comment;
                zip.AddFile(data, entry);
                // Save writes to the path given at creation. AddFile has already copied the
                // stream, so disposing it afterwards does not matter.
                zip.Save();
            }
            return path;
        }
    }

    /// <summary>The presenter's view; ShowPleaseWait pumps messages and raises Idle until ClosePleaseWait, as the modal PleaseWait does.</summary>
    internal class TestView : ICentralDatabaseView
    {
        /// <summary>
        /// True while ShowPleaseWait loops; ClosePleaseWait clears it.
        /// </summary>
        private bool _waiting;

        public string DatabaseServername { get; set; }
        public string Databasename { get; set; }
        public string SqlUsername { get; set; }
        public string SqlPassword { get; set; }
        public bool UseSqlLogin { get; set; }
        public string License { get; set; }
        public bool DeletePaswordsBeforeImport { get; set; }
        public bool OverwriteExistingPasswords { get; set; }
        public bool Succeeded { get; private set; }
        public Exception Failure { get; private set; }

        public void ShowPleaseWait()
        {
            _waiting = true;
            // A 30-second cap ends the wait even if ClosePleaseWait is never called, so a stuck
            // test fails instead of blocking.
            var until = DateTime.Now.AddSeconds(30);
            while (_waiting && DateTime.Now < until)
            {
                // Raising Idle and pumping messages lets work queued on the UI thread run while
                // this method blocks, as it would under a modal dialog.
                Application.RaiseIdle(EventArgs.Empty);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void ClosePleaseWait()
        {
            _waiting = false;
        }

        public void ShowTestDatabaseSuccess()
        {
            // Set only here, so both failure methods leave it false.
            Succeeded = true;
        }

        public void ShowTestDatabaseFailed(Exception exception)
        {
            Failure = exception;
        }

        public void ShowTestDatabaseLicenseWrong(Exception exception)
        {
            // A wrong license is recorded in the same Failure property as any other failure.
            Failure = exception;
        }
    }
}
