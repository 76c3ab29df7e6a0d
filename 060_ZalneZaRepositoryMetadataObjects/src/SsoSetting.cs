/*
 * Holds the SSO-wide settings record: a ticket timeout, an SSO guid, a name and description, and a
 * set of password-policy values, all kept in raw data through typed properties. Merge builds a new
 * UserSecuritySettings in which each null field of the caller's settings is filled from the
 * matching stored value. Only edits are protocolled, with a description listing the value of each
 * property except Name, SSOGuid and Description. The object has no parent other than null and
 * accepts no children. New records start with zero, false and empty-string defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Audit;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class SsoSetting : DataObjectBase 
    {
        /// <summary>
        /// To avoid redundancy instead of making use of Null values in UserSecuritySettings class object itself
        /// we are supposed to zip up its properties with SsoSetting for the null valued properties
        /// and resulted object will be handed back to IAM
        /// </summary>
        public UserSecuritySettings Merge(UserSecuritySettings userSettings)
        {
            // A null argument is treated as settings with every field null, so the result then
            // carries only this record's stored values.
            if (userSettings == null)
                userSettings = new UserSecuritySettings();

            // Each field of the caller's settings wins when it has a value, and ?? falls back to
            // the stored one. For example, MinimumPasswordLength 12 against a stored
            // PasswordMinimumLength of 8 gives 12, while a null gives 8. The property names differ
            // between the two types, so each pairing must be kept as listed. TicketTimeout and
            // DisablePasswordPolicy are not carried over. A new object is returned and the
            // argument is left unchanged.
            var mergedSettings = new UserSecuritySettings
            {
                AllowNameAsPassword = userSettings.AllowNameAsPassword ?? this.AllowNameAsPassword,
                MaximumBadLoginAttemps = userSettings.MaximumBadLoginAttemps ?? this.MaximumBadLogins,
                MaximumNumberOfRepeatedCharacters = userSettings.MaximumNumberOfRepeatedCharacters ?? this.MaximumRepeatedChars,
                MaximumPasswordHistorySize = userSettings.MaximumPasswordHistorySize ?? this.PasswordMaximumHistorySize,
                MaximumPasswordLength = userSettings.MaximumPasswordLength ?? this.PasswordMaximumLength,
				MinimumPasswordLength = userSettings.MinimumPasswordLength ?? this.PasswordMinimumLength,
                RequestLowerCharInPassword = userSettings.RequestLowerCharInPassword ?? this.UseLowerChar,
                RequestUpperCharInPassword = userSettings.RequestUpperCharInPassword ?? this.UserUpperChar,
                RequestNumberInPassword = userSettings.RequestNumberInPassword ?? this.UseNumberChar,
                RequestSpecialCharInPassword = userSettings.RequestSpecialCharInPassword ?? this.UseSpecialChar,
                MaximumPasswordLifeTime = userSettings.MaximumPasswordLifeTime ?? this.PasswordLifeTime,
                UseCaseSensitivePassword = userSettings.UseCaseSensitivePassword ?? this.PasswordCaseSensitive
            };
            return mergedSettings;
        }

        #region Internal methods


        /// <summary>
        /// ObjectEdited is the only action type this object protocols.
        /// </summary>
        internal override ObjectProtocolActionType EnableProtocolling
        {
            get { return ObjectProtocolActionType.ObjectEdited; }
        }

        /// <summary>
        /// For an edit, each property in descriptor order that passes IsProtocolledProperty is
        /// appended as "name=value, ", giving for example "Edit SSO Settings: X=30, Y=True, " with
        /// the trailing separator kept. Any other action type yields null.
        /// </summary>
        internal override string GetObjectProtocolDescription(ObjectProtocolActionType actionType)
        {
            if (actionType == ObjectProtocolActionType.ObjectEdited)
            {
                var description = new System.Text.StringBuilder();
                description.Append("Edit SSO Settings: ");
                foreach (PropertyDescriptor property in ObjectType.Properties)
                {
                    if (IsProtocolledProperty(property))
                    {
                        description.AppendFormat("{0}={1}, ", property.Name, GetValue<object>(property));
                    }
                }
                return description.ToString();
            }
            return null;
        }

        internal override  Common.Metadata.Administration.ProtocolGroup ProtocolGroup
        {
            get { return Common.Metadata.Administration.ProtocolGroup.SsoSettings; }
        }

        /// <summary>
        /// Only Name, SSOGuid and Description are excluded, so any other property the descriptor
        /// lists is included in the protocol text.
        /// </summary>
        private bool IsProtocolledProperty(PropertyDescriptor property)
        {
            if (property == ObjectType.Properties.Name)
            {
                return false;
            }
            if (property == ObjectType.Properties.SSOGuid)
            {
                return false;
            }
            if( property == ObjectType.Properties.Description)
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Identifies the record by its Name value, which defaults to an empty string.
        /// </summary>
        public override string IdentificationName
        {
            get { return GetValue<String>(ObjectType.Properties.Name); }
        }

        #region Constructor

        protected internal SsoSetting() {}

		#endregion

		#region Class related members and properties

		public override ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }
        
        /// <summary>
        /// The ObjectType of this object.
        /// </summary>
        public static readonly ZalneZa.Repository.Common.Metadata.Generated.ObjectDescriptorClasses.SsoSetting ObjectType = ZalneZa.Repository.Common.Metadata.ObjectDescriptors.SsoSetting;

		#endregion

		#region Internal methods

        internal override int InitialCapacity
		{
            get { return 18; }
		}

        internal override void Cleanup()
		{
            RawData.Invalidate();
		}
			
		internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
		{
		}

		protected override void FreeChildUnchangedLazyProperties()
		{
		}

        internal override void OnChildObjectAdded(Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            ObjectDescriptor subType = notification.ObjectTypePacket.Unwrap();
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
        }

        internal override bool AddChildObject(DataObjectBase dataObject, Boolean initializeCollection)
        {
            ObjectDescriptor objectType = dataObject.GetObjectType();
            return false;
        }

        /// <summary>
        /// Same write rule as other data objects: it writes only when valid and checked out or new,
        /// it returns false only when UpdateData fails, and recursive is not used.
        /// </summary>
        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!UpdateData(throwException, immediateCheckin))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A null parent is the only match, because the settings record stores no parent id.
        /// </summary>
        internal override bool IsMyParent(Contracts.DataContracts.UserDescriptor user, DataObjectBase parentObject)
        {
			if (parentObject == null)
			{
				return true;
			}

            return false;
        }

        /// <summary>
        /// Nothing to apply, since no property here refers to a parent object.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, Bulk.BulkLoadData> bulkData)
        {
        }

		#endregion

		#region Public fields and methods for parent/child handling
        
      /// <summary>
		/// Collection of this object's History objects
		/// </summary>
	    public SsoSettingHistories History
	    {
	        get { return Repository.Factory.CreateSsoSettingHistories(Repository, this); }
	    }

			/// <summary>
			/// Every setter below runs ValidatePropertyValue with the property's name before
			/// calling SetValue.
			/// </summary>
			public ZalneZa.Common.ObjectId SSOGuid
			{
				get { return GetValue<ZalneZa.Common.ObjectId>(ObjectType.Properties.SSOGuid); }
				set
				{
					ValidatePropertyValue(ObjectType.Properties.SSOGuid, value, "SSOGuid");
					SetValue(ObjectType.Properties.SSOGuid, value);
				}
			}

			/// <summary>
			/// TicketTimeout is not part of Merge, so it never reaches the merged
			/// UserSecuritySettings.
			/// </summary>
			public int TicketTimeout
			{
				get { return GetValue<int>(ObjectType.Properties.TicketTimeout); }
				set
				{
					ValidatePropertyValue<int>(ObjectType.Properties.TicketTimeout, value, "TicketTimeout");
					SetValue<int>(ObjectType.Properties.TicketTimeout, value);
				}
			}

			public string Name
			{
				get { return GetValue<string>(ObjectType.Properties.Name); }
				set
				{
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

			/// <summary>
			/// Merge maps this property to MinimumPasswordLength and PasswordMaximumLength to
			/// MaximumPasswordLength.
			/// </summary>
			public int PasswordMinimumLength
			{
				get { return GetValue<int>(ObjectType.Properties.PasswordMinimumLength); }
				set
				{
					ValidatePropertyValue<int>(ObjectType.Properties.PasswordMinimumLength, value, "PasswordMinimumLength");
					SetValue<int>(ObjectType.Properties.PasswordMinimumLength, value);
				}
			}

			public int PasswordMaximumLength
			{
				get { return GetValue<int>(ObjectType.Properties.PasswordMaximumLength); }
				set
				{
					ValidatePropertyValue<int>(ObjectType.Properties.PasswordMaximumLength, value, "PasswordMaximumLength");
					SetValue<int>(ObjectType.Properties.PasswordMaximumLength, value);
				}
			}

			/// <summary>
			/// Merge maps this property to MaximumPasswordLifeTime and PasswordMaximumHistorySize
			/// to MaximumPasswordHistorySize.
			/// </summary>
			public int PasswordLifeTime
			{
				get { return GetValue<int>(ObjectType.Properties.PasswordLifeTime); }
				set
				{
					ValidatePropertyValue<int>(ObjectType.Properties.PasswordLifeTime, value, "PasswordLifeTime");
					SetValue<int>(ObjectType.Properties.PasswordLifeTime, value);
				}
			}

			public int PasswordMaximumHistorySize
			{
				get { return GetValue<int>(ObjectType.Properties.PasswordMaximumHistorySize); }
				set
				{
					ValidatePropertyValue<int>(ObjectType.Properties.PasswordMaximumHistorySize, value, "PasswordMaximumHistorySize");
					SetValue<int>(ObjectType.Properties.PasswordMaximumHistorySize, value);
				}
			}

			/// <summary>
			/// Merge maps this property to MaximumBadLoginAttemps and MaximumRepeatedChars to
			/// MaximumNumberOfRepeatedCharacters.
			/// </summary>
			public int MaximumBadLogins
			{
				get { return GetValue<int>(ObjectType.Properties.MaximumBadLogins); }
				set
				{
					ValidatePropertyValue<int>(ObjectType.Properties.MaximumBadLogins, value, "MaximumBadLogins");
					SetValue<int>(ObjectType.Properties.MaximumBadLogins, value);
				}
			}

			public int MaximumRepeatedChars
			{
				get { return GetValue<int>(ObjectType.Properties.MaximumRepeatedChars); }
				set
				{
					ValidatePropertyValue<int>(ObjectType.Properties.MaximumRepeatedChars, value, "MaximumRepeatedChars");
					SetValue<int>(ObjectType.Properties.MaximumRepeatedChars, value);
				}
			}

			/// <summary>
			/// Merge maps this property to UseCaseSensitivePassword. The Use*Char flags below map
			/// to the matching Request*InPassword fields.
			/// </summary>
			public bool PasswordCaseSensitive
			{
				get { return GetValue<bool>(ObjectType.Properties.PasswordCaseSensitive); }
				set
				{
					ValidatePropertyValue<bool>(ObjectType.Properties.PasswordCaseSensitive, value, "PasswordCaseSensitive");
					SetValue<bool>(ObjectType.Properties.PasswordCaseSensitive, value);
				}
			}

			public bool UseLowerChar
			{
				get { return GetValue<bool>(ObjectType.Properties.UseLowerChar); }
				set
				{
					ValidatePropertyValue<bool>(ObjectType.Properties.UseLowerChar, value, "UseLowerChar");
					SetValue<bool>(ObjectType.Properties.UseLowerChar, value);
				}
			}

			public bool UserUpperChar
			{
				get { return GetValue<bool>(ObjectType.Properties.UserUpperChar); }
				set
				{
					ValidatePropertyValue<bool>(ObjectType.Properties.UserUpperChar, value, "UserUpperChar");
					SetValue<bool>(ObjectType.Properties.UserUpperChar, value);
				}
			}

			public bool UseNumberChar
			{
				get { return GetValue<bool>(ObjectType.Properties.UseNumberChar); }
				set
				{
					ValidatePropertyValue<bool>(ObjectType.Properties.UseNumberChar, value, "UseNumberChar");
					SetValue<bool>(ObjectType.Properties.UseNumberChar, value);
				}
			}

			public bool UseSpecialChar
			{
				get { return GetValue<bool>(ObjectType.Properties.UseSpecialChar); }
				set
				{
					ValidatePropertyValue<bool>(ObjectType.Properties.UseSpecialChar, value, "UseSpecialChar");
					SetValue<bool>(ObjectType.Properties.UseSpecialChar, value);
				}
			}

			public bool AllowNameAsPassword
			{
				get { return GetValue<bool>(ObjectType.Properties.AllowNameAsPassword); }
				set
				{
					ValidatePropertyValue<bool>(ObjectType.Properties.AllowNameAsPassword, value, "AllowNameAsPassword");
					SetValue<bool>(ObjectType.Properties.AllowNameAsPassword, value);
				}
			}

			/// <summary>
			/// DisablePasswordPolicy is stored and protocolled but is not read by Merge.
			/// </summary>
			public bool DisablePasswordPolicy
			{
				get { return GetValue<bool>(ObjectType.Properties.DisablePasswordPolicy); }
				set
				{
					ValidatePropertyValue<bool>(ObjectType.Properties.DisablePasswordPolicy, value, "DisablePasswordPolicy");
					SetValue<bool>(ObjectType.Properties.DisablePasswordPolicy, value);
				}
			}
        #endregion

        #region Initialize Raw Data

        /// <summary>
        /// Integers start at 0, booleans at false and Name at an empty string, while SSOGuid and
        /// Description are not set here. For example, a fresh record merged with null settings
        /// yields MinimumPasswordLength 0 and every Request flag false.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data)
        {
            data[ObjectType.Properties.TicketTimeout.Index]= default(Int32);
            data[ObjectType.Properties.Name.Index]= String.Empty;
            data[ObjectType.Properties.PasswordMinimumLength.Index]= default(Int32);
            data[ObjectType.Properties.PasswordMaximumLength.Index]= default(Int32);
            data[ObjectType.Properties.PasswordLifeTime.Index]= default(Int32);
            data[ObjectType.Properties.PasswordMaximumHistorySize.Index]= default(Int32);
            data[ObjectType.Properties.MaximumBadLogins.Index]= default(Int32);
            data[ObjectType.Properties.MaximumRepeatedChars.Index]= default(Int32);
            data[ObjectType.Properties.PasswordCaseSensitive.Index]= default(Boolean);
            data[ObjectType.Properties.UseLowerChar.Index]= default(Boolean);
            data[ObjectType.Properties.UserUpperChar.Index]= default(Boolean);
            data[ObjectType.Properties.UseNumberChar.Index]= default(Boolean);
            data[ObjectType.Properties.UseSpecialChar.Index]= default(Boolean);
            data[ObjectType.Properties.AllowNameAsPassword.Index]= default(Boolean);
            data[ObjectType.Properties.DisablePasswordPolicy.Index]= default(Boolean);
        }
        #endregion
	}
}
