/*
 * Connects a central-database view to saved settings and tests the entered connection on a
 * BackgroundWorker while a modal wait box is shown. The worker opens a database context, reads the
 * stored passwords using the license as key material, and checks for db_owner or sysadmin rights.
 * If it fails, it inspects the schema and offers to create the missing table or column. The
 * completion handler closes the wait box, reports the outcome, and on success initializes
 * DatabaseFactoryRemote with the tested values. _onCloseButton carries state from TestConnection
 * to that handler.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using DbAccess;
using ElreBex.Shared.Security;

namespace EncryptDbInstaller
{
    public class CentralDatabasePresenter
    {
        #region Fields

        /// <summary>
        /// When true, a successful test shows no success message, but DatabaseFactoryRemote is
        /// still initialized.
        /// </summary>
        private bool _onCloseButton;
        private ICentralDatabaseView _view;
        private SettingsHandler _settingsHandler;

        #endregion

        #region Constructor

        public CentralDatabasePresenter(ICentralDatabaseView view)
        {
            _view = view;
            _settingsHandler = new SettingsHandler();
        }

        #endregion

        #region Methods
        public void TestConnection(bool onCloseButton)
        {
            _onCloseButton = onCloseButton;
            // The using block only ends when ShowPleaseWait returns, which for a modal box is
            // after bw_RunWorkerCompleted closes it. The worker has finished by then.
            using (var bw = new System.ComponentModel.BackgroundWorker())
            {
                bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWork);
                bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
                // BackgroundWorker captures the current synchronization context, so installing a
                // WinForms context here makes RunWorkerCompleted run on the UI thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // Start the worker once the modal wait box runs, so that its questions open above it (Mono disables all earlier forms).
                EventHandler start = null;
                // The handler removes itself on its first call, because Idle fires repeatedly and
                // the worker may only be started once. start is declared as null first so that the
                // lambda can refer to itself.
                start = (sender, e) => { Application.Idle -= start; bw.RunWorkerAsync(); };
                Application.Idle += start;
                _view.ShowPleaseWait();
            }
        }

        /// <summary>
        /// The SQL password is neither loaded nor saved. Both import flags are reset to false every
        /// time the view is initialized.
        /// </summary>
        internal void Init()
        {
            Settings settings = _settingsHandler.Load();
            _view.DatabaseServername = settings.Instance;
            _view.Databasename = settings.Database;
            _view.UseSqlLogin = !settings.WindowsAuth;
            _view.SqlUsername = settings.SqlUsername;
            _view.License = settings.License;
            _view.OverwriteExistingPasswords = false;
            _view.DeletePaswordsBeforeImport = false;
        }

        void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            _view.ClosePleaseWait();
            // e.Error is set when an exception escapes bw_DoWork, for example when the repair
            // connection fails to open. Wrapping it in a result lets that case follow the normal
            // failure path.
            var result = e.Error != null ? new SynchronizePasswortResult { Exception = e.Error } : e.Result as SynchronizePasswortResult;
            if (result.Success)
            {
                if (!_onCloseButton)
                {
                    _view.ShowTestDatabaseSuccess();
                }
                // The factory is initialized from the view's current values, which are the same
                // ones the worker just tested.
                DatabaseFactoryRemote.Init(_view.DatabaseServername, _view.Databasename, _view.UseSqlLogin, _view.SqlUsername, _view.SqlPassword);
            }
            else if (!result.ExceptionHandled)
            {
                NLogger.LogError(result.Exception.ToString());
                // Decryption errors point to a wrong license, so the dedicated message receives
                // the underlying cause.
                if (result.Exception is PasswordDecryptException)
                {
                    _view.ShowTestDatabaseLicenseWrong(result.Exception.InnerException);
                }
                else 
                {
                    _view.ShowTestDatabaseFailed(result.Exception);                    
                }
            }         
        }

        /// <summary>
        /// Runs on the worker thread and reads the view's properties from there. Every path either
        /// sets e.Result or lets an exception escape to e.Error.
        /// </summary>
        private void bw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try 
            {
                using (var ctx = DatabaseFactoryRemote.GetNewDbContext(_view.DatabaseServername, _view.Databasename, _view.UseSqlLogin, _view.SqlUsername, _view.SqlPassword))
                {                    
                    // The license is the key material for PasswordContainer. GetAllEncrypted below
                    // acts only as a read-access probe, and any failure goes to the outer catches.
                    var preferredPasswordRepository = new PreferredPasswordRepository(ctx, new AesEncryptionClass(), new PasswordContainer(new ShaHashing(), _view.License), _view.DeletePaswordsBeforeImport, _view.OverwriteExistingPasswords);

                    // Test access rights:
                    preferredPasswordRepository.GetAllEncrypted();

                    // Test if user has "db_owner" rights:
                    try
                    {
                        // Returns 0 when the user is db_owner or sysadmin and 1 otherwise, so any
                        // non-zero result means the user lacks the needed rights.
                        const string dbQuery = @"IF IS_ROLEMEMBER('db_owner') = 1 OR IS_SRVROLEMEMBER('sysadmin') = 1 
                                                    SELECT 0
                                                ELSE 
                                                    SELECT 1";
                        var result = ctx.ExecuteScalar<int>(dbQuery);
                        if (result != 0)
                        {
                            // This box is shown from the worker thread while the modal wait box is
                            // open, which is why the worker starts only after that box is running.
                            MessageBox.Show("User has no rights to read/write to database. Please check if the user is 'db_owner'", "IS-FOX Encrypt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.Result = new SynchronizePasswortResult()
                            {
                                Success = false,
                                ExceptionHandled = true
                            };
                            // Marked as handled so that the completion handler does not show a
                            // second error.
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Here the exception stays unhandled in the result, so after this box the
                        // completion handler also logs it and shows the failure.
                        MessageBox.Show("User has no rights to read/write to database. Please check if the user is 'db_owner'", "IS-FOX Encrypt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        e.Result = new SynchronizePasswortResult()
                        {
                            Success = false,
                            Exception = ex
                        };
                        return;
                    }                    
                }

                // Success is only reached once both probes have passed and the context has been
                // disposed.
                e.Result = new SynchronizePasswortResult
                {
                    Success = true
                };
                
            }
            catch (PasswordDecryptException ex)
            {
                // Caught before the general handler so that decryption errors never trigger the
                // schema checks.
                e.Result = new SynchronizePasswortResult
                {
                    Success = false,
                    Exception = ex
                };
            }
            catch (Exception ex)
            {
                // Any other error is treated as a possible schema problem, and this flag records
                // whether a repair was performed.
                bool handledTableDescriptionException = false;              

                // A plain connection is opened because the context is already disposed. If Open
                // throws, the exception leaves bw_DoWork and arrives as e.Error.
                using (var con = new SqlConnection(DatabaseFactoryRemote.CreateConnectionString(_view.DatabaseServername , _view.Databasename, _view.UseSqlLogin, _view.SqlUsername, _view.SqlPassword)))
                {
                    con.Open();

                    // Test if table exists:
                    using (var cmd = new SqlCommand(@"IF (NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = 'dbo' 
                                             AND  TABLE_NAME = 'PreferredZipPassword'))
                                                SELECT 1
                                             ELSE
                                                SELECT 0", con))
                    {
                        // The query returns 1 when the table is missing. The cast assumes an int
                        // scalar.
                        var valueExists = cmd.ExecuteScalar();

                        // Because of short-circuit evaluation, the question is only asked when the
                        // table is missing, and the table is only created when the user answers
                        // Yes.
                        if ((int) valueExists != 0 && MessageBox.Show("Database is missing a table." + Environment.NewLine + "Create needed table?", "IS-FOX Encrypt", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            // The new table already includes the creator column, so the column
                            // check below becomes unnecessary.
                            using (var create = new SqlCommand(@"CREATE TABLE
                            [dbo].[PreferredZipPassword](
                            [email] [varchar](512) NOT NULL,
                            [password] [varchar](50) NULL,
                            [creator] [varchar](50) NULL,
                            [central] [bit] NOT NULL
                            ) ON [PRIMARY]", con))
                            {
                                create.ExecuteNonQuery();
                                handledTableDescriptionException = true;
                            }
                           
                        }
                    }

                    // Test if table contains column:
                    if (!handledTableDescriptionException)
                    {
                        // COL_LENGTH is NULL when the column or the table is missing, so the query
                        // returns 1 in either case.
                        using (
                            var cmd =
                                new SqlCommand(
                                    @"IF COL_LENGTH('dbo.PreferredZipPassword', 'creator') IS NULL
                                                        SELECT 1
                                                    ELSE
                                                        SELECT 0", con))
                        {
                            var valueMissing = cmd.ExecuteScalar();

                            if ((int) valueMissing != 0 &&
                                MessageBox.Show(
                                    "Database is missing a column." + Environment.NewLine +
                                    "Do you want to update your database?", "IS-FOX Encrypt",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)

                            {
                                //  Update: Add missing column
                                new SqlCommand("ALTER TABLE PreferredZipPassword ADD creator varchar(50) NULL", con).
                                    ExecuteNonQuery();
                                handledTableDescriptionException = true;
                            }
                        }
                    }

                }

                // If nothing was repaired, the original exception is reported. After a repair,
                // Success stays false and the user must rerun the test, because the changed schema
                // has not been tested yet.
                if (!handledTableDescriptionException)
                {
                    e.Result = new SynchronizePasswortResult()
                    {
                        Success = false,
                        Exception = ex
                    };
                }
                else
                {
                    MessageBox.Show("All Errors handled. Please run the test again.", "IS-FOX Encrypt",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    e.Result = new SynchronizePasswortResult()
                    {
                        Success = false,
                        ExceptionHandled = true
                    };
                }
            }
        }

        /// <summary>
        /// Writes the view back to settings: WindowsAuth is the inverse of UseSqlLogin, and neither
        /// the SQL password nor the import flags are stored.
        /// </summary>
        internal void Save()
        {
            var settings = new Settings
            {
                Instance = _view.DatabaseServername,
                Database = _view.Databasename,
                License = _view.License,
                SqlUsername = _view.SqlUsername,
                WindowsAuth = !_view.UseSqlLogin
            };

            _settingsHandler.Save(settings);
        }

        #endregion
    }
}
