/*
 * Builds bulk rows of ApplicationAddin values under one parent. ApplicationAddinBulk.AddData
 * creates a row with the collection's ParentIndex and ParentGetter, appends it, and then returns
 * it for the caller to fill. ApplicationAddinBulkData maps each property to a slot of the
 * inherited Data store by the OrdinalIndex of the matching ApplicationAddin descriptor property.
 * ID getters convert through DataConversion.ToObjectId, and the other getters cast or unbox.
 * InitializeDefaultValues gives every non-ID slot except Package a value, so a fresh row reads
 * back empty strings, zero and false.
 */
using System;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Content;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ApplicationAddin bulk object.
	/// </summary>
	public sealed class ApplicationAddinBulk : BulkCollection
	{
		#region Constructors
		internal ApplicationAddinBulk(Int32 parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}
		#endregion // Constructors

		#region Commands
		public ApplicationAddinBulkData AddData()
		{
			ApplicationAddinBulkData data = new ApplicationAddinBulkData(ParentIndex, ParentGetter);
			Append(data);
			// The returned row is the same instance now held by the collection, so setting its
			// properties fills the appended row.
			return data;
		}
		#endregion // Commands
	}

	/// <summary>
	/// ApplicationAddin bulk data object.
	/// </summary>
	public sealed class ApplicationAddinBulkData : BulkDataBase
	{
		#region Constructors
		/// <summary>
		/// Both parent arguments are passed on unchanged, together with the fixed first argument.
		/// </summary>
		internal ApplicationAddinBulkData(Int32 parentIndex, Func<ObjectId> parentGetter) : base(10, parentIndex, parentGetter)
		{
		}

		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Gets/sets the IDProject.
		/// </summary>
		public ObjectId IDProject
		{
			get
			{
				// IDProject is read through DataConversion.ToObjectId, so the slot's raw value is
				// converted rather than cast.
				return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationAddin.Properties.IDProject.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationAddin.Properties.IDProject.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Name.
		/// </summary>
		public String Name
		{
			get
			{
				// Reads string.Empty on a fresh row, from InitializeDefaultValues, unless Name has
				// been set; a null set reads back as null.
				return (String)Data[ObjectDescriptors.ApplicationAddin.Properties.Name.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationAddin.Properties.Name.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the RuntimeVersion.
		/// </summary>
		public Int32 RuntimeVersion
		{
			get
			{
				// Unboxing needs the slot to hold an int; the default 0 covers a row that was
				// never set.
				return (Int32)Data[ObjectDescriptors.ApplicationAddin.Properties.RuntimeVersion.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationAddin.Properties.RuntimeVersion.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the MetadataXml.
		/// </summary>
		public String MetadataXml
		{
			get
			{
				return (String)Data[ObjectDescriptors.ApplicationAddin.Properties.MetadataXml.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationAddin.Properties.MetadataXml.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Hash.
		/// </summary>
		public String Hash
		{
			get
			{
				return (String)Data[ObjectDescriptors.ApplicationAddin.Properties.Hash.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationAddin.Properties.Hash.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the ProjectContentID.
		/// </summary>
		public ObjectId ProjectContentID
		{
			get
			{
				return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationAddin.Properties.IDProjectContent.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationAddin.Properties.IDProjectContent.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the ProjectContentState.
		/// </summary>
		public ZalneZa.Repository.Metadata.Objects.ProjectContentState ProjectContentState
		{
			get
			{
				// The slot holds an int, written by the setter and by the default 0, so it unboxes
				// as int before becoming the enum.
				return (ZalneZa.Repository.Metadata.Objects.ProjectContentState)(int)Data[ObjectDescriptors.ApplicationAddin.Properties.ProjectContentState.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationAddin.Properties.ProjectContentState.OrdinalIndex] = (int)value;
			}
		}

		/// <summary>
		/// Gets/sets the IsProjectContentProtected.
		/// </summary>
		public Boolean IsProjectContentProtected
		{
			get
			{
				return (Boolean)Data[ObjectDescriptors.ApplicationAddin.Properties.IsProjectContentProtected.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationAddin.Properties.IsProjectContentProtected.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Package.
		/// </summary>
		public Byte[] Package
		{
			get
			{
				// Package has no default, so the cast returns whatever the slot holds; a null slot
				// yields a null array.
				return (Byte[])Data[ObjectDescriptors.ApplicationAddin.Properties.Package.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationAddin.Properties.Package.OrdinalIndex] = value;
			}
		}


		#endregion // Properties

		#region Base Overrides
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.ApplicationAddin;
			}
		}

		/// <summary>
		/// Strings default to string.Empty, and numbers and flags default to 0 and false; the ID
		/// slots and Package are left unset.
		/// </summary>
		protected override void InitializeDefaultValues ()
		{
			Data[ObjectDescriptors.ApplicationAddin.Properties.Name.OrdinalIndex] = string.Empty;
			Data[ObjectDescriptors.ApplicationAddin.Properties.RuntimeVersion.OrdinalIndex] = 0;
			Data[ObjectDescriptors.ApplicationAddin.Properties.MetadataXml.OrdinalIndex] = string.Empty;
			Data[ObjectDescriptors.ApplicationAddin.Properties.Hash.OrdinalIndex] = string.Empty;
			Data[ObjectDescriptors.ApplicationAddin.Properties.ProjectContentState.OrdinalIndex] = 0;
			Data[ObjectDescriptors.ApplicationAddin.Properties.IsProjectContentProtected.OrdinalIndex] = false;
		}

		/// <summary>
		/// The add-in row adds no child data to dataList.
		/// </summary>
		protected override void PrepareChildData (List<TypedObjectData> dataList)
		{
		}

		#endregion // Base Overrides
	}
}
