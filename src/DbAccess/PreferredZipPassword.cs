/*
 * Defines a persistent record of an email, a password, a central flag and a creator, whose fields
 * the OpenAccess runtime can load and track through an attached state manager. Each public
 * property calls a static accessor. While the object is detached, the accessor reads or writes the
 * backing field directly. Once a state manager is attached and the flags allow it, the accessor
 * routes through that manager, passing old and new values. The state manager fills and reads
 * fields by slot number through the replace and provide methods, and the static constructor
 * registers the four slots with Email as the string identity key. New managed instances get a
 * state manager first, then flags, then the key.
 */
using System;
using Telerik.OpenAccess;
using System.ComponentModel;


namespace DbAccess
{
	/// <summary>
	/// Slots 0 to 3 are central, creator, email and password, offset by
	/// OpenAccessEnhancedInheritedFieldCount. The registry in the static constructor, both switch
	/// statements and every accessor must use this same numbering.
	/// </summary>
	public class PreferredZipPassword : Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable
	{
		#pragma warning disable 169
		/// <summary>
		/// Holds the identity key: OpenAccessEnhancedCopyKeyFieldsFromObjectId writes it and
		/// OpenAccessEnhancedNewObjectIdInstance reads it.
		/// </summary>
		private string _email;
		private string _password;
		private bool _central;
		private string _creator;
		#pragma warning restore 169

		public PreferredZipPassword()
		{
		}

		/// <summary>
		/// Its getter returns the backing field without consulting the state manager, unlike the
		/// other three properties, while its setter still routes through an attached state manager.
		/// </summary>
		public virtual string Email
		{
			get
			{
				return PreferredZipPassword.OpenAccessEnhancedGet_email(this);
			}
			set
			{
				PreferredZipPassword.OpenAccessEnhancedSet_email(this, value);
			}
		}

		public virtual string Password
		{
			get
			{
				return PreferredZipPassword.OpenAccessEnhancedGet_password(this);
			}
			set
			{
				PreferredZipPassword.OpenAccessEnhancedSet_password(this, value);
			}
		}

		public virtual bool Central
		{
			get
			{
				return PreferredZipPassword.OpenAccessEnhancedGet_central(this);
			}
			set
			{
				PreferredZipPassword.OpenAccessEnhancedSet_central(this, value);
			}
		}

		public virtual string Creator
		{
			get
			{
				return PreferredZipPassword.OpenAccessEnhancedGet_creator(this);
			}
			set
			{
				PreferredZipPassword.OpenAccessEnhancedSet_creator(this, value);
			}
		}
		
		/// <summary>
		/// Null while the object is detached; the status queries then answer false or null, and the
		/// accessors fall back to the backing fields. NonSerialized keeps it out of binary
		/// serialization, so a deserialized copy starts detached.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NonSerialized]
		protected Telerik.OpenAccess.SPI.dataobjects.StateManager OpenAccessEnhancedStateManager;

		/// <summary>
		/// Set only by OpenAccessEnhancedReplaceFlags, and 0 by default. Getters consult the state
		/// manager only when the value is above 0, setters whenever it is non-zero. With a value of
		/// -1, a getter returns the field directly while a setter still goes through the state
		/// manager.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NonSerialized]
		protected short OpenAccessEnhancedFlags;

		/// <summary>
		/// Never assigned in this class, so it keeps its default of 0 and each slot number equals
		/// its local index; for example, Password is 3 + 0 = 3.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static readonly int OpenAccessEnhancedInheritedFieldCount;

		[EditorBrowsable(EditorBrowsableState.Never)]
		private static readonly int OpenAccessEnhancedSlotCount;

