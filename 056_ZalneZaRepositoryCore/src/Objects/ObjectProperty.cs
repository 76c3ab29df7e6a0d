using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Repository.Core.Objects
{
    /// <summary>
    /// The ObjectProperty class provides the properties for each object in the repository.
    /// </summary>
    /// 
    internal sealed class ObjectProperty
    {
        /// <summary>
        /// The constructor for creating a new ObjectProperty instance.
        /// </summary>
        /// 
        /// <param name="name">The proerty name.</param>
        /// <param name="index">The property index.</param>
        /// <param name="type">The type of property.</param>
        /// <param name="convertType">The conversion type for the property.</param>
        /// 
        public ObjectProperty( string name, int index, ObjectPropertyType type, ObjectPropertyConvertType convertType )
        {
            Name = name;
            Index = index;
            Type = type;
            ConvertType = convertType;
            // Starts with no specific constraint; the Add methods below combine further flags onto
            // this value.
            ConstraintType = ObjectPropertyConstraintType.Default;
        }

        /// <summary>
        /// Gets the constraint type of the property.
        /// </summary>
        /// 
        public ObjectPropertyConstraintType ConstraintType { get; private set; }

        /// <summary>
        /// The name of the property.
        /// </summary>
        /// 
        public string Name { get; private set; }

        /// <summary>
        /// The index of the property.
        /// </summary>
        /// 
        public int Index { get; private set; }

        /// <summary>
        /// Gets the blanco table index.
        /// </summary>
        /// 
        public int BlancoTableIndex
        {
            get
            {
                // Stays -1 for any type other than System or Lazy, so callers must treat a
                // negative value as having no column in the table.
                var blancoTableIndex = -1;

                if( Type == ObjectPropertyType.System )
                {
                    blancoTableIndex = Index;
                }
                else if( Type == ObjectPropertyType.Lazy )
                {
                    // Lazy properties come after the system columns, so subtracting the system
                    // column count gives the position within the lazy column set.
                    blancoTableIndex = Index - RepositoryDefinition.NumberOfSystemColumns;
                }

                return blancoTableIndex;
            }
        }

        /// <summary>
        /// Gets the history table index.
        /// </summary>
        /// 
        public int HistoryTableIndex
        {
            // The history table uses the same column layout as the main table, so the position is
            // shared and also -1 when there is no column.
            get { return BlancoTableIndex; }
        }

        /// <summary>
        /// Gets the type of property.
        /// </summary>
        /// 
        public ObjectPropertyType Type { get; private set; }

        /// <summary>
        /// Gets the length of the property.
        /// </summary>
        /// 
        public int Length { get; private set; }

        /// <summary>
        /// Only set through AddLengthConstraint, so it stays false until a length constraint is
        /// added.
        /// </summary>
        public bool Nullable { get; private set; }

        /// <summary>
        /// Gets the schema property.
        /// </summary>
        /// 
        public string SchemaProperty { get; private set; }

        /// <summary>
        /// Gets the invalid character for the property.
        /// </summary>
        /// 
        public string InvalidCharacters { get; private set; }

        /// <summary>
        /// Private because it only drives OriginalType and Convert; callers see the resulting
        /// native type, not the conversion kind.
        /// </summary>
        private ObjectPropertyConvertType ConvertType { get; set; }

        public void AddLengthConstraint( int length, bool nullable )
        {
            Length = length;
            Nullable = nullable;
            // Constraint types are flags, so each Add call keeps earlier constraints; calling one
            // twice replaces its value but leaves the flag set.
            ConstraintType |= ObjectPropertyConstraintType.Length;
        }

        public void AddXsdConstraint( string xsdProperty )
        {
            SchemaProperty = xsdProperty;
            ConstraintType |= ObjectPropertyConstraintType.Xml;
        }

        public void AddInvalidCharsConstraint( string invalidCharacters )
        {
            InvalidCharacters = invalidCharacters;
            ConstraintType |= ObjectPropertyConstraintType.Characters;
        }

        public Type OriginalType
        {
            get
            {
                switch( ConvertType )
                {
                    case ObjectPropertyConvertType.ObjectId:
                        return typeof( ObjectId );
                    case ObjectPropertyConvertType.Bool:
                        return typeof( bool );
                    case ObjectPropertyConvertType.Int:
                        return typeof( int );
                    case ObjectPropertyConvertType.Long:
                        return typeof( long );
                    case ObjectPropertyConvertType.Double:
                        return typeof( double );
                    case ObjectPropertyConvertType.DateTime:
                        return typeof( DateTime );
                    case ObjectPropertyConvertType.String:
                        return typeof( string );
                    case ObjectPropertyConvertType.ByteArray:
                        return typeof( byte[] );
                }

                // Null signals a convert type with no known native type; callers comparing against
                // it must allow for that.
                return null;
            }
        }

        //We assume we can localize the property if it holds an ObjectId
        //and the name is <something>SharedString     
        public bool IsLocalizable
        {
            get
            {
                // Both conditions must hold; the name match ignores case and may sit anywhere in
                // the name, so "ParentSharedStringId" also qualifies.
                return OriginalType == typeof( ObjectId ) && Name.IndexOf( "SharedString", StringComparison.InvariantCultureIgnoreCase ) >= 0;
            }
        }

        /// <summary>
        /// Converts a database value to the original type of the property.
        /// </summary>
        /// 
        public object Convert( object o )
        {
            // A database NULL always becomes a null reference before the convert type is
            // considered, so value-type properties can come back as null.
            if( o is DBNull )
            {
                return null;
            }

            switch( ConvertType )
            {
                case ObjectPropertyConvertType.ObjectId:
                    return DataConversion.ToObjectId( o );
                case ObjectPropertyConvertType.Bool:
                    return DataConversion.ToBoolean( o );
                case ObjectPropertyConvertType.Int:
                    return System.Convert.ToInt32( o );
                case ObjectPropertyConvertType.Long:
                    return System.Convert.ToInt64( o );
                case ObjectPropertyConvertType.Double:
                    return System.Convert.ToDouble( o );
                case ObjectPropertyConvertType.DateTime:
                    return System.Convert.ToDateTime( o );
                // Strings and byte arrays are returned as read from the database, with no
                // conversion.
                case ObjectPropertyConvertType.String:
                case ObjectPropertyConvertType.ByteArray:
                    return o;
            }

            // A convert type not listed above passes the value through unchanged, matching
            // OriginalType returning null for it.
            return o;
        }
    }
}
