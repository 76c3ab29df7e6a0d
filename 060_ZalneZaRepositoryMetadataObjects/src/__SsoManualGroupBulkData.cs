using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Common;


namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Object representing data entry in <see cref="SsoManualGroupBulk"/>.
	/// </summary>
	public sealed class SsoManualGroupBulkData : BulkDataBase
	{
		private SsoManualGroupPropertyValueBulk _bulkSsoManualGroupPropertyValue;
		private SsoCustomGroupManualGroupBulk _bulkSsoCustomGroupManualGroup;
		private SsoCustomUserManualGroupBulk _bulkSsoCustomUserManualGroup;
		private SsoManualGroupRoleBulk _bulkSsoManualGroupRole;
		private SsoManualUserManualGroupBulk _bulkSsoManualUserManualGroup;
		private SsoManualGroupBulk _bulkSsoManualGroup;

		/// <summary>
		/// The 6 passed to the base sizes the property array, so it must cover every ordinal index
		/// used by the properties and defaults below.
		/// </summary>
		internal SsoManualGroupBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(6, parentIndex, parentGetter)
		{
		}

		#region properties

		/// <summary>Gets or sets 'Name' property.</summary>
		public string Name
		{
			// Values are read and written by the descriptor's ordinal index, so a property's slot
			// is fixed by the descriptor rather than by its order here.
			get { return (string)Data[ObjectDescriptors.SsoManualGroup.Properties.Name.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualGroup.Properties.Name.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'Description' property.</summary>
		public string Description
		{
			get { return (string)Data[ObjectDescriptors.SsoManualGroup.Properties.Description.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualGroup.Properties.Description.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'IDParentManualGroup' property.</summary>
		public ObjectId IDParentManualGroup
		{
			// The raw slot value is converted with ToObjectId rather than cast, so the getter goes
			// through that conversion even when the slot was set from an ObjectId.
			get { return Data[ObjectDescriptors.SsoManualGroup.Properties.IDParentManualGroup.OrdinalIndex].ToObjectId(); }
			set { Data[ObjectDescriptors.SsoManualGroup.Properties.IDParentManualGroup.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'AccountDisabled' property.</summary>
		public bool AccountDisabled
		{
			// A direct cast to bool throws if the slot holds null, so reading this is only valid
			// once a default has been written into it.
			get { return (bool)Data[ObjectDescriptors.SsoManualGroup.Properties.AccountDisabled.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualGroup.Properties.AccountDisabled.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'Validity' property.</summary>
		public string Validity
		{
			get { return (string)Data[ObjectDescriptors.SsoManualGroup.Properties.Validity.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualGroup.Properties.Validity.OrdinalIndex] = value; }
		}

		#endregion


		#region Overrides

		/// <summary>Gets object type for corresponding data.</summary>
		internal override ObjectDescriptor ObjectType
		{
			get { return ObjectDescriptors.SsoManualGroup; }
		}

		#endregion

		/// <summary>
		/// Defaults are written by raw index, not by descriptor ordinal, so these numbers must stay
		/// in step with the ordinals of the matching properties.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
			// Slot 1 starts as an empty string and slot 4 as false; every other slot keeps
			// whatever the base class put there until a setter writes it.
			Data[1] = String.Empty; //InitializeDefaultValue
			Data[4] = false;//InitializeDefaultValue
		}
		#region
		/// <summary>
		/// Child bulks are added to the list only if their getter was ever called, so untouched
		/// children add nothing, and the order of these calls decides their order in the list.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
			// Property values are prepared before link and nested group bulks; changing this order
			// changes the order of rows in the combined list.
			if (_bulkSsoManualGroupPropertyValue != null)
				_bulkSsoManualGroupPropertyValue.PrepareBulkExecution(dataList);
			if (_bulkSsoCustomGroupManualGroup != null)
				_bulkSsoCustomGroupManualGroup.PrepareBulkExecution(dataList);
			if (_bulkSsoCustomUserManualGroup != null)
				_bulkSsoCustomUserManualGroup.PrepareBulkExecution(dataList);
			if (_bulkSsoManualGroupRole != null)
				_bulkSsoManualGroupRole.PrepareBulkExecution(dataList);
			if (_bulkSsoManualUserManualGroup != null)
				_bulkSsoManualUserManualGroup.PrepareBulkExecution(dataList);
			// The nested group bulk is a bulk of this same type, so preparing it recurses into its
			// own children, giving a tree of groups inside one batch.
			if (_bulkSsoManualGroup != null)
				_bulkSsoManualGroup.PrepareBulkExecution(dataList);
		}
		/// <summary>Gets child bulk for items of <see cref="SsoManualGroupPropertyValue"/> object.</summary>
		public SsoManualGroupPropertyValueBulk SsoManualGroupPropertyValueBulk { get { return _bulkSsoManualGroupPropertyValue ?? (_bulkSsoManualGroupPropertyValue = new SsoManualGroupPropertyValueBulk(2, () => Id)); } }
		/// <summary>Gets child bulk for items of <see cref="SsoCustomGroupManualGroup"/> object.</summary>
		public SsoCustomGroupManualGroupBulk SsoCustomGroupManualGroupBulk { get { return _bulkSsoCustomGroupManualGroup ?? (_bulkSsoCustomGroupManualGroup = new SsoCustomGroupManualGroupBulk(2, () => Id)); } }
		/// <summary>Gets child bulk for items of <see cref="SsoCustomUserManualGroup"/> object.</summary>
		public SsoCustomUserManualGroupBulk SsoCustomUserManualGroupBulk { get { return _bulkSsoCustomUserManualGroup ?? (_bulkSsoCustomUserManualGroup = new SsoCustomUserManualGroupBulk(2, () => Id)); } }
		/// <summary>Gets child bulk for items of <see cref="SsoManualGroupRole"/> object.</summary>
		public SsoManualGroupRoleBulk SsoManualGroupRoleBulk { get { return _bulkSsoManualGroupRole ?? (_bulkSsoManualGroupRole = new SsoManualGroupRoleBulk(1, () => Id)); } }
		/// <summary>Gets child bulk for items of <see cref="SsoManualUserManualGroup"/> object.</summary>
		public SsoManualUserManualGroupBulk SsoManualUserManualGroupBulk { get { return _bulkSsoManualUserManualGroup ?? (_bulkSsoManualUserManualGroup = new SsoManualUserManualGroupBulk(2, () => Id)); } }
		/// <summary>Gets child bulk for items of <see cref="SsoManualGroup"/> object.</summary>
		public SsoManualGroupBulk SsoManualGroupBulk { get { return _bulkSsoManualGroup ?? (_bulkSsoManualGroup = new SsoManualGroupBulk(3, () => Id)); } }
		#endregion
	}

	/// <summary>
	/// Bulk for inserting multiple <see cref="SsoManualUser"/> objects in optimized manner.
	/// </summary>
	/// <remarks>
	/// To insert objects into this bulk, use AddData() method.
	/// To insert items into child bulk or collection call ParentBulk().
	/// </remarks>
	public sealed class SsoManualUserBulk : BulkCollection
	{
		internal SsoManualUserBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}

		/// <summary>Adds new item to collection, which data can be filled then.</summary>
		public SsoManualUserBulkData AddData()
		{
			// The new entry inherits this bulk's parent index and getter, so every entry points at
			// the same parent slot and the same parent Id.
			var data = new SsoManualUserBulkData(ParentIndex, ParentGetter);
			// The entry is appended before the caller fills it, so values set on the returned
			// object after this call are still part of the bulk.
			Append(data);
			return data;
		}
	}
	/// <summary>
	/// Object representing data entry in <see cref="SsoManualUserBulk"/>.
	/// </summary>
	public sealed class SsoManualUserBulkData : BulkDataBase
	{
		private SsoManualUserPropertyValueBulk _bulkSsoManualUserPropertyValue;
		private SsoManualUserManualGroupBulk _bulkSsoManualUserManualGroup;
		private SsoManualUserRoleBulk _bulkSsoManualUserRole;

		/// <summary>
		/// Thirteen slots are reserved; the highest default written below is slot 8, and the
		/// remaining slots must fit the descriptor's ordinals.
		/// </summary>
		internal SsoManualUserBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(13, parentIndex, parentGetter)
		{
		}

		#region properties

		/// <summary>Gets or sets 'Name' property.</summary>
		public string Name
		{
			get { return (string)Data[ObjectDescriptors.SsoManualUser.Properties.Name.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.Name.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'Description' property.</summary>
		public string Description
		{
			get { return (string)Data[ObjectDescriptors.SsoManualUser.Properties.Description.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.Description.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'Password' property.</summary>
		public string Password
		{
			get { return (string)Data[ObjectDescriptors.SsoManualUser.Properties.Password.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.Password.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'PasswordDate' property.</summary>
		public DateTime PasswordDate
		{
			// A direct cast to DateTime throws on null; the default written into slot 4 keeps this
			// getter from failing when it is never set.
			get { return (DateTime)Data[ObjectDescriptors.SsoManualUser.Properties.PasswordDate.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.PasswordDate.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'ForcePasswordChange' property.</summary>
		public bool ForcePasswordChange
		{
			get { return (bool)Data[ObjectDescriptors.SsoManualUser.Properties.ForcePasswordChange.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.ForcePasswordChange.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'PasswordLifetimeCheckDisabled' property.</summary>
		public bool PasswordLifetimeCheckDisabled
		{
			get { return (bool)Data[ObjectDescriptors.SsoManualUser.Properties.PasswordLifetimeCheckDisabled.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.PasswordLifetimeCheckDisabled.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'AccountDisabled' property.</summary>
		public bool AccountDisabled
		{
			get { return (bool)Data[ObjectDescriptors.SsoManualUser.Properties.AccountDisabled.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.AccountDisabled.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'BadLoginCount' property.</summary>
		public int BadLoginCount
		{
			get { return (int)Data[ObjectDescriptors.SsoManualUser.Properties.BadLoginCount.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.BadLoginCount.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'Culture' property.</summary>
		public string Culture
		{
			get { return (string)Data[ObjectDescriptors.SsoManualUser.Properties.Culture.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.Culture.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'Validity' property.</summary>
		public string Validity
		{
			get { return (string)Data[ObjectDescriptors.SsoManualUser.Properties.Validity.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.Validity.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'UserSecurity' property.</summary>
		public string UserSecurity
		{
			get { return (string)Data[ObjectDescriptors.SsoManualUser.Properties.UserSecurity.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.UserSecurity.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'PasswordHistory' property.</summary>
		public string PasswordHistory
		{
			get { return (string)Data[ObjectDescriptors.SsoManualUser.Properties.PasswordHistory.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoManualUser.Properties.PasswordHistory.OrdinalIndex] = value; }
		}

		#endregion


		#region Overrides

		/// <summary>Gets object type for corresponding data.</summary>
		internal override ObjectDescriptor ObjectType
		{
			get { return ObjectDescriptors.SsoManualUser; }
		}

		#endregion

		protected override void InitializeDefaultValues()
		{
			Data[1] = String.Empty; //InitializeDefaultValue
			// The default is the local time taken when the entry's defaults are set, not when the
			// bulk runs, so a long gap before executing leaves an older value.
			Data[4] = DateTime.Now;//InitializeDefaultValue
			Data[5] = false;//InitializeDefaultValue
			Data[6] = false;//InitializeDefaultValue
			Data[7] = false;//InitializeDefaultValue
			// Slot 8 holds an int, so the default must be a boxed int 0; a different numeric type
			// would make the int cast in the getter throw.
			Data[8] = 0;//InitializeDefaultValue
		}
		#region
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
			if (_bulkSsoManualUserPropertyValue != null)
				_bulkSsoManualUserPropertyValue.PrepareBulkExecution(dataList);
			if (_bulkSsoManualUserManualGroup != null)
				_bulkSsoManualUserManualGroup.PrepareBulkExecution(dataList);
			if (_bulkSsoManualUserRole != null)
				_bulkSsoManualUserRole.PrepareBulkExecution(dataList);
		}
		/// <summary>Gets child bulk for items of <see cref="SsoManualUserPropertyValue"/> object.</summary>
		public SsoManualUserPropertyValueBulk SsoManualUserPropertyValueBulk { get { return _bulkSsoManualUserPropertyValue ?? (_bulkSsoManualUserPropertyValue = new SsoManualUserPropertyValueBulk(2, () => Id)); } }
		/// <summary>Gets child bulk for items of <see cref="SsoManualUserManualGroup"/> object.</summary>
		public SsoManualUserManualGroupBulk SsoManualUserManualGroupBulk { get { return _bulkSsoManualUserManualGroup ?? (_bulkSsoManualUserManualGroup = new SsoManualUserManualGroupBulk(1, () => Id)); } }
		/// <summary>Gets child bulk for items of <see cref="SsoManualUserRole"/> object.</summary>
		public SsoManualUserRoleBulk SsoManualUserRoleBulk { get { return _bulkSsoManualUserRole ?? (_bulkSsoManualUserRole = new SsoManualUserRoleBulk(1, () => Id)); } }
		#endregion
	}
	/// <summary>
	/// Bulk for inserting multiple <see cref="SsoManualUserManualGroup"/> objects in optimized manner.
	/// </summary>
	/// <remarks>
	/// To insert objects into this bulk, use AddData() method.
	/// To insert items into child bulk or collection call ParentBulk().
	/// </remarks>
	public sealed class SsoManualUserManualGroupBulk : BulkCollection
	{
		internal SsoManualUserManualGroupBulk(int parentIndex, Func<ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}

		/// <summary>Adds new item to collection, which data can be filled then.</summary>
		public SsoManualUserManualGroupBulkData AddData()
		{
			var data = new SsoManualUserManualGroupBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
	}
	/// <summary>
	/// Object representing data entry in <see cref="SsoManualUserManualGroupBulk"/>.
	/// </summary>
	public sealed class SsoManualUserManualGroupBulkData : BulkDataBase
	{
		/// <summary>
		/// Three slots are reserved for a link row that exposes only two relation properties.
		/// </summary>
		internal SsoManualUserManualGroupBulkData(int parentIndex, Func<ObjectId> parentGetter) : base(3, parentIndex, parentGetter)
		{
		}

		#region properties

		/// <summary>Gets or sets 'SsoManualUserID' relation.</summary>
		public ObjectId SsoManualUserID
		{
			get { return Data[ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualUser.OrdinalIndex].ToObjectId(); }
			set { Data[ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualUser.OrdinalIndex] = value; }
		}

		/// <summary>Gets or sets 'SsoManualGroupID' relation.</summary>
		public ObjectId SsoManualGroupID
		{
			get { return Data[ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualGroup.OrdinalIndex].ToObjectId(); }
			set { Data[ObjectDescriptors.SsoManualUserManualGroup.Properties.IDManualGroup.OrdinalIndex] = value; }
		}

		#endregion


		#region Overrides

		/// <summary>Gets object type for corresponding data.</summary>
		internal override ObjectDescriptor ObjectType
		{
			get { return ObjectDescriptors.SsoManualUserManualGroup; }
		}

		#endregion

		/// <summary>
		/// No defaults are set, so any relation slot left unset stays at whatever the base class
		/// put there.
		/// </summary>
		protected override void InitializeDefaultValues()
		{
		}
		#region
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
		}
		#endregion
	}

}
