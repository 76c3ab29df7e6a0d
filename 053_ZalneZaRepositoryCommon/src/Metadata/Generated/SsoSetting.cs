/*
 * Describes the SsoSetting object type, a flat record of seventeen properties with no parent
 * properties and no dependency links. The constructor builds the property set from
 * PropertiesOwner. InitializeDependencies later attaches an empty SsoSettingDependencies, and
 * until then GetDependencies returns null. Apart from the names, most registrations here share the
 * same arguments, so the few that differ are the ones to check when editing.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region SsoSetting

        public sealed class SsoSetting : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.SsoSetting.SsoSettingProperties Properties { get; private set; }
            public ObjectDescriptorClasses.SsoSetting.SsoSettingDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            public ObjectDescriptorClasses.SsoSetting BaseDescriptor { get { return ObjectDescriptors.SsoSetting; } }

            #endregion

            #region Constructor

            /// <summary>
            /// The base receives this type's identifier string and name, each twice.
            /// </summary>
            internal SsoSetting()
                : base("4597f63d-9484-4943-8da2-c183c6c5ec06", "4597f63d-9484-4943-8da2-c183c6c5ec06", "SsoSetting", "SsoSetting")
            {
                // No RegisterParentProperty call follows, as there is in the key-bearing
                // descriptors, so none of these properties is registered as a parent.
                this.Properties = new ObjectDescriptorClasses.SsoSetting.SsoSettingProperties(this.PropertiesOwner);
            }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Creates a new empty set on each call, replacing any earlier one.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoSetting.SsoSettingDependencies();
            }

            #endregion

            #region ObjectDescriptor

            protected override ObjectDescriptor GetBaseDescriptor()
            {
                return this.BaseDescriptor;
            }

            protected override ZalneZa.Repository.Common.Metadata.ObjectProperties GetProperties()
            {
                return this.Properties;
            }

            protected override ZalneZa.Repository.Common.Metadata.ObjectDependencies GetDependencies()
            {
                return this.Dependencies;
            }

            #endregion

            #region Inner classes

            /// <summary>
            /// Holds one readonly descriptor field per registered property; each field is assigned
            /// once, in the constructor below.
            /// </summary>
            public sealed class SsoSettingProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor SSOGuid;
                public readonly PropertyDescriptor TicketTimeout;
                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor PasswordMinimumLength;
                public readonly PropertyDescriptor PasswordMaximumLength;
                public readonly PropertyDescriptor PasswordLifeTime;
                public readonly PropertyDescriptor PasswordMaximumHistorySize;
                public readonly PropertyDescriptor MaximumBadLogins;
                public readonly PropertyDescriptor MaximumRepeatedChars;
                public readonly PropertyDescriptor PasswordCaseSensitive;
                public readonly PropertyDescriptor UseLowerChar;
                public readonly PropertyDescriptor UserUpperChar;
                public readonly PropertyDescriptor UseNumberChar;
                public readonly PropertyDescriptor UseSpecialChar;
                public readonly PropertyDescriptor AllowNameAsPassword;
                public readonly PropertyDescriptor DisablePasswordPolicy;

                #endregion

                #region Constructor

                /// <summary>
                /// Registration order matches the integers passed: the Nth call gets N for both
                /// integers, from 1 for SSOGuid to 17 for DisablePasswordPolicy. Inserting a
                /// property mid-list therefore means renumbering the ones after it to keep that
                /// correspondence.
                /// </summary>
                internal SsoSettingProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // SSOGuid and TicketTimeout pass false and 0, like the password entries
                    // further down.
                    this.SSOGuid = this.RegisterProperty(new PropertyDescriptor("SSOGuid", 1, 1, false, 0, true, owner));
                    this.TicketTimeout = this.RegisterProperty(new PropertyDescriptor("TicketTimeout", 2, 2, false, 0, true, owner));
                    // Name and Description are the only entries with a nonzero limit, 200 each.
                    this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 3, 3, false, 200, true, owner));
                    // Description is the only entry whose fourth argument is true.
                    this.Description = this.RegisterProperty(new PropertyDescriptor("Description", 4, 4, true, 200, true, owner));
                    // From here through DisablePasswordPolicy every call passes false and 0, so
                    // these thirteen entries differ only in name and position.
                    this.PasswordMinimumLength = this.RegisterProperty(new PropertyDescriptor("PasswordMinimumLength", 5, 5, false, 0, true, owner));
                    this.PasswordMaximumLength = this.RegisterProperty(new PropertyDescriptor("PasswordMaximumLength", 6, 6, false, 0, true, owner));
                    this.PasswordLifeTime = this.RegisterProperty(new PropertyDescriptor("PasswordLifeTime", 7, 7, false, 0, true, owner));
                    this.PasswordMaximumHistorySize = this.RegisterProperty(new PropertyDescriptor("PasswordMaximumHistorySize", 8, 8, false, 0, true, owner));
                    this.MaximumBadLogins = this.RegisterProperty(new PropertyDescriptor("MaximumBadLogins", 9, 9, false, 0, true, owner));
                    this.MaximumRepeatedChars = this.RegisterProperty(new PropertyDescriptor("MaximumRepeatedChars", 10, 10, false, 0, true, owner));
                    this.PasswordCaseSensitive = this.RegisterProperty(new PropertyDescriptor("PasswordCaseSensitive", 11, 11, false, 0, true, owner));
                    this.UseLowerChar = this.RegisterProperty(new PropertyDescriptor("UseLowerChar", 12, 12, false, 0, true, owner));
                    // The string and the field both read UserUpperChar, so a rename must change
                    // both or the two will no longer match.
                    this.UserUpperChar = this.RegisterProperty(new PropertyDescriptor("UserUpperChar", 13, 13, false, 0, true, owner));
                    this.UseNumberChar = this.RegisterProperty(new PropertyDescriptor("UseNumberChar", 14, 14, false, 0, true, owner));
                    this.UseSpecialChar = this.RegisterProperty(new PropertyDescriptor("UseSpecialChar", 15, 15, false, 0, true, owner));
                    this.AllowNameAsPassword = this.RegisterProperty(new PropertyDescriptor("AllowNameAsPassword", 16, 16, false, 0, true, owner));
                    this.DisablePasswordPolicy = this.RegisterProperty(new PropertyDescriptor("DisablePasswordPolicy", 17, 17, false, 0, true, owner));
                }

                #endregion
            }

            /// <summary>
            /// Its constructor registers nothing.
            /// </summary>
            public sealed class SsoSettingDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Constructor

                internal SsoSettingDependencies()
                {
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
