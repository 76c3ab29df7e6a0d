namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Metadata.Objects.View;
	using PostSharp.Aspects;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using ZalneZa.Repository.Resources;
	using Svg;
	using System.Windows.Forms;
	using System.Linq;
	using System.Runtime.Serialization;
	using System.ComponentModel.DataAnnotations;
	using System.IO.Compression;

	/// <summary>
	/// A class (meta type) representing a single instance of <see cref="ApplicationParticipationReserve"/>.	</summary>
	public partial class ApplicationParticipationReserve : DataObjectBase
	{
		/// <summary>
		/// Description of a ApplicationParticipationReserve object. </summary>
		public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.ApplicationParticipationReserve ObjectType = ObjectDescriptors.ApplicationParticipationReserve;

		#region Constructors

		/// <summary>
		/// The protected constructor for the class. Use the RepositoryFactory to instantiate a new object. </summary>
		protected internal ApplicationParticipationReserve()
		{
		}

		#endregion

		#region Array Management

		/// <inheritdoc/>
		public override ObjectDescriptor GetObjectType()
		{
			return ObjectType;
		}

		/// <summary>
		/// Initial capacity of the raw data array, matching the number of stored properties.
		/// </summary>
		internal override int InitialCapacity
		{
			get { return 23; }
		}

		internal override void Cleanup()
		{
			// Invalidates the raw data, so the object is no longer valid after cleanup.
			RawData.Invalidate();
		}

		/// <summary>
		/// Nothing to do, since a reserve holds no child collections.
		/// </summary>
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		#endregion

		#region Free

		/// <inheritdoc/>
		protected override void FreeChildUnchangedLazyProperties()
		{
		}
		#endregion

		#region Child Member Management And Events Handlers

		internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
		{
			var changedId = notification.ObjectTypePacket.Unwrap();
		}

		internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
		{
		}

		/// <summary>
		/// A reserve accepts no child objects, so this always returns false.
		/// </summary>
		internal override Boolean AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
		{
			var childPropertyType = dataObject.GetObjectType();

			return false;
		}
		#endregion

		#region Update
		/// <summary>
		/// Objects that are not valid, or not checked out and not new, count as a successful update
		/// without any write. False is returned only when UpdateData fails.
		/// </summary>
		internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!UpdateData(throwException, immediateCheckin))
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion

		#region Parent Integrity Methods

		internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
		{
			// A null parent always counts as a match.
			if (parentObject == null)
			{
				return true;
			}
			// Parenthood is decided only by the stored IDPartChange, read as seen by the given
			// user.
			if (parentObject.Id == this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDPartChange))
			{
				return true;
			}
			return false;
		}

		internal override void OnObjectParentChanged(UserDescriptor user)
		{
			// Reads the parent id for the given user, which may differ from CurrentUser.
			this.ApplyParentChanges(this.RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDPartChange));
		}

		#endregion

		#region Bulk Loading
        /// <summary>
        /// Defines, how object data from various collections in the object tree should be saved into the objects. </summary>
        /// <param name="bulkData">A <see cref="Dictionary{ObjectDescriptor, BulkLoadData}"/> object. </param>
        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
		{
		}

		#endregion Bulk Loading

		#region Related Object Access
		#region History

		/// <summary>
		/// Provide access to the History collection of an ApplicationParticipationReserve object. </summary>
		public ApplicationParticipationReserveHistories History 
		{ 
			get 
			{ 
				// Creates a new history collection on every access, bound to this reserve.
				return this.Repository.Factory.CreateApplicationParticipationReserveHistories(this.Repository, this);
			} 
		}
		
		#endregion

		#endregion

		#region Properties

		#region IDPartChange
		/// <summary>
		/// The unique identifier of a part change object associated with the reserve. </summary>
 		[DataMember]
		public ObjectId IDPartChange
		{
			get
			{
				return this.GetValue<ObjectId>(ObjectType.Properties.IDPartChange);
			}
			set
			{
				// Validation runs before the value is stored, and the parent-change handling runs
				// after it. If the order were reversed, ApplyParentChanges would see the old id.
				ValidatePropertyValue(ObjectType.Properties.IDPartChange, value);
				this.SetValue<ObjectId>(ObjectType.Properties.IDPartChange, value);
				OnObjectParentChanged(this.CurrentUser);
			}
		}
        
		/// <summary>
		/// Gets the related <see cref="ApplicationParticipationChange"/> object. </summary>
		[DataMember]
		public ApplicationParticipationChange PartChange
		{
			get
			{
				// Looks up the parent on every read. Returns null when IDPartChange is null or
				// empty.
				return ApplicationParticipationChanges.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDPartChange), true);
			}
		}

		#endregion

		#region ReserveNumber
		/// <summary>
		/// A number that refers to a reserve in entity tables. </summary>
 		[DataMember]
		public int ReserveNumber
		{
			get
			{
				return this.GetValue<int>(ObjectType.Properties.ReserveNumber);
			}
			set
			{
				this.ValidatePropertyValue<int>(ObjectType.Properties.ReserveNumber, value);
				this.SetValue<int>(ObjectType.Properties.ReserveNumber, value);
			}
		}

		#endregion

		#region Account
		/// <summary>
		/// The reserve account that the amount is debited to. </summary>
 		[DataMember]
		public String Account
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.Account);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Account, value);
				this.SetValue<String>(ObjectType.Properties.Account, value);
			}
		}

		#endregion

		#region ContraAccount
		/// <summary>
		/// The contra account that the amount is credited to. </summary>
 		[DataMember]
		public String ContraAccount
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.ContraAccount);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ContraAccount, value);
				this.SetValue<String>(ObjectType.Properties.ContraAccount, value);
			}
		}

		#endregion

		#region Value
		/// <summary>
		/// A reserve accumulated value. </summary>
 		[DataMember]
		public double Value
		{
			get
			{
				return this.GetValue<double>(ObjectType.Properties.Value);
			}
			set
			{
				this.ValidatePropertyValue<double>(ObjectType.Properties.Value, value);
				this.SetValue<double>(ObjectType.Properties.Value, value);
			}
		}

		#endregion

		#region Amortization
		/// <summary>
		/// An amount from the general ledger which is used to reverse the buildup of a reserve. </summary>
 		[DataMember]
		public double Amortization
		{
			get
			{
				return this.GetValue<double>(ObjectType.Properties.Amortization);
			}
			set
			{
				this.ValidatePropertyValue<double>(ObjectType.Properties.Amortization, value);
				this.SetValue<double>(ObjectType.Properties.Amortization, value);
			}
		}

		#endregion

		#region AmortizationType
		/// <summary>
		/// Identifies whether the reserve is amortized on an amortization segment or a pro rata basis. </summary>
 		[DataMember]
		public int AmortizationType
		{
			get
			{
				return this.GetValue<int>(ObjectType.Properties.AmortizationType);
			}
			set
			{
				this.ValidatePropertyValue<int>(ObjectType.Properties.AmortizationType, value);
				this.SetValue<int>(ObjectType.Properties.AmortizationType, value);
			}
		}

		#endregion

		#region AmortizationStartYear
		/// <summary>
		/// The start year for the reserve amortization on an amortization segment or a pro rata basis. </summary>
 		[DataMember]
		public int? AmortizationStartYear
		{
			get
			{
				return this.GetValue<int?>(ObjectType.Properties.AmortizationStartYear);
			}
			set
			{
				// Validated as int even though the property is nullable, so how null is handled is
				// left to the validator.
				this.ValidatePropertyValue<int>(ObjectType.Properties.AmortizationStartYear, value);
				this.SetValue<int?>(ObjectType.Properties.AmortizationStartYear, value);
			}
		}

		#endregion

		#region AmortizationStartPeriod
		/// <summary>
		/// The amortization start period for amortization on an amortization segment or a pro rata basis. </summary>
 		[DataMember]
		public String AmortizationStartPeriod
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.AmortizationStartPeriod);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.AmortizationStartPeriod, value);
				this.SetValue<String>(ObjectType.Properties.AmortizationStartPeriod, value);
			}
		}

		#endregion

		#region AmortizationEndYear
		/// <summary>
		/// The end year for amortization on an amortization segment or a pro rata basis. </summary>
 		[DataMember]
		public int? AmortizationEndYear
		{
			get
			{
				return this.GetValue<int?>(ObjectType.Properties.AmortizationEndYear);
			}
			set
			{
				// Validated as int even though the property is nullable, so how null is handled is
				// left to the validator.
				this.ValidatePropertyValue<int>(ObjectType.Properties.AmortizationEndYear, value);
				this.SetValue<int?>(ObjectType.Properties.AmortizationEndYear, value);
			}
		}

		#endregion

		#region AmortizationEndPeriod
		/// <summary>
		/// The amortization end period for amortization on an amortization segment or a pro rata basis. </summary>
 		[DataMember]
		public String AmortizationEndPeriod
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.AmortizationEndPeriod);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.AmortizationEndPeriod, value);
				this.SetValue<String>(ObjectType.Properties.AmortizationEndPeriod, value);
			}
		}

		#endregion

		#region Closed
		/// <summary>
		/// The setting that specifies whether the reserve is turned off, not in use. </summary>
 		[DataMember]
		public bool Closed
		{
			get
			{
				return this.GetValue<bool>(ObjectType.Properties.Closed);
			}
			set
			{
				this.ValidatePropertyValue<bool>(ObjectType.Properties.Closed, value);
				this.SetValue<bool>(ObjectType.Properties.Closed, value);
			}
		}

		#endregion

		#region DetailAccount
		/// <summary>
		/// The account for the needed / loss entity. </summary>
 		[DataMember]
		public String DetailAccount
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.DetailAccount);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.DetailAccount, value);
				this.SetValue<String>(ObjectType.Properties.DetailAccount, value);
			}
		}

		#endregion

		#region DetailContraAccount
		/// <summary>
		/// The contra account for the needed / loss entity. </summary>
 		[DataMember]
		public String DetailContraAccount
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.DetailContraAccount);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.DetailContraAccount, value);
				this.SetValue<String>(ObjectType.Properties.DetailContraAccount, value);
			}
		}

		#endregion

		#region Segment1
		/// <summary>
		/// Entity's sb2 key for the shareholder/member for amortization. </summary>
 		[DataMember]
		public String Segment1
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.Segment1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Segment1, value);
				this.SetValue<String>(ObjectType.Properties.Segment1, value);
			}
		}

		#endregion

		#region PartnerSegment1
		/// <summary>
		/// Entity's sb2 partner key for the shareholder/member for amortization. </summary>
 		[DataMember]
		public String PartnerSegment1
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.PartnerSegment1);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.PartnerSegment1, value);
				this.SetValue<String>(ObjectType.Properties.PartnerSegment1, value);
			}
		}

		#endregion

		#region Segment2
		/// <summary>
		/// Entity's sb2 key for the shareholder/member for amortization. </summary>
 		[DataMember]
		public String Segment2
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.Segment2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Segment2, value);
				this.SetValue<String>(ObjectType.Properties.Segment2, value);
			}
		}

		#endregion

		#region PartnerSegment2
		/// <summary>
		/// Entity's sb2 partner key for the shareholder for amortization. </summary>
 		[DataMember]
		public String PartnerSegment2
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.PartnerSegment2);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.PartnerSegment2, value);
				this.SetValue<String>(ObjectType.Properties.PartnerSegment2, value);
			}
		}

		#endregion

		#region Segment3
		/// <summary>
		/// Entity's sb3 key for the shareholder for amortization. </summary>
 		[DataMember]
		public String Segment3
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.Segment3);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.Segment3, value);
				this.SetValue<String>(ObjectType.Properties.Segment3, value);
			}
		}

		#endregion

		#region PartnerSegment3
		/// <summary>
		/// Entity's sb3 partner key for the shareholder for amortization. </summary>
 		[DataMember]
		public String PartnerSegment3
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.PartnerSegment3);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.PartnerSegment3, value);
				this.SetValue<String>(ObjectType.Properties.PartnerSegment3, value);
			}
		}

		#endregion

		#region AmortLevel
		/// <summary>
		/// Entity's sb1 level for the sb1 key, which is used for amortization. </summary>
 		[DataMember]
		public String AmortLevel
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.AmortLevel);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.AmortLevel, value);
				this.SetValue<String>(ObjectType.Properties.AmortLevel, value);
			}
		}

		#endregion

		#region ReserveAccount
		/// <summary>
		/// The reserve account by which value/amortization was set up. </summary>
 		[DataMember]
		public String ReserveAccount
		{
			get
			{
				return this.GetValue<String>(ObjectType.Properties.ReserveAccount);
			}
			set
			{
				ValidatePropertyValue(ObjectType.Properties.ReserveAccount, value);
				this.SetValue<String>(ObjectType.Properties.ReserveAccount, value);
			}
		}

		#endregion

#endregion

		#region Default Values

		/// <summary>
		/// Only the number, value, amortization, type and Closed fields get defaults. Strings and
		/// the nullable years start unset.
		/// </summary>
		internal override void InitializeDefaultValues(ArrayList data)
		{
			data[ObjectType.Properties.ReserveNumber.Index] = 0;
			data[ObjectType.Properties.Value.Index] = 0.0;
			data[ObjectType.Properties.Amortization.Index] = 0.0;
			data[ObjectType.Properties.AmortizationType.Index] = 0;
			data[ObjectType.Properties.Closed.Index] = false;
		}

		#endregion
	}
}
