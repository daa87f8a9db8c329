/*
 * Builds and caches a shared DbContext for a SQL Server database, and can also hand out separate
 * contexts. Init stores server, database and login settings and drops any cached context. The
 * Instance property then lazily builds a context from those settings on first use.
 * CreateConnectionString chooses SQL login or Windows integrated security, and
 * CreateDatabaseContext pairs that string with the SQL Server backend below and a fresh mapping
 * source. All state is static, so every caller shares one context until Init or Dispose clears it.
 */
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;

namespace DbAccess
{
    public static class DatabaseFactoryRemote
    {
        #region MsSql

        /// <summary>
        /// Used when useSql is false, so only server and database are filled in and the current
        /// Windows identity logs in.
        /// </summary>
        private static string RemoteConnectionString = @"data source={0};initial catalog={1};integrated security=True";
        private static string RemoteConnectionStringUserPw = @"Server={0};Database={1};User Id={2};Password={3};";
        
        #endregion

        #region Instance

        static string _server = null;
        static string _db = null;
        static bool _useSqlLogin;
        static string _username = null;
        static string _password = null;
        static DbContext _dbContext;
        /// <summary>
        /// Builds the context on first read from the settings stored by Init, so Init should run
        /// first; later reads return the same cached object.
        /// </summary>
        public static DbContext Instance
        {
            get { return _dbContext ?? (_dbContext = CreateDatabaseContext(CreateConnectionString(_server, _db, _useSqlLogin, _username, _password))); }
        }

        /// <summary>
        /// For example, useSql true with "srv", "app", "u", "p" gives "Server=srv;Database=app;User
        /// Id=u;Password=p;". Credentials go in as given.
        /// </summary>
        public static string CreateConnectionString(string server, string db, bool useSql, string username,
                                                    string password)
        {
            string connectionString;
            if (useSql)
                connectionString = string.Format(RemoteConnectionStringUserPw, server, db, username, password);
            else
                connectionString = string.Format(RemoteConnectionString, server, db);
            return connectionString;
        }

        private static DbContext CreateDatabaseContext(string remoteConnectionString)
        {
            return new DbContext(remoteConnectionString,
                                 GetBackendConfiguration(),
                                 new DbContextMetadataSource());
        }

        /// <summary>
        /// Disposing the cached context here makes the next Instance read rebuild it with the new
        /// settings, rather than keep the old connection.
        /// </summary>
        public static void Init(string server, string db, bool useSqlLogin, string username, string password)
        {
            if (_dbContext != null)
            {
                _dbContext.Dispose();
                _dbContext = null;
            }

            _server = server;
            _db = db;
            _useSqlLogin = useSqlLogin;
            _username = username;
            _password = password;
        } 

        #endregion

        public static void Dispose()
        {
            if (_dbContext != null)
            {
                _dbContext.Dispose();
                _dbContext = null;
            }
        }

        /// <summary>
        /// Reloads the loaded PreferredZipPassword objects in the cached context using
        /// PreserveChanges mode; it does nothing before the first Instance read.
        /// </summary>
        public static void Refresh()
        {
            if (_dbContext != null)
            {
                _dbContext.Refresh(RefreshMode.PreserveChanges, _dbContext.PreferredZipPasswords);
            }
        }

        /// <summary>
        /// Returns a new uncached context that the caller owns and must dispose; Instance and Init
        /// do not track it.
        /// </summary>
        public static DbContext GetNewDbContext(string server, string db, bool useSqlLogin, string username, string password)
        {
            return CreateDatabaseContext(CreateConnectionString(server, db, useSqlLogin, username, password));
        }

        public static DbContext GetNewDbContext()
        {
            return CreateDatabaseContext(CreateConnectionString(_server, _db, _useSqlLogin, _username, _password));
        }

        /// <summary>
        /// This SQL Server configuration is passed to DbContext explicitly, in place of the SQLite
        /// one DbContext builds by default.
        /// </summary>
        public static BackendConfiguration GetBackendConfiguration()
        {
            BackendConfiguration backend = new BackendConfiguration();
            backend.Backend = "MsSql";
            backend.ProviderName = "System.Data.SqlClient";
            return backend;
        }
    }
}
