namespace ZalneZa.Common.Content
{
    /// <summary>
    /// Provides the method to create new content packages.
    /// </summary>
    public class ContentPackageFactory
    {
        /// <summary>
        /// Creates an instance of the package with specified type.
        /// </summary>
        /// <param name="parent">The package container.</param>
        /// <param name="type">Content package type.</param>
        /// <returns></returns>
        public virtual ContentPackage CreatePackage(ApplicationPackage parent, ContentPackageType type)
        {
            return new SerializedContentPackage(parent, type);
        }

        /// <summary>
        /// Generic package used when no specialised class exists; its type is whatever the caller
        /// passes.
        /// </summary>
        private class SerializedContentPackage : ContentPackage
        {
            private ContentPackageType _type;

            public SerializedContentPackage(ApplicationPackage parent, ContentPackageType type)
                : base(parent)
            {
                // Type is read by the base ContentPackage(other) constructor, not by this one, so
                // assigning it after the base call is safe here.
                _type = type;
            }

            public override ContentPackageType Type
            {
                get { return _type; }
            }
        }
    }
}
