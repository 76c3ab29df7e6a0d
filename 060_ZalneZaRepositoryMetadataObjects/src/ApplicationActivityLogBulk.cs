/*
 * Builds bulk rows of ApplicationActivityLog values under one parent.
 * ApplicationActivityLogBulk.AddData creates a row with the collection's ParentIndex and
 * ParentGetter, appends it, and returns it so the caller can fill it in place.
 * ApplicationActivityLogBulkData reads and writes the inherited Data store, one slot per property,
 * located by the OrdinalIndex of the matching ApplicationActivityLog descriptor property. Only
 * IDApplicationBookingStore converts through DataConversion.ToObjectId; the other ID properties
 * cast the slot directly. InitializeDefaultValues fills Time, Action and ResultValue so that their
 * getters have a value to unbox.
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
	/// ApplicationActivityLog bulk object.
	/// </summary>
	public sealed class ApplicationActivityLogBulk : BulkCollection
	{
		#region Constructors
		internal ApplicationActivityLogBulk(Int32 parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}
		#endregion // Constructors

		#region Commands
		public ApplicationActivityLogBulkData AddData()
		{
			// The row gets the same parent index and getter as this collection, so each row built
			// by AddData is tied to one parent.
			ApplicationActivityLogBulkData data = new ApplicationActivityLogBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
		#endregion // Commands
	}

	/// <summary>
	/// ApplicationActivityLog bulk data object.
	/// </summary>
	public sealed class ApplicationActivityLogBulkData : BulkDataBase
	{
		#region Constructors
		/// <summary>
		/// Both parent arguments pass to BulkDataBase unchanged, together with the fixed first
		/// argument.
		/// </summary>
		internal ApplicationActivityLogBulkData(Int32 parentIndex, Func<ObjectId> parentGetter) : base(16, parentIndex, parentGetter)
		{
		}

		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Gets/sets the UserID.
		/// </summary>
		public ObjectId UserID
		{
			get
			{
				// This is a direct cast, not DataConversion.ToObjectId, so the slot must already
				// hold an ObjectId or null; anything else throws InvalidCastException.
				return (ObjectId)Data[ObjectDescriptors.ApplicationActivityLog.Properties.UserID.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.UserID.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Time.
		/// </summary>
		public DateTime Time
		{
			get
			{
				// Unboxing a null slot throws NullReferenceException; the DateTime.Now default set
				// in InitializeDefaultValues keeps a fresh row readable.
				return (DateTime)Data[ObjectDescriptors.ApplicationActivityLog.Properties.Time.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.Time.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Action.
		/// </summary>
		public Int32 Action
		{
			get
			{
				// Unboxes to Int32; the setter stores an Int32 and the default is 0, so the types
				// match.
				return (Int32)Data[ObjectDescriptors.ApplicationActivityLog.Properties.Action.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.Action.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the ResultValue.
		/// </summary>
		public Int32 ResultValue
		{
			get
			{
				return (Int32)Data[ObjectDescriptors.ApplicationActivityLog.Properties.ResultValue.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.ResultValue.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Reference.
		/// </summary>
		public ObjectId Reference
		{
			get
			{
				// Cast in the same way as UserID, so a null slot returns null.
				return (ObjectId)Data[ObjectDescriptors.ApplicationActivityLog.Properties.Reference.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.Reference.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Module.
		/// </summary>
		public String Module
		{
			get
			{
				// No default is set for Module or the other string slots, so until one is assigned
				// the getter returns whatever the slot holds, and null casts to null.
				return (String)Data[ObjectDescriptors.ApplicationActivityLog.Properties.Module.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.Module.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Year.
		/// </summary>
		public String Year
		{
			get
			{
				// Year is kept as a String, not a number; the setter stores it unchanged.
				return (String)Data[ObjectDescriptors.ApplicationActivityLog.Properties.Year.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.Year.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Period.
		/// </summary>
		public String Period
		{
			get
			{
				return (String)Data[ObjectDescriptors.ApplicationActivityLog.Properties.Period.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.Period.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Scenario.
		/// </summary>
		public String Scenario
		{
			get
			{
				return (String)Data[ObjectDescriptors.ApplicationActivityLog.Properties.Scenario.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.Scenario.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the GroupInfo.
		/// </summary>
		public String GroupInfo
		{
			get
			{
				return (String)Data[ObjectDescriptors.ApplicationActivityLog.Properties.GroupInfo.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.GroupInfo.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the ExtendedInfo.
		/// </summary>
		public String ExtendedInfo
		{
			get
			{
				return (String)Data[ObjectDescriptors.ApplicationActivityLog.Properties.ExtendedInfo.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.ExtendedInfo.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the Computer.
		/// </summary>
		public String Computer
		{
			get
			{
				return (String)Data[ObjectDescriptors.ApplicationActivityLog.Properties.Computer.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.Computer.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the IPAdress.
		/// </summary>
		public String IPAdress
		{
			get
			{
				return (String)Data[ObjectDescriptors.ApplicationActivityLog.Properties.IPAdress.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.IPAdress.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the IDProject.
		/// </summary>
		public ObjectId IDProject
		{
			get
			{
				// Direct cast, as for UserID and Reference.
				return (ObjectId)Data[ObjectDescriptors.ApplicationActivityLog.Properties.IDProject.OrdinalIndex];
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.IDProject.OrdinalIndex] = value;
			}
		}

		/// <summary>
		/// Gets/sets the IDApplicationBookingStore.
		/// </summary>
		public ObjectId IDApplicationBookingStore
		{
			get
			{
				// This is the one ID here that is read through DataConversion.ToObjectId rather
				// than a direct cast.
				return DataConversion.ToObjectId(Data[ObjectDescriptors.ApplicationActivityLog.Properties.IDApplicationBookingStore.OrdinalIndex]);
			}
			
			set
			{
				Data[ObjectDescriptors.ApplicationActivityLog.Properties.IDApplicationBookingStore.OrdinalIndex] = value;
			}
		}


		#endregion // Properties

		#region Base Overrides
		internal override ObjectDescriptor ObjectType
		{
			get
			{
				return ObjectDescriptors.ApplicationActivityLog;
			}
		}

		protected override void InitializeDefaultValues ()
		{
			// DateTime.Now is local time taken when the defaults are applied, so a row that is
			// never given a Time carries its creation time.
			Data[ObjectDescriptors.ApplicationActivityLog.Properties.Time.OrdinalIndex] = DateTime.Now;
			// Action and ResultValue get a boxed int 0, so their Int32 unboxing getters succeed
			// before any set.
			Data[ObjectDescriptors.ApplicationActivityLog.Properties.Action.OrdinalIndex] = 0;
			Data[ObjectDescriptors.ApplicationActivityLog.Properties.ResultValue.OrdinalIndex] = 0;
		}

		/// <summary>
		/// The log row has no child data, so dataList is left unchanged.
		/// </summary>
		protected override void PrepareChildData (List<TypedObjectData> dataList)
		{
		}

		#endregion // Base Overrides
	}
}
