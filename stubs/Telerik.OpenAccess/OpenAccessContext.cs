// Stand-in for Telerik OpenAccess: the context, written from the calls of DbAccess and the Database Manager.
// It works over ADO.NET through the provider that BackendConfiguration names. The SQL is T-SQL with values as
// escaped literals; transactions are sent as BEGIN/COMMIT/ROLLBACK TRANSACTION batches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Fluent;

namespace Telerik.OpenAccess
{
    public enum LoggingLevel
    {
        Normal
    }

    public enum RefreshMode
    {
        PreserveChanges,
        OverwriteChangesFromStore
    }

    public class BackendConfiguration
    {
        private readonly LoggingSettings _logging = new LoggingSettings();

        public string Backend { get; set; }
        public string ProviderName { get; set; }

        public LoggingSettings Logging
        {
            get { return _logging; }
        }

        public class LoggingSettings
        {
            private readonly DownloaderSettings _downloader = new DownloaderSettings();

            public LoggingLevel LogEvents { get; set; }
            public bool StackTrace { get; set; }
            public int EventStoreCapacity { get; set; }
            public int MetricStoreCapacity { get; set; }
            public int MetricStoreSnapshotInterval { get; set; }

            public DownloaderSettings Downloader
            {
                get { return _downloader; }
            }
        }

        public class DownloaderSettings
        {
            public int EventPollSeconds { get; set; }
            public int MetricPollSeconds { get; set; }
        }
    }

