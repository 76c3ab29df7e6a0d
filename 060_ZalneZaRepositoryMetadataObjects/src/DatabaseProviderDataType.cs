/*
 * Stores one data type of a database provider: its name, description, native type name, default
 * width and precision, and SQL definition. The values sit in a row indexed by the ObjectType
 * descriptor. As with the authentication object, the provider id decides the parent, and setting
 * it re-parents the object. Every other setter validates the value against its property before
 * storing it. New rows start with empty strings in three text fields, and Name also serves as the
 * identification name.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Collections;
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;

	/// <summary>
	/// A data type of a database provider: its native type name, default width and precision and SQL definition.
	/// </summary>
	public class DatabaseProviderDataType : DataObjectBase
	{
		protected internal DatabaseProviderDataType()
		{
		}

		public override string IdentificationName
		{
			// Identification uses the raw Name value, which is an empty string on a new object
			// until one is assigned.
			get { return GetValue<string>(ObjectType.Properties.Name); }
		}

		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		internal override int InitialCapacity
		{
			get { return 8; }
		}

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent matches any object; otherwise the stored provider id, read for the
			// given user, must equal the parent's Id.
			return parentObject == null || parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDatabaseProvider);
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDDatabaseProvider));
		}

		/// <summary>
		/// Only Name, NativeTypeName and SQLDefinition get defaults. Description, DefaultWidth and
		/// DefaultPrecision keep whatever the data list already holds at their indexes.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.Name.Index] = string.Empty;
			data[ObjectType.Properties.NativeTypeName.Index] = string.Empty;
			data[ObjectType.Properties.SQLDefinition.Index] = string.Empty;
		}

		public DatabaseProviderDataTypeHistories History
		{
			// The factory is called on every read, not cached in this object.
			get { return Repository.Factory.CreateDatabaseProviderDataTypeHistories(Repository, this); }
		}

		public ObjectId IDDatabaseProvider
		{
			get { return GetValue<ObjectId>(ObjectType.Properties.IDDatabaseProvider); }
			internal set
			{
				SetValue(ObjectType.Properties.IDDatabaseProvider, value);
				// Runs after SetValue so the parent change sees the new provider id.
				OnObjectParentChanged(CurrentUser);
			}
		}

		public string Name
		{
			get { return GetValue<string>(ObjectType.Properties.Name); }
			set
			{
				// Each public setter validates first and stores second, passing the property name
				// for the validation message.
				ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
				SetValue(ObjectType.Properties.Name, value);
			}
		}

		public string Description
		{
			get { return GetValue<string>(ObjectType.Properties.Description); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
				SetValue(ObjectType.Properties.Description, value);
			}
		}

		public string NativeTypeName
		{
			get { return GetValue<string>(ObjectType.Properties.NativeTypeName); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.NativeTypeName, value, "NativeTypeName");
				SetValue(ObjectType.Properties.NativeTypeName, value);
			}
		}

		public int DefaultWidth
		{
			get { return GetValue<int>(ObjectType.Properties.DefaultWidth); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.DefaultWidth, value, "DefaultWidth");
				SetValue(ObjectType.Properties.DefaultWidth, value);
			}
		}

		public int DefaultPrecision
		{
			get { return GetValue<int>(ObjectType.Properties.DefaultPrecision); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.DefaultPrecision, value, "DefaultPrecision");
				SetValue(ObjectType.Properties.DefaultPrecision, value);
			}
		}

		public string SQLDefinition
		{
			get { return GetValue<string>(ObjectType.Properties.SQLDefinition); }
			set
			{
				ValidatePropertyValue(ObjectType.Properties.SQLDefinition, value, "SQLDefinition");
				SetValue(ObjectType.Properties.SQLDefinition, value);
			}
		}

		public DatabaseProvider DatabaseProvider
		{
			// Looked up again on each read from the current provider id.
			get { return DatabaseProviders.GetOrSelect(Repository, IDDatabaseProvider); }
		}

		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.DatabaseProviderDataType ObjectType = ObjectDescriptors.DatabaseProviderDataType;
	}
}
