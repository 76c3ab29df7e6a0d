/*
 * Holds one row of a setting data type lookup table (ID, Name, Description and an integer Enum) as
 * a tree data object. RefreshMember, UpdateMember and Clear move those four values between the
 * fields and a DataRow or a column-ordered object array, as the base class lifecycle calls them.
 * Getters call OnAccess before reading a field. Setters change a field only when CanChange(true)
 * allows it and then call SetChanged. GetEnumID maps an ESettingDataType value to the Guid stored
 * in the EnumMetaIdentificationAttribute on that enum field.
 */
namespace AlnoLix.Tree
{
    using ZalneZa.Common;
    using AlnoLix.ServerAPI.Database;
    using AlnoLix.Tools;
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    public class SettingDataType : DataObjectBase
    {
        /// <summary>
        /// Starts as "" and is reset to "" by Clear, so IdentificationName gives an empty string,
        /// not null, before a row is loaded.
        /// </summary>
        private string m_Name = "";
        internal const string CLASSNAME = "SettingDataType";
        internal const string OBJECT_TYPE = "SettingDataType";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";
        /// <summary>
        /// Filled lazily by Oid and never cleared here, so after the first read it stays tied to
        /// that moment's m_ID even if Identification(Guid) later changes it.
        /// </summary>
        private ObjectId _id;
        private Guid m_ID;
        private string m_Description;
        private int m_Enum;

        public static string Property_ID =>
            MEMBER_ID;

        public static string Property_Name =>
            MEMBER_NAME;

        public static string Property_Description =>
            MEMBER_DESCRIPTION;

        public static string Property_Enum =>
            MEMBER_ENUM;

        /// <summary>
        /// Must stay in step with the column keys used by RefreshMember and UpdateMember; a fresh
        /// collection is built on every call.
        /// </summary>
        internal override StringCollection DataMembers() => 
            new StringCollection { 
                "ID",
                "Name",
                "Description",
                "Enum"
            };

        public override Guid Identification() => 
            this.m_ID;

        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn() => 
            "ID";

        public override string IdentificationName()
        {
            this.OnAccess();
            return this.m_Name;
        }

        internal override bool IsSsoMember() => 
            false;

        internal override bool MultipleParentType() => 
            true;

        protected internal SettingDataType(DataCollectionBase<SettingDataType> Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        public override string ObjectType() =>
            "SettingDataType";

        public static string ObjectName() =>
            "SettingDataType";

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique() => 
            false;

        /// <summary>
        /// m_ID is left alone so the object keeps its identity; only Name, Description and Enum go
        /// back to their defaults.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            this.m_Name = "";
            this.m_Description = null;
            this.m_Enum = 0;
        }

        internal override bool SupportLazyLoading() => 
            false;

        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
            // A DBNull Name cannot be cast to string and throws InvalidCastException, so the Name
            // column has to be non-null.
            this.m_Name = (string) dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                this.m_Description = (string) dr["Description"];
            }
            else
            {
                this.m_Description = null;
            }
            // Works for any numeric column type, for example a short 2 gives 2; DBNull throws
            // InvalidCastException.
            this.m_Enum = Convert.ToInt32(dr["Enum"]);
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Positions come from the column names, not from a fixed order; if dt lacks one of
            // these columns, IndexOf returns -1 and the assignment throws.
            arr[dt.Columns.IndexOf("ID")] = this.m_ID;
            arr[dt.Columns.IndexOf("Name")] = this.m_Name;
            arr[dt.Columns.IndexOf("Description")] = this.m_Description;
            arr[dt.Columns.IndexOf("Enum")] = this.m_Enum;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (this.IsValid)
            {
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Returns true without saving when the object is invalid, or valid but neither checked
            // out nor new; otherwise the result of Update decides.
            if (this.IsValid && (this.IsCheckedout || this.IsNew))
            {
                if (!this.Update(throwException))
                {
                    return false;
                }
            }
            return true;
        }

        public Guid ID =>
            this.m_ID;

        public ObjectId Oid
        {
            get
            {
                if (this._id == null)
                {
                    this._id = new ObjectId(this.m_ID);
                }
                return this._id;
            }
        }

        public string Name
        {
            get
            {
                this.OnAccess();
                return this.m_Name;
            }
            set
            {
                // With AllowSetterToRefreshMember on, OnAccess runs before the value is stored,
                // matching the getter.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                // A false CanChange(true) leaves the field unchanged and skips SetChanged.
                if (this.CanChange(true))
                {
                    this.m_Name = value;
                    base.SetChanged();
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
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Description = value;
                    base.SetChanged();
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
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }
                if (this.CanChange(true))
                {
                    this.m_Enum = value;
                    base.SetChanged();
                }
            }
        }

        /// <summary>
        /// The enum value's name is used to find its public static field. An undefined value prints
        /// as digits or a comma list, no field matches, and Guid.Empty comes back. Guid.Empty also
        /// comes back when no attribute of exactly type EnumMetaIdentificationAttribute is present.
        /// Only the first such attribute is read.
        /// </summary>
        public static Guid GetEnumID(ESettingDataType enumKey)
        {
            Guid empty = Guid.Empty;
            Type type = enumKey.GetType();
            MemberInfo fieldInfo = type.GetField(enumKey.ToString(), BindingFlags.Static | BindingFlags.Public);
            if (fieldInfo != null)
            {
                object[] customAttributes = fieldInfo.GetCustomAttributes(false);
                for (int i = 0; i < customAttributes.Length; i++)
                {
                    if (customAttributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        empty = new Guid(((EnumMetaIdentificationAttribute) customAttributes[i]).ID);
                        break;
                    }
                }
            }
            return empty;
        }
    }
}