		/// <summary>
		/// The status queries below delegate to the state manager and report false, or null for the
		/// manager and the id, when none is attached; OpenAccessEnhancedMakeDirty is a no-op then.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsPersistent()
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return false;
			}
			return this.OpenAccessEnhancedStateManager.IsPersistent(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsTransactional()
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return false;
			}
			return this.OpenAccessEnhancedStateManager.IsTransactional(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsNew()
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return false;
			}
			return this.OpenAccessEnhancedStateManager.IsNew(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDirty(string fieldName)
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return false;
			}
			return this.OpenAccessEnhancedStateManager.IsDirty(this, fieldName);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool OpenAccessEnhancedIsDeleted()
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return false;
			}
			return this.OpenAccessEnhancedStateManager.IsDeleted(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void OpenAccessEnhancedMakeDirty(string fieldName)
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return;
			}
			this.OpenAccessEnhancedStateManager.MakeDirty(this, fieldName);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Telerik.OpenAccess.SPI.IPersistenceManager OpenAccessEnhancedGetPersistenceManager()
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return null;
			}
			return this.OpenAccessEnhancedStateManager.GetPersistenceManager(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Telerik.OpenAccess.IObjectId OpenAccessEnhancedGetObjectId()
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return null;
			}
			return this.OpenAccessEnhancedStateManager.GetObjectId(this);
		}

		/// <summary>
		/// Asks the state manager for the value only when flags are positive, a manager is attached
		/// and slot 0 is not yet loaded, passing the current field value along; in every other case
		/// it returns _central as is.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static bool OpenAccessEnhancedGet_central(DbAccess.PreferredZipPassword owner)
		{
			if (owner.OpenAccessEnhancedFlags > 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm;
				if ((sm = owner.OpenAccessEnhancedStateManager) != (null))
				{
					int fieldIndex = 0 + OpenAccessEnhancedInheritedFieldCount;
					if (!(sm.IsLoaded(owner, fieldIndex)))
					{
						return sm.GetField<bool>(owner, fieldIndex, owner._central);
					}
				}
			}
			return owner._central;
		}

		/// <summary>
		/// With non-zero flags and an attached manager, the write goes through SetField with the
		/// old and new values and returns early without assigning _central itself. Only a detached
		/// object or zero flags gets the direct assignment.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSet_central(DbAccess.PreferredZipPassword owner, bool value)
		{
			if (owner.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm;
				if ((sm = owner.OpenAccessEnhancedStateManager) != (null))
				{
					sm.SetField<bool>(owner, 0 + OpenAccessEnhancedInheritedFieldCount, owner._central, value);
					return;
				}
			}
			owner._central = value;
		}

		/// <summary>
		/// Same load-on-demand pattern as the central getter, for string slot 1 via GetStringField.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGet_creator(DbAccess.PreferredZipPassword owner)
		{
			if (owner.OpenAccessEnhancedFlags > 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm;
				if ((sm = owner.OpenAccessEnhancedStateManager) != (null))
				{
					int fieldIndex = 1 + OpenAccessEnhancedInheritedFieldCount;
					if (!(sm.IsLoaded(owner, fieldIndex)))
					{
						return sm.GetStringField(owner, fieldIndex, owner._creator);
					}
				}
			}
			return owner._creator;
		}

		/// <summary>
		/// Same routing as the central setter, for string slot 1.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSet_creator(DbAccess.PreferredZipPassword owner, string value)
		{
			if (owner.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm;
				if ((sm = owner.OpenAccessEnhancedStateManager) != (null))
				{
					sm.SetStringField(owner, 1 + OpenAccessEnhancedInheritedFieldCount, owner._creator, value);
					return;
				}
			}
			owner._creator = value;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGet_email(DbAccess.PreferredZipPassword owner)
		{
			return owner._email;
		}

		/// <summary>
		/// Unlike the other setters it skips the flags check, so any attached state manager
		/// receives the change to slot 2 even while flags are 0.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSet_email(DbAccess.PreferredZipPassword owner, string value)
		{
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm;
				if ((sm = owner.OpenAccessEnhancedStateManager) != (null))
				{
					sm.SetStringField(owner, 2 + OpenAccessEnhancedInheritedFieldCount, owner._email, value);
					return;
				}
			}
			owner._email = value;
		}

		/// <summary>
		/// Same load-on-demand pattern as Central and Creator, for slot 3.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string OpenAccessEnhancedGet_password(DbAccess.PreferredZipPassword owner)
		{
			if (owner.OpenAccessEnhancedFlags > 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm;
				if ((sm = owner.OpenAccessEnhancedStateManager) != (null))
				{
					int fieldIndex = 3 + OpenAccessEnhancedInheritedFieldCount;
					if (!(sm.IsLoaded(owner, fieldIndex)))
					{
						return sm.GetStringField(owner, fieldIndex, owner._password);
					}
				}
			}
			return owner._password;
		}

		/// <summary>
		/// Routes slot 3 writes the same way as the other guarded setters.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void OpenAccessEnhancedSet_password(DbAccess.PreferredZipPassword owner, string value)
		{
			if (owner.OpenAccessEnhancedFlags != 0)
			{
				Telerik.OpenAccess.SPI.dataobjects.StateManager sm;
				if ((sm = owner.OpenAccessEnhancedStateManager) != (null))
				{
					sm.SetStringField(owner, 3 + OpenAccessEnhancedInheritedFieldCount, owner._password, value);
					return;
				}
			}
			owner._password = value;
		}

		/// <summary>
		/// When a manager is already attached, the current one is asked to hand over and its return
		/// value is stored, so the existing manager decides the outcome; a detached object simply
		/// takes the argument.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceStateManager(Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager)
		{
			if (this.OpenAccessEnhancedStateManager != null)
			{
				this.OpenAccessEnhancedStateManager = this.OpenAccessEnhancedStateManager.ReplacingStateManager(this, stateManager);
			}
			else
			{
				this.OpenAccessEnhancedStateManager = stateManager;
			}
		}

		/// <summary>
		/// Pulls the value for one slot from the state manager into its backing field. The manager
		/// is used without a null check, so it must be attached before this is called.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceField(int fieldNumber)
		{
			// Subtracting the inherited count maps the absolute slot number to a local case; with
			// the count at 0, slot 2 fills _email.
			switch ((fieldNumber - OpenAccessEnhancedInheritedFieldCount))
			{
			case 0:
				this._central = this.OpenAccessEnhancedStateManager.ReplacingField<bool>(this, fieldNumber);
				return;
			case 1:
				this._creator = this.OpenAccessEnhancedStateManager.ReplacingStringField(this, fieldNumber);
				return;
			case 2:
				this._email = this.OpenAccessEnhancedStateManager.ReplacingStringField(this, fieldNumber);
				return;
			case 3:
				this._password = this.OpenAccessEnhancedStateManager.ReplacingStringField(this, fieldNumber);
				return;
			default:
				// Any slot outside 0 to 3 after the offset is rejected with a
				// MemberAccessException.
				throw new System.MemberAccessException("Internal error: struct slot access (replaceField_invalidSlotNumber, slot=-1)");
			}
		}

		/// <summary>
		/// Mirror of OpenAccessEnhancedReplaceField: it pushes the backing field for one slot to
		/// the state manager, with the same slot mapping and the same exception for unknown slots.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedProvideField(int fieldNumber)
		{
			switch ((fieldNumber - OpenAccessEnhancedInheritedFieldCount))
			{
			case 0:
				this.OpenAccessEnhancedStateManager.ProvidedField<bool>(this, fieldNumber, this._central);
				return;
			case 1:
				this.OpenAccessEnhancedStateManager.ProvidedStringField(this, fieldNumber, this._creator);
				return;
			case 2:
				this.OpenAccessEnhancedStateManager.ProvidedStringField(this, fieldNumber, this._email);
				return;
			case 3:
				this.OpenAccessEnhancedStateManager.ProvidedStringField(this, fieldNumber, this._password);
				return;
			default:
				throw new System.MemberAccessException("Internal error: struct slot access (provideField_invalidSlotNumber, slot=-1)");
			}
		}

		/// <summary>
		/// No-op while detached; otherwise it hands the object to the state manager's PreSerialize.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedPreSerialize()
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return;
			}
			this.OpenAccessEnhancedStateManager.PreSerialize(this);
		}

		/// <summary>
		/// Copies the manager's flag value into OpenAccessEnhancedFlags, which decides the path
		/// every guarded accessor takes; detached objects keep their current flags.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceFlags()
		{
			if (this.OpenAccessEnhancedStateManager == null)
			{
				return;
			}
			this.OpenAccessEnhancedFlags = this.OpenAccessEnhancedStateManager.ReplacingFlags(this);
		}

		/// <summary>
		/// Applies OpenAccessEnhancedReplaceField to each slot in array order. An empty array does
		/// nothing, and an invalid slot throws after the earlier slots have already been replaced.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedReplaceFields(int[] fieldNumbers)
		{
			for (int i = 0; (i < fieldNumbers.Length); i = i + 1)
			{
				this.OpenAccessEnhancedReplaceField(fieldNumbers[i]);
			}
		}

		/// <summary>
		/// Applies OpenAccessEnhancedProvideField to each slot in array order, stopping with an
		/// exception at the first invalid slot.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedProvideFields(int[] fieldNumbers)
		{
			for (int i = 0; (i < fieldNumbers.Length); i = i + 1)
			{
				this.OpenAccessEnhancedProvideField(fieldNumbers[i]);
			}
		}

		/// <summary>
		/// Factory passed to RegisterType in the static constructor; the instance it returns has no
		/// state manager.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		private static Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedCreateInstance()
		{
			return new PreferredZipPassword();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		static PreferredZipPassword()
		{
			// The slot count must be set before the registry array is sized from it. Each entry
			// pairs a private field found by reflection with its property name, and the array
			// index is the slot number the accessors use.
			OpenAccessEnhancedSlotCount = 4;
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[] registry = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo[OpenAccessEnhancedSlotCount];
			registry[0] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(PreferredZipPassword).GetField("_central", ((System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))), false, true, false, "Central");
			registry[1] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(PreferredZipPassword).GetField("_creator", ((System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))), false, true, false, "Creator");
			registry[2] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(PreferredZipPassword).GetField("_email", ((System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))), true, false, false, "Email");
			registry[3] = new Telerik.OpenAccess.RT.PersistentClassesRegistry.RegistryFieldInfo(typeof(PreferredZipPassword).GetField("_password", ((System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance))), false, true, false, "Password");
			System.Type localMetadataType = null;
			// The identity is a single string, read from and written to _email by the key-copy
			// methods below; no separate metadata type is supplied.
			System.Type identityType = typeof(Telerik.OpenAccess.RT.OID.StringIdentity);
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterType(typeof(PreferredZipPassword), identityType, registry, localMetadataType, OpenAccessEnhancedCreateInstance);
			System.Type[] types = new System.Type[1];
			types[0] = typeof(PreferredZipPassword);
			// Runs once, when the type is first initialized, registering an array that names only
			// this class.
			Telerik.OpenAccess.RT.PersistentClassesRegistry.RegisterAssembly(types);
		}

		/// <summary>
		/// Returns the 4 managed slots plus the inherited count, which gives 4 here.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static int OpenAccessEnhancedGetManagedFieldCount()
		{
			return 4 + OpenAccessEnhancedInheritedFieldCount;
		}

		/// <summary>
		/// Always throws; key values flow only from an id into _email through
		/// OpenAccessEnhancedCopyKeyFieldsFromObjectId, never back out through this method.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsToObjectId(Telerik.OpenAccess.IObjectId id)
		{
			throw new System.MemberAccessException("Called CopyKeyFieldsToOjectId with Single Field Id.");
		}

		/// <summary>
		/// Casts the id to StringIdentity, so an id of any other type throws InvalidCastException.
		/// It writes the key straight into _email, bypassing the setter and the state manager.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void OpenAccessEnhancedCopyKeyFieldsFromObjectId(Telerik.OpenAccess.IObjectId id)
		{
			Telerik.OpenAccess.RT.OID.StringIdentity castedId = ((Telerik.OpenAccess.RT.OID.StringIdentity)(id));
			this._email = castedId.getKey();
		}

		/// <summary>
		/// The identity reflects whatever _email holds at the time of the call.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance()
		{
			return new Telerik.OpenAccess.RT.OID.StringIdentity(typeof(DbAccess.PreferredZipPassword), this._email);
		}

		/// <summary>
		/// Builds an identity from the supplied string instead of the object's own Email.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Telerik.OpenAccess.IObjectId OpenAccessEnhancedNewObjectIdInstance(string idString)
		{
			return new Telerik.OpenAccess.RT.OID.StringIdentity(typeof(DbAccess.PreferredZipPassword), idString);
		}

		/// <summary>
		/// Order matters: the state manager is attached before flags are read from it, since
		/// OpenAccessEnhancedReplaceFlags does nothing while detached. The key is copied last and
		/// directly into the field, so it does not pass through the setter.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager, Telerik.OpenAccess.IObjectId id)
		{
			PreferredZipPassword result = new PreferredZipPassword();
			result.OpenAccessEnhancedReplaceStateManager(stateManager);
			result.OpenAccessEnhancedReplaceFlags();
			result.OpenAccessEnhancedCopyKeyFieldsFromObjectId(id);
			return result;
		}

		/// <summary>
		/// Same steps as the overload above but without a key, so Email stays null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual Telerik.OpenAccess.SPI.dataobjects.PersistenceCapable OpenAccessEnhancedNewInstance(Telerik.OpenAccess.SPI.dataobjects.StateManager stateManager)
		{
			PreferredZipPassword instance = new PreferredZipPassword();
			instance.OpenAccessEnhancedReplaceStateManager(stateManager);
			instance.OpenAccessEnhancedReplaceFlags();
			return instance;
		}
	}
}
