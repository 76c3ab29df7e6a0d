/*
 * Holds the metadata of one SAP variable that belongs to a SapVariables collection. An instance is
 * created with its parent only, and its fields keep their default values until the internal
 * SetData fills them all in one call. The public properties then expose those fields read-only, so
 * only code in the same assembly can change a variable. Value returns null here and is virtual, so
 * derived classes may override it. The protected helpers reach the owning cube by going from the
 * collection to its parent, which they cast to Cube.
 */
using System;

namespace EltaNor.DatabaseObjectModel.Olap
{


    /// <summary>
    /// Nothing outside the assembly can change the properties after SetData, because their fields
    /// are set only there.
    /// </summary>
    public class SapVariable : OlapObject
    {
        private SapVariables parent;
        private Guid m_guid;
        private int m_ordinal;
        private SapVariableType m_variableType;
        private System.Type m_variableDataType;
        private long m_characterMaximumLength;
        /// <summary>
        /// This field backs ValueType and is filled from SetData's variableSelectionType argument.
        /// </summary>
        private SapVariableValueType m_variableSelectionType;
        private SapVariableEntryType m_variableEntryType;
        private string m_hierName;
        private string m_dimName;

        /// <summary>
        /// The low and high defaults are kept as untyped objects, each paired with its own caption
        /// string.
        /// </summary>
        private object m_defaultLow;
        private string m_defaultLowCaption;
        private object m_defaultHigh;
        private string m_defaultHighCaption;
        /// <summary>
        /// Only code in this assembly or a derived class can create a variable, and it is always
        /// tied to its collection from the start.
        /// </summary>
        protected internal SapVariable(SapVariables _parent)
        {
            parent = _parent;
        }
        public override OlapObjectType Type
        {
            get
            {
                return OlapObjectType.SapVariable;
            }
        }
        public Guid ID
        {
            get
            {
                return m_guid;
            }
        }
        public SapVariables Parent
        {
            get
            {
                return parent;
            }
        }
        public int Ordinal
        {
            get
            {
                return m_ordinal;
            }
        }
        public SapVariableType VariableType
        {
            get
            {
                return m_variableType;
            }
        }
        public Type DataType
        {
            get
            {
                return m_variableDataType;
            }
        }
        public long CharacterMaximumLength
        {
            get
            {
                return m_characterMaximumLength;
            }
        }
        public SapVariableValueType ValueType
        {
            get
            {
                return m_variableSelectionType;
            }
        }
        public string ReferenceHierarchyName
        {
            get
            {
                return m_hierName;
            }
        }
        public string ReferenceDimensionName
        {
            get
            {
                return m_dimName;
            }
        }
        public SapVariableEntryType EntryType
        {
            get
            {
                return m_variableEntryType;
            }
        }
        /// <summary>
        /// The base class has no value to report and returns null.
        /// </summary>
        public virtual string Value
        {
            get
            {
                return null;
            }
        }

        public object DefaultValueMin
        {
            get
            {
                return m_defaultLow;
            }
        }
        public string DefaultValueMinCaption
        {
            get
            {
                return m_defaultLowCaption;
            }
        }
        public object DefaultValueMax
        {
            get
            {
                return m_defaultHigh;
            }
        }
        public string DefaultValueMaxCaption
        {
            get
            {
                return m_defaultHighCaption;
            }
        }

        /// <summary>
        /// First passes the unique name, caption and description to the three-argument SetData
        /// overload, then assigns every field of this class from the matching argument. Calling it
        /// again replaces all of the values, including defaults that are given as null.
        /// </summary>
        internal void SetData(string _uniqueName, string _caption, string _description, Guid guid, int ordinal, SapVariableType variableType, System.Type dataType, long characterMaximumLength, SapVariableValueType variableSelectionType, SapVariableEntryType variableEntryType, string hierName, string dimName, object defaultLow, string defaultLowCaption, object defaultHigh, string defaultHighCaption)
        {
            SetData(_uniqueName, _caption, _description);
            m_guid = guid;
            m_ordinal = ordinal;
            m_variableType = variableType;
            m_variableDataType = dataType;
            m_characterMaximumLength = characterMaximumLength;
            m_variableSelectionType = variableSelectionType;
            m_variableEntryType = variableEntryType;
            m_hierName = hierName;
            m_dimName = dimName;

            m_defaultLow = defaultLow;
            m_defaultLowCaption = defaultLowCaption;
            m_defaultHigh = defaultHigh;
            m_defaultHighCaption = defaultHighCaption;
        }

        /// <summary>
        /// Casts the collection's parent to Cube, so if that parent is not a Cube this throws an
        /// InvalidCastException. The cube's database factory is then asked for the alias of that
        /// same parent.
        /// </summary>
        protected object ParentDatabaseAlias
        {
            get
            {
                var databaseFactory = ((Cube)Parent.Parent).Database.Factory;
                return databaseFactory.GetParentDatabaseAlias(Parent.Parent);
            }
        }
        /// <summary>
        /// Uses the same cast as ParentDatabaseAlias and returns the owning cube's unique name.
        /// </summary>
        protected string ParentCubeUniqueName
        {
            get
            {
                return ((Cube)Parent.Parent).UniqueName;
            }
        }

    }
}
