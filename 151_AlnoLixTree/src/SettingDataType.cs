/*
 * Maps one setting data type row, with an ID, name, description and integer Enum value, onto
 * fields named by the MEMBER_ constants. RefreshMember reads those columns from a DataRow, and
 * UpdateMember writes the fields back into an object array by column position, so both depend on
 * the four names that DataMembers lists. Getters call OnAccess before returning. Setters may call
 * OnAccess, skip the write when CanChange(true) is false, and otherwise assign and call
 * SetChanged. GetEnumID reads a Guid from an attribute on an ESettingDataType member.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    public class SettingDataType : DataObjectBase
    {
        /// <summary>
        /// The new keyword hides the base class constant of the same name.
        /// </summary>
        internal new const string CLASSNAME = "SettingDataType";
        internal const string OBJECT_TYPE = "SettingDataType";
        /// <summary>
        /// Returned by IsSsoMember.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";
        private Guid m_ID;
        private string m_Name = string.Empty;
        private string m_Description;
        private int m_Enum;

        /// <summary>
        /// These static accessors give callers the column names without needing an instance.
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }
        public static string Property_Enum
        {
            get { return MEMBER_ENUM; }
        }

        /// <summary>
        /// Builds a new collection on each call, in the order ID, Name, Description, Enum.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection
            {
                MEMBER_ID,
                MEMBER_NAME,
                MEMBER_DESCRIPTION,
                MEMBER_ENUM
            };
        }

        protected internal SettingDataType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns the field directly without calling OnAccess, unlike IdentificationName.
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        internal override void Identification(Guid ID)
        {
            m_ID = ID;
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
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        public Guid ID
        {
            get { return m_ID; }
        }

        public new SettingDataTypes Parent
        {
            get
            {
                OnAccess();
                return (SettingDataTypes) m_Parent;
            }
        }

        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                // OnAccess runs only when the root allows it, so a setter may write without first
                // loading the current values.
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                // When the object cannot be changed, the value is dropped silently and no
                // exception is raised.
                if (!CanChange(true))
                    return;
                m_Name = value;
                SetChanged();
            }
        }

        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (!CanChange(true))
                    return;
                m_Description = value;
                SetChanged();
            }
        }

        public int Enum
        {
            get
            {
                OnAccess();
                return m_Enum;
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (!CanChange(true))
                    return;
                m_Enum = value;
                SetChanged();
            }
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets name, description and Enum to their defaults, and this override leaves m_ID as it
        /// is.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_Name = string.Empty;
            m_Description = null;
            m_Enum = 0;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // The value is turned into a string before conversion, so the conversion receives text
            // whatever the column type is.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // The direct cast requires a non-null Name column.
            m_Name = (string)dr[MEMBER_NAME];
            if ((dr[MEMBER_DESCRIPTION] is System.DBNull) == false)
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            // Convert.ToInt32 accepts other numeric types, so a long 3 becomes 3. A DBNull value
            // throws instead.
            m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // If a column is missing, IndexOf returns -1 and the array write throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// There are no child collections, so recursive is not used. Only a valid object that is
        /// checked out or new is written. An invalid one returns true without an update, and a
        /// failed Update returns false.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Method GetEnumID
        /// </summary>
        /// <param name="enumKey">Chiave di ricerca</param>
        /// <returns>Restituisce l’ID associato al valore dell’Enum</returns>
        /// <remarks>L’ID viene letto dall’attributo EnumMetaIdentificationAttribute del campo dell’Enum</remarks>
        public static Guid GetEnumID(ESettingDataType enumKey)
        {
            // Stays Guid.Empty when no matching field or attribute is found.
            Guid retID = Guid.Empty;
            // Get the type and fields of the ESettingDataType
            Type type = enumKey.GetType();
            // Get a static field, public in this case
            System.Reflection.FieldInfo fieldInfo = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            // A value with no named member, such as (ESettingDataType)999, gives the name "999".
            // GetField then returns null and the method returns Guid.Empty.
            if (fieldInfo != null)
            {
                object[] attra = fieldInfo.GetCustomAttributes(false);
                foreach (object attr in attra)
                {
                    // The attribute type must match exactly, so a subclass of the attribute is not
                    // recognised. Only the first match is used.
                    if (attr.GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        retID = new Guid(((EnumMetaIdentificationAttribute)attr).ID);
                        break;

                    }
                }
            }
            return retID;
        }

    }
}
