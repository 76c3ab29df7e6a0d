/*
 * Describes the Test object type: eighteen properties that cover several kinds of value, mostly in
 * pairs named 1 and 2, together with an empty dependency set, and HasLazyLoadingProperties is
 * overridden to true. The constructor builds the properties from PropertiesOwner and registers no
 * parent properties. Within each numbered pair the two calls differ only in the fourth argument,
 * false for 1 and true for 2, and in their integers.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
    public static partial class ObjectDescriptorClasses
    {
        #region Test

        public sealed class Test : ObjectDescriptor
        {
            #region Public

            public ObjectDescriptorClasses.Test.TestProperties Properties { get; private set; }
            public ObjectDescriptorClasses.Test.TestDependencies Dependencies { get; private set; }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Resolved through ObjectDescriptors.Test on every read, so GetBaseDescriptor returns
            /// the registry's instance.
            /// </summary>
            public ObjectDescriptorClasses.Test BaseDescriptor { get { return ObjectDescriptors.Test; } }

            /// <summary>
            /// Returns true unconditionally; among these descriptors SsoProviderEntry does the
            /// same.
            /// </summary>
            public override bool HasLazyLoadingProperties { get { return true; } }

            #endregion

            #region Constructor

            /// <summary>
            /// The identifier string and the name are each passed twice to the base.
            /// </summary>
            internal Test()
                : base("c5f86eaf-c601-49da-9d04-4eecd828826a", "c5f86eaf-c601-49da-9d04-4eecd828826a", "Test", "Test")
            {
                this.Properties = new ObjectDescriptorClasses.Test.TestProperties(this.PropertiesOwner);
            }

            #endregion

            #region ObjectDescriptor

            /// <summary>
            /// Dependencies is null until this runs; each call installs a new empty set.
            /// </summary>
            internal override void InitializeDependencies()
            {
                Dependencies = new ObjectDescriptorClasses.Test.TestDependencies();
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

            public sealed class TestProperties : ZalneZa.Repository.Common.Metadata.ObjectProperties
            {
                #region Public

                public readonly PropertyDescriptor Name;
                public readonly PropertyDescriptor Description;
                public readonly PropertyDescriptor Int1;
                public readonly PropertyDescriptor Int2;
                public readonly PropertyDescriptor Float1;
                public readonly PropertyDescriptor Float2;
                public readonly PropertyDescriptor Bit1;
                public readonly PropertyDescriptor Bit2;
                public readonly PropertyDescriptor Date1;
                public readonly PropertyDescriptor Date2;
                public readonly PropertyDescriptor String1;
                public readonly PropertyDescriptor String2;
                public readonly PropertyDescriptor Guid1;
                public readonly PropertyDescriptor Guid2;
                public readonly PropertyDescriptor Text1;
                public readonly PropertyDescriptor Text2;
                public readonly PropertyDescriptor Binary1;
                public readonly PropertyDescriptor Binary2;

                #endregion

                #region Constructor

                internal TestProperties(PropertyOwnerDescriptor owner)
                    : base(owner)
                {
                    // Name and Description carry limits of 50 and 200, and String1 and String2
                    // carry 255; the numeric, bit, date and guid pairs pass 0.
                    this.Name = this.RegisterProperty(new PropertyDescriptor("Name", 1, 1, false, 50, true, owner));
                    this.Description = this.RegisterProperty(new PropertyDescriptor("Description", 2, 2, true, 200, true, owner));
                    // Int1 and Int2 show the pair rule: the same limit, 0, the fourth argument
                    // false and then true, and integers 3/3 and then 4/4.
                    this.Int1 = this.RegisterProperty(new PropertyDescriptor("Int1", 3, 3, false, 0, true, owner));
                    this.Int2 = this.RegisterProperty(new PropertyDescriptor("Int2", 4, 4, true, 0, true, owner));
                    this.Float1 = this.RegisterProperty(new PropertyDescriptor("Float1", 5, 5, false, 0, true, owner));
                    this.Float2 = this.RegisterProperty(new PropertyDescriptor("Float2", 6, 6, true, 0, true, owner));
                    this.Bit1 = this.RegisterProperty(new PropertyDescriptor("Bit1", 7, 7, false, 0, true, owner));
                    this.Bit2 = this.RegisterProperty(new PropertyDescriptor("Bit2", 8, 8, true, 0, true, owner));
                    this.Date1 = this.RegisterProperty(new PropertyDescriptor("Date1", 9, 9, false, 0, true, owner));
                    this.Date2 = this.RegisterProperty(new PropertyDescriptor("Date2", 10, 10, true, 0, true, owner));
                    this.String1 = this.RegisterProperty(new PropertyDescriptor("String1", 11, 11, false, 255, true, owner));
                    this.String2 = this.RegisterProperty(new PropertyDescriptor("String2", 12, 12, true, 255, true, owner));
                    this.Guid1 = this.RegisterProperty(new PropertyDescriptor("Guid1", 13, 13, false, 0, true, owner));
                    this.Guid2 = this.RegisterProperty(new PropertyDescriptor("Guid2", 14, 14, true, 0, true, owner));
                    // From Text1 on, the two integers part ways: the first jumps to 23–26 while
                    // the second keeps counting 15–18, so the position no longer equals the first
                    // integer.
                    this.Text1 = this.RegisterProperty(new PropertyDescriptor("Text1", 23, 15, false, 1073741823, true, owner));
                    this.Text2 = this.RegisterProperty(new PropertyDescriptor("Text2", 24, 16, true, 1073741823, true, owner));
                    // The Binary pair uses 2147483647, int.MaxValue, as its limit, above the Text
                    // pair's 1073741823.
                    this.Binary1 = this.RegisterProperty(new PropertyDescriptor("Binary1", 25, 17, false, 2147483647, true, owner));
                    this.Binary2 = this.RegisterProperty(new PropertyDescriptor("Binary2", 26, 18, true, 2147483647, true, owner));
                }

                #endregion
            }

            /// <summary>
            /// No links are registered, so this type starts no dependencies.
            /// </summary>
            public sealed class TestDependencies : ZalneZa.Repository.Common.Metadata.ObjectDependencies
            {
                #region Constructor

                internal TestDependencies()
                {
                }

                #endregion
            }

            #endregion
        }

        #endregion
    }
}
