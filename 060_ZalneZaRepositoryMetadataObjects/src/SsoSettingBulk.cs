/*
 * Collects SsoSetting rows for bulk execution. AddData creates each row with the collection's
 * parent index and parent getter, appends it, and hands it back to be filled in. Each row keeps
 * its values in the base class's Data slots, at ordinals taken from the SsoSetting descriptor. Its
 * getters unbox the stored object with a direct cast. InitializeDefaultValues puts typed zero,
 * empty-string and false values into most slots so those getters work on a fresh row, and the row
 * has no child collections.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// SsoSetting
	/// </summary>
	public sealed class SsoSettingBulk : BulkCollection
	{
		internal SsoSettingBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		public SsoSettingBulkData AddData()
		{
			// The new row shares the collection's parent index and getter, so every row added here
			// resolves its parent through the same getter.
			SsoSettingBulkData child = new SsoSettingBulkData(ParentIndex, ParentGetter);
			Append(child);
			return child;
		}
	}

	/// <summary>
	/// SsoSetting
	/// </summary>
	public sealed class SsoSettingBulkData : BulkDataBase
	{
		internal SsoSettingBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(18, parentIndex, parentGetter)
		{
		}

		#region Properties

		/// <summary>
		/// SSO GUID
		/// </summary>
		public ObjectId SSOGuid
		{
			// This is a direct cast, not DataConversion.ToObjectId as used by the id getters of
			// other row classes, so the slot must already hold an ObjectId.
			get { return (ObjectId)Data[ObjectDescriptors.SsoSetting.Properties.SSOGuid.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.SSOGuid.OrdinalIndex] = value; }
		}

		/// <summary>
		/// TicketTimeout
		/// </summary>
		public int TicketTimeout
		{
			// Unboxing to int works only when the slot holds a boxed int. A null slot, or a boxed
			// value of another numeric type such as long, makes the getter throw.
			get { return (int)Data[ObjectDescriptors.SsoSetting.Properties.TicketTimeout.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.TicketTimeout.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get { return (string)Data[ObjectDescriptors.SsoSetting.Properties.Name.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.Name.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Description
		/// </summary>
		public string Description
		{
			get { return (string)Data[ObjectDescriptors.SsoSetting.Properties.Description.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.Description.OrdinalIndex] = value; }
		}

		/// <summary>
		/// PasswordMinimumLength
		/// </summary>
		public int PasswordMinimumLength
		{
			get { return (int)Data[ObjectDescriptors.SsoSetting.Properties.PasswordMinimumLength.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.PasswordMinimumLength.OrdinalIndex] = value; }
		}

		/// <summary>
		/// PasswordMaximumLength
		/// </summary>
		public int PasswordMaximumLength
		{
			get { return (int)Data[ObjectDescriptors.SsoSetting.Properties.PasswordMaximumLength.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.PasswordMaximumLength.OrdinalIndex] = value; }
		}

		/// <summary>
		/// PasswordLifeTime
		/// </summary>
		public int PasswordLifeTime
		{
			get { return (int)Data[ObjectDescriptors.SsoSetting.Properties.PasswordLifeTime.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.PasswordLifeTime.OrdinalIndex] = value; }
		}

		/// <summary>
		/// PasswordMaximumHistorySize
		/// </summary>
		public int PasswordMaximumHistorySize
		{
			get { return (int)Data[ObjectDescriptors.SsoSetting.Properties.PasswordMaximumHistorySize.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.PasswordMaximumHistorySize.OrdinalIndex] = value; }
		}

		/// <summary>
		/// MaximumBadLogins
		/// </summary>
		public int MaximumBadLogins
		{
			get { return (int)Data[ObjectDescriptors.SsoSetting.Properties.MaximumBadLogins.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.MaximumBadLogins.OrdinalIndex] = value; }
		}

		/// <summary>
		/// MaximumRepeatedChars
		/// </summary>
		public int MaximumRepeatedChars
		{
			get { return (int)Data[ObjectDescriptors.SsoSetting.Properties.MaximumRepeatedChars.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.MaximumRepeatedChars.OrdinalIndex] = value; }
		}

		/// <summary>
		/// PasswordCaseSensitive
		/// </summary>
		public bool PasswordCaseSensitive
		{
			// The same exact-type unboxing rule applies to every bool getter here, so each slot
			// must hold a boxed bool before it is read.
			get { return (bool)Data[ObjectDescriptors.SsoSetting.Properties.PasswordCaseSensitive.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.PasswordCaseSensitive.OrdinalIndex] = value; }
		}

		/// <summary>
		/// UseLowerChar
		/// </summary>
		public bool UseLowerChar
		{
			get { return (bool)Data[ObjectDescriptors.SsoSetting.Properties.UseLowerChar.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.UseLowerChar.OrdinalIndex] = value; }
		}

		/// <summary>
		/// UserUpperChar
		/// </summary>
		public bool UserUpperChar
		{
			get { return (bool)Data[ObjectDescriptors.SsoSetting.Properties.UserUpperChar.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.UserUpperChar.OrdinalIndex] = value; }
		}

		/// <summary>
		/// UseNumberChar
		/// </summary>
		public bool UseNumberChar
		{
			get { return (bool)Data[ObjectDescriptors.SsoSetting.Properties.UseNumberChar.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.UseNumberChar.OrdinalIndex] = value; }
		}

		/// <summary>
		/// UseSpecialChar
		/// </summary>
		public bool UseSpecialChar
		{
			get { return (bool)Data[ObjectDescriptors.SsoSetting.Properties.UseSpecialChar.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.UseSpecialChar.OrdinalIndex] = value; }
		}

		/// <summary>
		/// AllowNameAsPassword
		/// </summary>
		public bool AllowNameAsPassword
		{
			get { return (bool)Data[ObjectDescriptors.SsoSetting.Properties.AllowNameAsPassword.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.AllowNameAsPassword.OrdinalIndex] = value; }
		}

		/// <summary>
		/// DisablePasswordPolicy
		/// </summary>
		public bool DisablePasswordPolicy
		{
			get { return (bool)Data[ObjectDescriptors.SsoSetting.Properties.DisablePasswordPolicy.OrdinalIndex]; }
			set { Data[ObjectDescriptors.SsoSetting.Properties.DisablePasswordPolicy.OrdinalIndex] = value; }
		}


		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.SsoSetting; } }

		protected override void InitializeDefaultValues()
		{
			// Defaults fill slots 2, 3 and 5 to 17, and slots 0, 1 and 4 are left unset here. Each
			// literal's type matters because the getters unbox to the exact type: 0 stores an int,
			// false stores a bool, and string.Empty stores a non-null string.
			Data[2] = 0;
			Data[3] = string.Empty;
			Data[5] = 0;
			Data[6] = 0;
			Data[7] = 0;
			Data[8] = 0;
			Data[9] = 0;
			Data[10] = 0;
			Data[11] = false;
			Data[12] = false;
			Data[13] = false;
			Data[14] = false;
			Data[15] = false;
			Data[16] = false;
			Data[17] = false;
		}

		/// <summary>
		/// There are no child collections to forward, so this method adds nothing to the list.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
		}

		#endregion
	}
}
