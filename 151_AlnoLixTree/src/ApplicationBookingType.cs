/*
 * Maps one data row to an object with ID, Name, Description and Enum, built on DataObjectBase.
 * RefreshMember copies a DataRow into the fields, and UpdateMember writes them back into an array
 * laid out by column. Both use the four column names that DataMembers lists. Getters other than ID
 * call OnAccess before reading. Setters store a value and call SetChanged only when
 * CanChange(true) allows it. GetEnumID links an EApplicationBookingType value to a Guid through an
 * attribute on the enum field.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Reflection;

    public class ApplicationBookingType : DataObjectBase
    {
        /// <summary>
        /// CLASSNAME, OBJECT_TYPE, ObjectType and ObjectName all give the same type name text, so a
        /// change to one should be made to all four.
        /// </summary>
        internal const string CLASSNAME = "ApplicationBookingType";
        private Guid m_ID;
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        private string m_Description;
        private int m_Enum;
        private string m_Name = string.Empty;
        /// <summary>
        /// Matches IsSsoMember, which also returns false.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;
        internal const string OBJECT_TYPE = "ApplicationBookingType";

        protected internal ApplicationBookingType(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }

        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }

        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }

        public static string Property_Enum
        {
            get
            {
                return MEMBER_ENUM;
            }
        }

        /// <summary>
        /// Finds the public static enum field whose name equals the value's ToString. It returns
        /// the Guid built from the ID of the first EnumMetaIdentificationAttribute on that field.
        /// It returns Guid.Empty when no such field or attribute exists. A value with no named
        /// member, such as an undefined number like 7, gives the field name "7", which matches
        /// nothing, so the result is Guid.Empty.
        /// </summary>
        public static Guid GetEnumID(EApplicationBookingType enumKey)
        {
            Guid iD = Guid.Empty;
            Type type = enumKey.GetType();            
            FieldInfo field = type.GetField(enumKey.ToString(), BindingFlags.Public | BindingFlags.Static);
            if (field != null)
            {
                object[] customAttributes = field.GetCustomAttributes(false);
                for (int i = 0; i < customAttributes.Length; i++)
                {
                    // The exact type comparison passes over attributes derived from
                    // EnumMetaIdentificationAttribute.
                    if (customAttributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        iD = new Guid(((EnumMetaIdentificationAttribute)customAttributes[i]).ID);
                        break;
                    }
                }
            }
            return iD;
        }

        /// <summary>
        /// These names must stay in step with the column names used in RefreshMember and
        /// UpdateMember.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection() {
                "ID",
                "Name",
                "Description",
                "Enum"
            };
        }

        /// <summary>
        /// Returns the stored ID without calling OnAccess first, unlike IdentificationName.
        /// </summary>
        public override Guid Identification()
        {
            return this.m_ID;
        }

        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return "ID";
        }

        public override string IdentificationName()
        {
            this.OnAccess();
            return this.m_Name;
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool flag;
            flag = this.IsValid;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string ObjectType()
        {
            return "ApplicationBookingType";
        }

        public static string ObjectName()
        {
            return "ApplicationBookingType";
        }

        /// <summary>
        /// ID goes through its string form into DWConvertion.ToGuid. Name is cast directly, so a
        /// DBNull Name throws InvalidCastException, while a DBNull Description becomes null. Enum
        /// goes through Convert.ToInt32, which accepts any numeric column type but throws on
        /// DBNull.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            this.m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string)dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            this.m_Enum = Convert.ToInt32(dr["Enum"]);
        }

        protected override void RefreshCollections()
        {
            if (this.ID == Guid.Empty)
            {
            }
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Short-circuit order matters here. An invalid object, or one that is neither checked out
        /// nor new, returns true without calling Update. Only a valid object that is checked out or
        /// new reaches Update(throwException), and its result becomes the return value.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if ((!this.IsValid || (!this.IsCheckedout && !this.IsNew)) || this.Update(throwException))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each field goes to the index of its column in dt, so arr must cover every column. A
        /// missing column name makes IndexOf return -1, and the assignment then throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("Name")] = this.m_Name;
            arr[dt.Columns.IndexOf("Description")] = this.m_Description;
            arr[dt.Columns.IndexOf("Enum")] = this.m_Enum;
        }

        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Casts the stored parent to ApplicationBookingTypes. The cast throws InvalidCastException
        /// if the object was created under another collection type.
        /// </summary>
        public ApplicationBookingTypes Parent
        {
            get
            {
                this.OnAccess();
                return (ApplicationBookingTypes)this.m_Parent;
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Runs base.Clear first, then resets Name to the same empty string it starts with,
        /// Description to null and Enum to 0. m_ID is not reset here.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_Name = string.Empty;
            this.m_Description = null;
            this.m_Enum = 0;
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// Reads the field directly, so unlike the other getters it does not call OnAccess.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        public string Name
        {
            get
            {
                this.OnAccess();
                return this.m_Name;
            }
            // When the root's AllowSetterToRefreshMember is set, OnAccess runs before the write.
            // The value is stored and SetChanged called only if CanChange(true) returns true;
            // otherwise the assignment has no effect.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Name = value;
                    this.SetChanged();
                }
            }
        }

        public string Description
        {
            get
            {
                this.OnAccess();
                return this.m_Description;
            }
            // Follows the same setter order as Name: optional OnAccess, then a write guarded by
            // CanChange(true).
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Description = value;
                    this.SetChanged();
                }
            }
        }

        public int Enum
        {
            get
            {
                this.OnAccess();
                return this.m_Enum;
            }
            // Follows the same setter order as Name, so a refused change leaves m_Enum as it was.
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Enum = value;
                    this.SetChanged();
                }
            }
        }
    }
}
