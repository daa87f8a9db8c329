using System.Linq;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;

namespace DbAccess
{
	/// <summary>
	///Represents the domain context.
	/// </summary>
    public class DbContext : OpenAccessContext, IDbContextUnitOfWork, IUnitOfWork
    {
        /// <summary>
        /// The parameterless constructor and the BackendConfiguration constructor pass this name
        /// instead of a full connection string.
        /// </summary>
        private static string connectionStringName = @"OutlookConnection";
        /// <summary>
        /// A single instance shared by every constructor that does not receive its own
        /// configuration.
        /// </summary>
        private static BackendConfiguration backend = GetBackendConfiguration();
        private static MetadataSource metadataSource = new DbContextMetadataSource();

        /// <summary>
        /// Initializes a new <see cref="DbContext"/> instance.
        /// </summary>
        public DbContext()
            : base(connectionStringName, backend, metadataSource)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="DbContext"/> instance.
        /// </summary>
        /// <param name="connection">The connection sting to the database.</param>
        public DbContext(string connection)
            : base(connection, backend, metadataSource)
        {
            // These settings change the shared static backend. They therefore apply to every later
            // context built on it, not only this one. Capacities: 10000 events and 3600 metric
            // entries. Event and metric downloads poll every second.
            backend.Logging.LogEvents = LoggingLevel.Normal;
            backend.Logging.StackTrace = true;
            backend.Logging.EventStoreCapacity = 10000;
            backend.Logging.MetricStoreCapacity = 3600;
            backend.Logging.MetricStoreSnapshotInterval = 1000;
            backend.Logging.Downloader.EventPollSeconds = 1;
            backend.Logging.Downloader.MetricPollSeconds = 1;
        }

        /// <summary>
        /// Initializes a new <see cref="DbContext"/> instance.
        /// </summary>
        /// <param name="backendConfiguration">The backend configuration.</param>
        public DbContext(BackendConfiguration backendConfiguration)
            : base(connectionStringName, backendConfiguration, metadataSource)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="DbContext"/> instance.
        /// </summary>
        /// <param name="metadataSource">The custom metadata source.</param>
        /// <param name="connection">The connection sting to the database.</param>
        public DbContext(string connection, MetadataSource metadataSource)
            : base(connection, backend, metadataSource)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="DbContext"/> instance.
        /// </summary>
        /// <param name="metadataSource">The custom metadata source.</param>
        /// <param name="backendConfiguration">The backend configuration.</param>
        public DbContext(string connection, BackendConfiguration backendConfiguration, MetadataSource metadataSource)
            : base(connection, backendConfiguration, metadataSource)
        {
        }

        /// <summary>
        /// Gets the <see cref="PreferredZipPassword"/> collection.
        /// </summary>
        public System.Linq.IQueryable<PreferredZipPassword> PreferredZipPasswords
        {
            get
            {
                return this.GetAll<PreferredZipPassword>();
            }
        }

        /// <summary>
        /// The IUnitOfWork members are implemented explicitly and forward to OpenAccessContext.
        /// They are reachable only through an interface reference.
        /// </summary>
        void IUnitOfWork.Delete(object entity)
        {
            base.Delete(entity);
        }

        void IUnitOfWork.SaveChanges()
        {
            base.SaveChanges();
        }

        void IUnitOfWork.ClearChanges()
        {
            base.ClearChanges();
        }

        void IUnitOfWork.Add(object entity)
        {
            base.Add(entity);
        }

        IQueryable<T> IUnitOfWork.GetAll<T>()
        {
            return base.GetAll<T>();
        }

        T IUnitOfWork.GetObjectByKey<T>(ObjectKey key)
        {
            return base.GetObjectByKey<T>(key);
        }

        /// <summary>
        /// Returns a new object on each call, so callers may change it without touching the shared
        /// backend field.
        /// </summary>
        public static BackendConfiguration GetBackendConfiguration()
        {
            BackendConfiguration backend = new BackendConfiguration();
            backend.Backend = "SQLite";
            backend.ProviderName = "System.Data.SQLite";
            return backend;
        }

    }
}