    public class ObjectKey
    {
        public ObjectKey(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    public interface IUnitOfWork
    {
        void Add(object entity);
        void Delete(object entity);
        void SaveChanges();
        void ClearChanges();
        IQueryable<T> GetAll<T>();
        T GetObjectByKey<T>(ObjectKey key);
    }

    public class OpenAccessContext : IDisposable
    {
        private readonly string _connectionString;
        private readonly BackendConfiguration _backend;
        private readonly IList<MappingConfiguration> _mappings;
        private readonly List<Entry> _entries = new List<Entry>();
        private DbConnection _connection;
        private bool _inTransaction;

        private class Entry
        {
            public object Entity;
            public MappingConfiguration Map;
            public object[] Stored; // the field values as the database holds them; null while only added
            public bool Deleted;
        }

        public OpenAccessContext(string connection, BackendConfiguration backend, MetadataSource metadata)
        {
            _connectionString = connection;
            _backend = backend;
            _mappings = metadata.GetMappings();
        }

        /// <summary>All rows of T's table; an instance this context already tracks comes back as it is.</summary>
        public IQueryable<T> GetAll<T>()
        {
            // Each call reads the whole table into a list, so any LINQ operators applied
            // afterwards run in memory. OpenAccess instead translates a query on GetAll into SQL.
            var map = MapOf(typeof(T));
            var id = map.IdentityIndex;
            var result = new List<T>();
            var tracked = new Dictionary<object, Entry>();
            foreach (var entry in _entries.Where(e => e.Map == map && e.Stored != null && e.Stored[id] != null))
            {
                tracked[entry.Stored[id]] = entry;
            }
            foreach (var row in Select(map))
            {
                Entry entry;
                if (!tracked.TryGetValue(row[id], out entry))
                {
                    entry = new Entry { Entity = Activator.CreateInstance(typeof(T)), Map = map, Stored = row };
                    Write(entry.Entity, map, row, null);
                    _entries.Add(entry);
                    tracked[row[id]] = entry;
                }
                if (!entry.Deleted)
                {
                    result.Add((T)entry.Entity);
                }
            }
            return result.AsQueryable();
        }

        public T GetObjectByKey<T>(ObjectKey key)
        {
            var map = MapOf(typeof(T));
            var identity = map.Fields[map.IdentityIndex];
            return GetAll<T>().FirstOrDefault(e => Equals(identity.GetValue(e), key.Value));
        }

        public void Add(object entity)
        {
            var entry = _entries.FirstOrDefault(e => e.Entity == entity);
            if (entry != null)
            {
                entry.Deleted = false;
                return;
            }
            _entries.Add(new Entry { Entity = entity, Map = MapOf(entity.GetType()) });
        }

        public void Delete(object entity)
        {
            var entry = _entries.FirstOrDefault(e => e.Entity == entity);
            if (entry == null)
            {
                throw new InvalidOperationException("The object is not managed by this context.");
            }
            entry.Deleted = true;
        }

        /// <summary>Writes pending deletes, inserts and updates inside a transaction that stays open.</summary>
        public void FlushChanges(bool flag)
        {
            if (!_inTransaction)
            {
                Execute("BEGIN TRANSACTION");
                _inTransaction = true;
            }
            foreach (var entry in _entries.OrderBy(e => e.Deleted ? 0 : e.Stored == null ? 1 : 2).ToList())
            {
                var map = entry.Map;
                var id = map.IdentityIndex;
                var values = Read(entry.Entity, map);
                var columns = map.Columns;
                // Updates and deletes match on the identity column only, and the concurrency
                // strategy is ignored. A row changed meanwhile in the database is simply
                // overwritten, with no optimistic concurrency check as OpenAccess makes.
                var where = " WHERE " + columns[id] + " = " + (entry.Stored == null ? null : Literal(entry.Stored[id]));
                if (entry.Deleted)
                {
                    if (entry.Stored != null)
                    {
                        Execute("DELETE FROM [" + map.TableName + "]" + where);
                    }
                    _entries.Remove(entry);
                    continue;
                }
                if (entry.Stored == null)
                {
                    Execute("INSERT INTO [" + map.TableName + "] (" + string.Join(", ", columns) + ") VALUES (" +
                            string.Join(", ", values.Select(Literal)) + ")");
                }
                else if (!values.SequenceEqual(entry.Stored))
                {
                    Execute("UPDATE [" + map.TableName + "] SET " +
                            string.Join(", ", columns.Select((c, i) => c + " = " + Literal(values[i]))) + where);
                }
                entry.Stored = values;
            }
        }

        public void SaveChanges()
        {
            FlushChanges(true);
            Execute("COMMIT TRANSACTION");
            _inTransaction = false;
        }

        /// <summary>Rolls back what was flushed and forgets every pending change.</summary>
        public void ClearChanges()
        {
            _entries.Clear();
            if (_inTransaction)
            {
                _inTransaction = false;
                Execute("ROLLBACK TRANSACTION");
            }
        }

        /// <summary>Reloads the entities from their table; PreserveChanges keeps the fields changed locally.</summary>
        public void Refresh(RefreshMode mode, IEnumerable entities)
        {
            var rows = new Dictionary<MappingConfiguration, List<object[]>>();
            foreach (var entity in entities.Cast<object>().ToList())
            {
                var entry = _entries.FirstOrDefault(e => e.Entity == entity && e.Stored != null);
                if (entry == null)
                {
                    continue;
                }
                List<object[]> table;
                if (!rows.TryGetValue(entry.Map, out table))
                {
                    rows[entry.Map] = table = Select(entry.Map);
                }
                var id = entry.Map.IdentityIndex;
                var row = table.FirstOrDefault(r => Equals(r[id], entry.Stored[id]));
                if (row != null)
                {
                    Write(entity, entry.Map, row, mode == RefreshMode.PreserveChanges ? entry.Stored : null);
                    entry.Stored = row;
                }
            }
        }

        public T ExecuteScalar<T>(string sql)
        {
            using (var command = Command(sql))
            {
                var value = command.ExecuteScalar();
                if (value == null || value is DBNull)
                {
                    return default(T);
                }
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        public void Dispose()
        {
            if (_connection == null)
            {
                return;
            }
            try
            {
                ClearChanges();
            }
            finally
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        private MappingConfiguration MapOf(Type type)
        {
            var map = _mappings.FirstOrDefault(m => m.EntityType == type);
            if (map == null)
            {
                throw new InvalidOperationException("No mapping for " + type.FullName + ".");
            }
            return map;
        }

        private List<object[]> Select(MappingConfiguration map)
        {
            var rows = new List<object[]>();
            var sql = "SELECT " + string.Join(", ", map.Columns) +
                      " FROM [" + map.TableName + "]";
            using (var command = Command(sql))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Add(map.Fields.Select((f, i) => ToFieldType(reader.GetValue(i), f.FieldType)).ToArray());
                }
            }
            return rows;
        }

        private static object ToFieldType(object value, Type type)
        {
            if (value == null || value is DBNull)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static object[] Read(object entity, MappingConfiguration map)
        {
            return map.Fields.Select(f => f.GetValue(entity)).ToArray();
        }

        /// <summary>Sets the entity's fields to row; with unlessChangedFrom, only those still equal to it.</summary>
        private static void Write(object entity, MappingConfiguration map, object[] row, object[] unlessChangedFrom)
        {
            for (var i = 0; i < row.Length; i++)
            {
                if (unlessChangedFrom == null || Equals(map.Fields[i].GetValue(entity), unlessChangedFrom[i]))
                {
                    map.Fields[i].SetValue(entity, row[i]);
                }
            }
        }

        private static string Literal(object value)
        {
            if (value == null)
            {
                return "NULL";
            }
            if (value is bool)
            {
                return (bool)value ? "1" : "0";
            }
            if (value is string)
            {
                return "'" + ((string)value).Replace("'", "''") + "'";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private void Execute(string sql)
        {
            using (var command = Command(sql))
            {
                command.ExecuteNonQuery();
            }
        }

        private DbCommand Command(string sql)
        {
            if (_connection == null)
            {
                // The connection is created from the provider name alone; Backend and the logging
                // settings are never read, whereas OpenAccess uses Backend to choose its SQL
                // dialect.
                var connection = DbProviderFactories.GetFactory(_backend.ProviderName).CreateConnection();
                connection.ConnectionString = _connectionString;
                connection.Open();
                _connection = connection;
            }
            var command = _connection.CreateCommand();
            command.CommandText = sql;
            return command;
        }
    }
}
