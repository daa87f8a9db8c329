// Stand-in for Telerik OpenAccess: the fluent mapping, written from the calls of DbContextMetadataSource.
// It records per class the table and per property its field, column and whether it is the identity.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Telerik.OpenAccess.Metadata.Fluent.Advanced;

namespace Telerik.OpenAccess.Metadata
{
    public enum NamingSourceStrategy
    {
        Members
    }

    public enum OptimisticConcurrencyControlStrategy
    {
        Changed
    }

    public class NameGenerator
    {
        public bool RemoveCamelCase { get; set; }
        public NamingSourceStrategy SourceStrategy { get; set; }
    }

    public class MetadataContainer
    {
        private readonly NameGenerator _nameGenerator = new NameGenerator();

        public string Name { get; set; }
        public string DefaultNamespace { get; set; }

        public NameGenerator NameGenerator
        {
            get { return _nameGenerator; }
        }
    }

    public abstract class MetadataSource
    {
        internal abstract IList<Fluent.MappingConfiguration> GetMappings();
    }
}

namespace Telerik.OpenAccess.Metadata.Fluent.Advanced
{
    public enum DataAccessKind
    {
        ReadWrite
    }
}

namespace Telerik.OpenAccess.Metadata.Fluent
{
    public abstract class FluentMetadataSource : MetadataSource
    {
        protected abstract IList<MappingConfiguration> PrepareMapping();

        protected virtual void SetContainerSettings(MetadataContainer container)
        {
        }

        internal override IList<MappingConfiguration> GetMappings()
        {
            // The container is created here and dropped after the call, so its name, namespace and
            // naming settings have no effect, whereas OpenAccess applies them to the model.
            SetContainerSettings(new MetadataContainer());
            return PrepareMapping();
        }
    }

    public abstract class MappingConfiguration
    {
        private FieldInfo[] _fields;

        internal readonly List<PropertyConfiguration> Properties = new List<PropertyConfiguration>();

        internal Type EntityType { get; set; }
        internal string TableName { get; set; }

        /// <summary>The mapped columns in T-SQL brackets, in the order of Properties.</summary>
        internal string[] Columns
        {
            get { return Properties.ConvertAll(p => "[" + p.ColumnName + "]").ToArray(); }
        }

        internal int IdentityIndex
        {
            get { return Properties.FindIndex(p => p.Identity); }
        }

        internal FieldInfo[] Fields
        {
            get
            {
                return _fields ?? (_fields = Properties.ConvertAll(p => EntityType.GetField(p.FieldName,
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)).ToArray());
            }
        }
    }

    public class MappingConfiguration<T> : MappingConfiguration
    {
        public MappingConfiguration()
        {
            EntityType = typeof(T);
        }

        public MappingConfiguration<T> MapType(Expression<Func<T, object>> members)
        {
            return this;
        }

        public MappingConfiguration<T> WithConcurencyControl(OptimisticConcurrencyControlStrategy strategy)
        {
            return this;
        }

        public MappingConfiguration<T> ToTable(string tableName)
        {
            TableName = tableName;
            return this;
        }

        /// <summary>
        /// The property expression is ignored: field and column come only from HasFieldName and
        /// ToColumn. MapType, WithConcurencyControl, HasColumnType, HasLength, IsNullable and
        /// IsNotNullable change nothing either, where OpenAccess builds its model from them.
        /// </summary>
        public PropertyConfiguration HasProperty(Expression<Func<T, object>> property)
        {
            var configuration = new PropertyConfiguration();
            Properties.Add(configuration);
            return configuration;
        }
    }

    public class PropertyConfiguration
    {
        internal bool Identity { get; private set; }
        internal string FieldName { get; private set; }
        internal string ColumnName { get; private set; }

        public PropertyConfiguration IsIdentity()
        {
            Identity = true;
            return this;
        }

        public PropertyConfiguration HasFieldName(string fieldName)
        {
            FieldName = fieldName;
            return this;
        }

        public PropertyConfiguration WithDataAccessKind(DataAccessKind kind)
        {
            return this;
        }

        public PropertyConfiguration ToColumn(string columnName)
        {
            ColumnName = columnName;
            return this;
        }

        public PropertyConfiguration HasColumnType(string columnType)
        {
            return this;
        }

        public PropertyConfiguration HasLength(int length)
        {
            return this;
        }

        public PropertyConfiguration IsNullable()
        {
            return this;
        }

        public PropertyConfiguration IsNotNullable()
        {
            return this;
        }
    }
}
