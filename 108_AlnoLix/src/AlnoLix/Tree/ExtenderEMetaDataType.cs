/*
 * Extension method giving each EMetaDataType member a fixed Guid, so that code can refer to a type
 * by a stable ID.
 */
using System;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Utilities für EMetaDataType
    /// </summary>
    public static class ExtenderEMetaDataType
    {
        #region GetId()
        /// <summary>
        /// Retrieves the id for the type.
        /// </summary>
        /// <param name="type">Type to retrieve the id for</param>
        /// <returns>Guid</returns>
        public static Guid Id(this EMetaDataType type)
        {
            // Each call constructs the Guid anew from its literal, so equal enum values always
            // yield equal Guids. Any value outside the five named cases, such as an integer cast
            // to the enum, returns Guid.Empty.
            switch (type)
            {
                case EMetaDataType.Unknown:
                    return new Guid("3BBA6540-1FCD-41A6-B10E-FDD956F7753F");
                case EMetaDataType.Datetime:
                    return new Guid("A992250B-C51C-4A83-8461-6FFE8A478292");
                case EMetaDataType.Float:
                    return new Guid("C4ABE8AA-FC44-41CF-B8F6-2FBABE480132");
                case EMetaDataType.Integer:
                    return new Guid("10736B28-21EE-48F8-8609-47E81993DB67");
                case EMetaDataType.String:
                    return new Guid("6DC39932-7C48-4978-94A6-3D91FFCB61AE");
                default:
                    return Guid.Empty;
            }
        }
        #endregion
    }
}
