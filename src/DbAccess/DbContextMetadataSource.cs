/*
 * Defines the fluent mapping that ties the PreferredZipPassword class to its database table for
 * the OpenAccess runtime. PrepareMapping is called by the FluentMetadataSource base and returns
 * the single mapping for that class. The mapping is built in two steps, which must run in this
 * order: first the class and table settings are created, and then each property is bound to its
 * backing field and column on that same configuration object. SetContainerSettings sets the
 * container name and namespace and tells the name generator to derive names from members.
 */
using System.Collections.Generic;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Metadata.Fluent;
using Telerik.OpenAccess.Metadata.Fluent.Advanced;

namespace DbAccess
{
#pragma warning disable 1591

    public class DbContextMetadataSource : FluentMetadataSource
    {

        protected override IList<MappingConfiguration> PrepareMapping()
        {
            List<MappingConfiguration> mappingConfigurations = new List<MappingConfiguration>();

            // The returned list holds only this one class mapping, so any entity not listed here
            // has no table mapping.
            MappingConfiguration<DbAccess.PreferredZipPassword> PreferredZipPasswordMappingConfiguration = this.GetPreferredZipPasswordMappingConfiguration();
            mappingConfigurations.Add(PreferredZipPasswordMappingConfiguration);

    
            return mappingConfigurations;
        }

        protected override void SetContainerSettings(MetadataContainer container)
        {
            container.Name = "DbContext";
            container.DefaultNamespace = "DbAccess";
			// With RemoveCamelCase off and names sourced from members, generated names keep the
			// members' casing instead of being split or derived from the table.
			container.NameGenerator.RemoveCamelCase = false;
			container.NameGenerator.SourceStrategy = NamingSourceStrategy.Members;
        }

        public MappingConfiguration<DbAccess.PreferredZipPassword> GetPreferredZipPasswordMappingConfiguration()
        {
			MappingConfiguration<DbAccess.PreferredZipPassword> configuration = GetPreferredZipPasswordClassConfiguration();
            PreparePreferredZipPasswordPropertyConfigurations(configuration);
            return configuration;
        }

        public MappingConfiguration<DbAccess.PreferredZipPassword> GetPreferredZipPasswordClassConfiguration()
        {
            MappingConfiguration<DbAccess.PreferredZipPassword> configuration = new MappingConfiguration<DbAccess.PreferredZipPassword>();
            // The empty anonymous type maps no members by default, so every persisted column comes
            // from the explicit HasProperty calls below. The Changed concurrency strategy checks
            // only the changed columns when an update is written.
            configuration.MapType(x => new { 
                       })
                .WithConcurencyControl(OptimisticConcurrencyControlStrategy.Changed)
                .ToTable(@"PreferredZipPassword");
            return configuration;
        }

		public void PreparePreferredZipPasswordPropertyConfigurations(MappingConfiguration<DbAccess.PreferredZipPassword> configuration)
        {
            // Email is the identity key, a non-null varchar of at most 512 characters, so one row
            // exists per email address.
            configuration.HasProperty(x => x.Email)
                .IsIdentity()
                .HasFieldName(@"_email")
                .WithDataAccessKind(DataAccessKind.ReadWrite)
                .ToColumn(@"email")
                .HasColumnType(@"varchar").HasLength(512)
                .IsNotNullable();
            
                
            // Password and Creator are nullable varchar(50) columns, while Central is a non-null
            // bit, so every row must have a Central value.
            configuration.HasProperty(x => x.Password)
                .HasFieldName(@"_password")
                .WithDataAccessKind(DataAccessKind.ReadWrite)
                .ToColumn(@"password")
                .HasColumnType(@"varchar").HasLength(50)
                .IsNullable();
            
                
            
                
            configuration.HasProperty(x => x.Central)
                .HasFieldName(@"_central")
                .WithDataAccessKind(DataAccessKind.ReadWrite)
                .ToColumn(@"central")
                .HasColumnType(@"bit")
                .IsNotNullable();
            
                
            
            
                
            configuration.HasProperty(x => x.Creator)
                .HasFieldName(@"_creator")
                .WithDataAccessKind(DataAccessKind.ReadWrite)
                .ToColumn(@"creator")
                .HasColumnType(@"varchar").HasLength(50)
                .IsNullable();
            
                
            
        }
    }

#pragma warning restore 1591
}
