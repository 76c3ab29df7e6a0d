/*
 * Represents one meta table type row with an ID, name, optional description and integer enum
 * value, and maps it to and from a DataTable. RefreshMember reads the four columns named by the
 * MEMBER_ constants into private fields, and UpdateMember writes the same fields back at the
 * matching column positions. Setters change a field only when CanChange allows and then call
 * SetChanged, and UpdateWithChildCollections saves the object when it is checked out or new.
 * GetEnumID looks up a fixed Guid for an EMetaTableType value through an attribute on its enum
 * field.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class MetaTableType : DataObjectBase
    {
        internal const string CLASSNAME = "MetaTableType";
        internal const string OBJECT_TYPE = "MetaTableType";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// The new modifier hides base constants of the same names; these values are the column
        /// names used when reading and writing rows.
        /// </summary>
        internal new const string MEMBER_ID = "ID";
        internal new const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";

        #region Properties

        public static string Property_ID {
            get { return MEMBER_ID; }
        }

        public static string Property_Name {
            get { return MEMBER_NAME; }
        }

        public static string Property_Description {
            get { return MEMBER_DESCRIPTION; }
        }

        public static string Property_Enum {
            get { return MEMBER_ENUM; }
        }

        /// <summary>
        /// Lists the same four columns that RefreshMember reads and UpdateMember writes, so a new
        /// stored member must be added in all three places.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM};
        }

        #endregion Properties

        private Guid m_ID;
        string m_Name = string.Empty;
        private string m_Description;
        private int m_Enum;

        #region Construction and Finalization

        protected internal MetaTableType(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly){}
        #endregion

        #region Common Properties and Methods

        /// <summary>
        /// Returns the field without calling OnAccess, as the ID property does, unlike
        /// IdentificationName, which calls OnAccess first.
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            this.OnAccess();
            return this.m_Name;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (ID != Guid.Empty){}
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets the name to the empty string, the description to null and the enum to zero, but
        /// leaves m_ID as it is.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_Name = string.Empty;
            m_Description = null;
            m_Enum = default(int);
        }

        #endregion

        #region Database access - load routines

        internal override bool SupportLazyLoading()
        {
            return false;
        }
        #endregion

        #region Database access - update routines

        /// <summary>
        /// Description is the only column allowed to be DBNull; a DBNull Name makes the string cast
        /// throw, and Convert.ToInt32 throws on a DBNull Enum. The ID value is turned into its
        /// string form before DWConvertion.ToGuid is applied.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name=(string)dr[MEMBER_NAME];
            if(!(dr[MEMBER_DESCRIPTION] is System.DBNull)) m_Description=(string)dr[MEMBER_DESCRIPTION]; else m_Description=null; 
            m_Enum=Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        /// <summary>
        /// Each column index is found by name, so a table missing one of the four columns gives
        /// IndexOf -1 and the assignment throws IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref Object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]=this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)]=this.m_Enum;
        }

        protected override void UpdateMemberFinished(){}

        #endregion

        #region Update child collections


        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
            }
        }

        /// <summary>
        /// Update object and collections in depth
        /// </summary>
        /// <returns>Update object  </returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object, or one that is neither checked out nor new, counts as success
            // without saving. False comes back only when Update fails, and recursive has no effect
            // because there are no child collections to walk.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            return true;
        }

        #endregion


        #region Public Properties
        public Guid ID { get { return m_ID; } }

        public MetaTableTypes Parent
        {
            get { this.OnAccess(); return (MetaTableTypes)m_Parent;}
        }

        public string Name
        { get { this.OnAccess(); return m_Name;}
            set
            {
                // When the root allows it, OnAccess runs before the change check; if
                // CanChange(true) is false, the new value is not stored and SetChanged is not
                // called.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (this.CanChange(true))
                {
                    m_Name=value;
                    this.SetChanged();
                }
            }
        }

        public string Description
        { get { this.OnAccess(); return m_Description;}
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (this.CanChange(true))
                {
                    m_Description=value;
                    this.SetChanged();
                }
            }
        }

        public int Enum
        { get { this.OnAccess(); return m_Enum;}
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (this.CanChange(true))
                {
                    m_Enum=value;
                    this.SetChanged();
                }
            }
        }
        #endregion

        /// <summary>
        /// Reflection finds the public static enum field named by enumKey.ToString(), takes the
        /// first attribute whose exact type is EnumMetaIdentificationAttribute, and parses its ID
        /// string as a Guid. An undefined value whose ToString is "99" finds no field, and a field
        /// without the attribute finds no match, so both return Guid.Empty; an ID string that is
        /// not a valid Guid makes new Guid throw FormatException.
        /// </summary>
        public static Guid GetEnumID(EMetaTableType enumKey)
        {
            Guid enumID = Guid.Empty;
            Type type = enumKey.GetType();
            System.Reflection.FieldInfo fi = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fi != null)
            {
                object[] customAttribute = fi.GetCustomAttributes(false);
                for (int j = 0; j < customAttribute.Length; j++)
                {
                    if (customAttribute[j].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        enumID = new Guid(((EnumMetaIdentificationAttribute)customAttribute[j]).ID);
                        break;
                    }
                }
            }
            return enumID;
        }
    }
}
