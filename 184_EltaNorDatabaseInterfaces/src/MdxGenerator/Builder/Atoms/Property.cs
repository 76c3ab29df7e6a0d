/*
 * Holds one text item and either emits it unchanged into an MDX command or returns it as a string.
 * The nested volatile subclass lets one instance be renamed in place.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Atoms
{
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class Property : IProperty
    {
        protected string item;

        internal Property() : this(string.Empty)
        {
        }

        internal Property(string item)
        {
            this.item = item;
        }

        public void GenerateMDX(MdxCommand command)
        {
            command.Append(item);
        }

        public string GetAsString()
        {
            return item;
        }

        internal static IPropertyVolatile CreateVolatileProperty()
        {
            return new PropertyVolatile();
        }

        /// <summary>
        /// Setting MemberName overwrites item on the same object, so any reference handed out
        /// earlier emits the new name from then on.
        /// </summary>
        private class PropertyVolatile : Property, IPropertyVolatile
        {
            public string MemberName
            {
                set
                {
                    item = value;
                }
            }
        }
    }
}
