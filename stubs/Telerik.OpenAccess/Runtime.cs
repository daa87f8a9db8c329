// Stand-in for Telerik OpenAccess: the runtime types that the enhanced PreferredZipPassword names.
// The stand-in's context sets no StateManager, so the entity's accessors work on its fields.
using System;
using System.Reflection;
using Telerik.OpenAccess.SPI;
using Telerik.OpenAccess.SPI.dataobjects;

namespace Telerik.OpenAccess
{
    public interface IObjectId
    {
    }
}

namespace Telerik.OpenAccess.SPI
{
    public interface IPersistenceManager
    {
    }
}

namespace Telerik.OpenAccess.SPI.dataobjects
{
    public interface PersistenceCapable
    {
    }

    public interface StateManager
    {
        bool IsPersistent(PersistenceCapable pc);
        bool IsTransactional(PersistenceCapable pc);
        bool IsNew(PersistenceCapable pc);
        bool IsDirty(PersistenceCapable pc, string fieldName);
        bool IsDeleted(PersistenceCapable pc);
        void MakeDirty(PersistenceCapable pc, string fieldName);
        IPersistenceManager GetPersistenceManager(PersistenceCapable pc);
        IObjectId GetObjectId(PersistenceCapable pc);
        bool IsLoaded(PersistenceCapable pc, int field);
        T GetField<T>(PersistenceCapable pc, int field, T current);
        void SetField<T>(PersistenceCapable pc, int field, T current, T value);
        string GetStringField(PersistenceCapable pc, int field, string current);
        void SetStringField(PersistenceCapable pc, int field, string current, string value);
        StateManager ReplacingStateManager(PersistenceCapable pc, StateManager stateManager);
        T ReplacingField<T>(PersistenceCapable pc, int field);
        string ReplacingStringField(PersistenceCapable pc, int field);
        void ProvidedField<T>(PersistenceCapable pc, int field, T value);
        void ProvidedStringField(PersistenceCapable pc, int field, string value);
        void PreSerialize(PersistenceCapable pc);
        short ReplacingFlags(PersistenceCapable pc);
    }
}

namespace Telerik.OpenAccess.RT
{
    /// <summary>Takes the registrations of enhanced classes; the stand-in's context maps through the fluent metadata source instead.</summary>
    public static class PersistentClassesRegistry
    {
        public class RegistryFieldInfo
        {
            /// <summary>
            /// In this stub the constructor discards all five arguments, so the field, identity
            /// flags and property name are kept nowhere, unlike the OpenAccess runtime, which keeps
            /// this field metadata for its registry.
            /// </summary>
            public RegistryFieldInfo(FieldInfo field, bool isIdentity, bool notIdentity, bool flag, string propertyName)
            {
            }
        }

        public static void RegisterType(Type type, Type identityType, RegistryFieldInfo[] fields, Type metadataType, Func<PersistenceCapable> createInstance)
        {
        }

        /// <summary>
        /// The types passed here are neither stored nor inspected in this stub, unlike the
        /// OpenAccess runtime, which registers them.
        /// </summary>
        public static void RegisterAssembly(Type[] types)
        {
        }
    }
}

namespace Telerik.OpenAccess.RT.OID
{
    public class StringIdentity : IObjectId
    {
        private readonly string _key;

        public StringIdentity(Type type, string key)
        {
            Type = type;
            _key = key;
        }

        public Type Type { get; private set; }

        public string getKey()
        {
            return _key;
        }
    }
}
