/*
 * Holds one item-type record of four columns, ID, Name, Description and Enum, as a DataObjectBase
 * subclass. RefreshMember fills the fields from a DataRow, UpdateMember copies them back into a
 * row array by column position, and DataMembers lists the same column names. Public getters run
 * OnAccess before reading a field. Setters store a value only when CanChange(true) allows it, and
 * then call SetChanged so the base class records the change. The static GetEnumID maps a member of
 * the matching enum to a Guid taken from an attribute on that member by reflection.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
    /// <summary>
    /// This class represents a VisualFrameworkStatusBarItemType
    /// </summary>
    public class VisualFrameworkStatusBarItemType : DataObjectBase
    {
        #region Properties

        internal const string CLASSNAME = "VisualFrameworkStatusBarItemType";

        /// <summary>
        /// Returned by both ObjectType and the static ObjectName.
        /// </summary>
        internal const string OBJECT_TYPE = "VisualFrameworkStatusBarItemType";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These column names are shared by DataMembers, RefreshMember, UpdateMember,
        /// IdentificationColumn and the Property_ accessors, so a column rename is made here once.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";

        /// <summary>
        /// Name For member ID
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        /// <summary>
        /// Name For member Name
        /// </summary>
        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }
        /// <summary>
        /// Name For member Description
        /// </summary>
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }
        /// <summary>
        /// Name For member Enum
        /// </summary>
        public static string Property_Enum
        {
            get { return MEMBER_ENUM; }
        }

        /// <summary>
        /// Builds a new list on every call, in the order ID, Name, Description, Enum.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            StringCollection dataMembers = new StringCollection();

            dataMembers.Add(MEMBER_ID);
            dataMembers.Add(MEMBER_NAME);
            dataMembers.Add(MEMBER_DESCRIPTION);
            dataMembers.Add(MEMBER_ENUM);
            return dataMembers;
        }

        /// <summary>
        /// Stays Guid.Empty until RefreshMember or Identification(Guid) sets it. Clear does not
        /// reset it.
        /// </summary>
        System.Guid m_ID;

        string m_Name = string.Empty;
        /// <summary>
        /// Null stands for a database NULL. RefreshMember turns DBNull into null, and UpdateMember
        /// writes the field as it is.
        /// </summary>
        string m_Description;//NullAble
        int m_Enum;
        #endregion

        #region Public methods

        #endregion

        #region Protected and internal methods

        /// <summary>
        /// Instances are made by code that passes the owning collection and the read-only flag on
        /// to DataObjectBase.
        /// </summary>
        protected internal VisualFrameworkStatusBarItemType(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Internal setter for the key that Identification() returns. Unlike IdentificationName,
        /// the getter does not call OnAccess.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Tells the base class that the key lives in the ID column.
        /// </summary>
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

        /// <summary>
        /// Name doubles as the identification name, and OnAccess runs before it is read, as in the
        /// other getters.
        /// </summary>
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

        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty)
            {
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Resets the base state first, then the members to their initial values: empty Name, null
        /// Description and Enum 0. m_ID is kept.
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

        #endregion

        #region Protected and internal methods

        /// <summary>
        /// Reads one row. ID goes through its string form into DWConvertion.ToGuid. Name is a
        /// direct cast, so a DBNull Name throws InvalidCastException. Description maps DBNull to
        /// null. Enum goes through Convert.ToInt32, so a long column holding 5 gives 5, and a value
        /// beyond the int range throws OverflowException.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            m_Name = (string)dr[MEMBER_NAME];

            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            else
                m_Description = null;

            m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        /// <summary>
        /// Puts each member at the index of its own column in dt, so arr must be sized to
        /// dt.Columns. A column missing from dt gives IndexOf -1, and that assignment throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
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
            if (IsValid == false)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// The recursive flag is not used here. Only a valid object that is checked out or new gets
        /// written. The result is false only when Update reports failure, so a valid object that is
        /// neither checked out nor new returns true without writing.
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

        #endregion

        #region Public Properties

        /// <summary>
        /// The identity of the instance
        /// </summary>
        public System.Guid ID { get { return m_ID; } }

        /// <summary>
        /// Parent
        /// </summary>
        public new AlnoLix.Tree.VisualFrameworkStatusBarItemTypes Parent
        {
            get
            {
                // The new modifier hides the base Parent, and the cast throws InvalidCastException
                // if the stored parent is another collection type.
                OnAccess();
                return (AlnoLix.Tree.VisualFrameworkStatusBarItemTypes)(m_Parent);
            }
        }

        /// <summary>
        /// The member Name
        /// This member is identified as a Property Identifier
        /// The value of this member can be used to identify a instance in a collection
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                // OnAccess runs before a set only when the root allows it. If CanChange(true)
                // returns false, the field keeps its old value and SetChanged is not called.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                // Same guard as Name. A null value is stored as null, which UpdateMember then
                // writes.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Enum
        /// </summary>
        public int Enum
        {
            get
            {
                OnAccess();
                return m_Enum;
            }
            set
            {
                // Same guard as Name. Any int is accepted, with no check against the enum's
                // defined members.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();

                if (CanChange(true))
                {
                    m_Enum = value;
                    SetChanged();
                }
            }
        }
        #endregion

        #region Public Static methods

        /// <summary>
        /// Gets the meta identification value set within the Enum parameter.
        /// </summary>
        /// <param name="enumKey"></param>
        /// <returns></returns>
        public static System.Guid GetEnumID(EVisualFrameworkStatusBarItemType enumKey)
        {
            // Falls back to Guid.Empty when the enum member has no
            // EnumMetaIdentificationAttribute.
            System.Guid retVal = System.Guid.Empty;
            Type type = enumKey.GetType();
            System.Reflection.FieldInfo fi =
                type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

            // fi is null when enumKey is not a single defined member. For example, an integer cast
            // to the enum that ToString turns into digits matches no field name.
            if (fi != null)
            {
                object[] arrAtrr = fi.GetCustomAttributes(false);
                for (int n = 0; n < arrAtrr.Length; n++)
                {
                    // The type must match exactly, so a subclass of the attribute is not accepted.
                    // The first match ends the loop.
                    if (arrAtrr[n].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        retVal = new Guid(((EnumMetaIdentificationAttribute)arrAtrr[n]).ID);
                        break;
                    }
                }
            }
            return retVal;
        }

        #endregion
    }
}
