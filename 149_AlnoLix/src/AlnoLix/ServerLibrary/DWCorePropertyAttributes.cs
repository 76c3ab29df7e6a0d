/*
 * Provides static property-length lookups and checks by forwarding every call to one
 * DWCoreObjectTypes instance. The static constructor creates that instance once, and the
 * DWCoreObjectTypes property also exposes it, so all callers share it and any state it holds.
 */
namespace AlnoLix.ServerLibrary
{
    using QuateTo.Tools;
    using System.Data;

    public sealed class DWCorePropertyAttributes
    {
        private static DWCoreObjectTypes dwCoreObjectTypes;

        static DWCorePropertyAttributes()
        {
            DWCorePropertyAttributes.dwCoreObjectTypes = new DWCoreObjectTypes();
        }

        public static int GetPropertyLength(string objectName, string propertyName)
        {
            return DWCorePropertyAttributes.dwCoreObjectTypes.GetPropertyLength(objectName, propertyName);
        }

        /// <summary>
        /// The DataRow overload checks a whole row for the object type, and the overload below
        /// checks one property's text, both using the given culture.
        /// </summary>
        public static void CheckPropertyLength(string objectType, DataRow dr, string sCulture)
        {
            DWCorePropertyAttributes.dwCoreObjectTypes.CheckPropertyLength(objectType, dr, sCulture);
        }

        public static void CheckPropertyLength(string objectType, string propertyName, string text, string sCulture)
        {
            DWCorePropertyAttributes.dwCoreObjectTypes.CheckPropertyLength(objectType, propertyName, text, sCulture);
        }

        public static DWCoreObjectTypes DWCoreObjectTypes
        {
            get
            {
                return DWCorePropertyAttributes.dwCoreObjectTypes;
            }
        }
    }
}
