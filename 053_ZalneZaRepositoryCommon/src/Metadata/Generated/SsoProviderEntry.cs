/*
 * Describes the SsoProviderEntry object type to the metadata layer: seven registered property
 * descriptors, an empty dependency set, and the three protected accessors through which the
 * ObjectDescriptor base reaches the base descriptor, the properties and the dependencies. The
 * class is partial, and GetProperties returns this.Properties as it stands when called.
 * Dependencies is null until InitializeDependencies runs, so GetDependencies returns null if it is
 * asked first. HasLazyLoadingProperties is overridden to report true.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region SsoProviderEntry

        public sealed partial class SsoProviderEntry : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.SsoProviderEntry.SsoProviderEntryDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Reads the static ObjectDescriptors.SsoProviderEntry on every access, so it yields
            /// whatever that member holds at the time, not necessarily this instance;
            /// GetBaseDescriptor forwards it unchanged.
            /// </summary>
            public ObjectDescriptorClasses.SsoProviderEntry BaseDescriptor { get { return ObjectDescriptors.SsoProviderEntry; } }

            public override bool HasLazyLoadingProperties { get { return true; } }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Each call installs a new empty set and replaces any earlier one.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.SsoProviderEntry.SsoProviderEntryDependencies();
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

            public sealed class SsoProviderEntryProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor SSOType;
                public readonly PropertyDescriptor Path;
                public readonly PropertyDescriptor Version;
                public readonly PropertyDescriptor Parameter;
                public readonly PropertyDescriptor Information;
                public readonly PropertyDescriptor IDVersion;
                public readonly PropertyDescriptor Assembly;

                #endregion

                #region Constructor

                internal SsoProviderEntryProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Each call passes the name, two integers, a flag, a numeric limit, a second
                    // flag and the shared owner; for SSOType through IDVersion both integers equal
                    // the registration position, 1 to 6.
                    this.SSOType = this.RegisterProperty(new PropertyDescriptor("SSOType", 1, 1, false, 0, true, owner));
                    this.Path = this.RegisterProperty(new PropertyDescriptor("Path", 2, 2, false, 500, true, owner));
                    this.Version = this.RegisterProperty(new PropertyDescriptor("Version", 3, 3, false, 30, true, owner));
                    // Parameter is the one property in this set whose fourth argument is true.
                    this.Parameter = this.RegisterProperty(new PropertyDescriptor("Parameter", 4, 4, true, 1073741823, true, owner));
                    this.Information = this.RegisterProperty(new PropertyDescriptor("Information", 5, 5, false, 2147483647, true, owner));
                    this.IDVersion = this.RegisterProperty(new PropertyDescriptor("IDVersion", 6, 6, false, 0, true, owner));
                    // Assembly breaks the pattern: its first integer is 15, while the second, 7,
                    // continues the 1-to-7 sequence; its limit 2147483647 is int.MaxValue, the
                    // same as Information's.
                    this.Assembly = this.RegisterProperty(new PropertyDescriptor("Assembly", 15, 7, false, 2147483647, true, owner));
                }

                #endregion
            }

            /// <summary>
            /// The constructor registers nothing, so this type contributes no dependency links.
            /// </summary>
            public sealed class SsoProviderEntryDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Constructor

                internal SsoProviderEntryDependencies()
                {
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
