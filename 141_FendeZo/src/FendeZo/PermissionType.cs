/*
 * Holds one permission type record (ID, name, description and numeric enum value) as a COM-visible
 * data object managed by DataObjectBase. RefreshMember fills the fields from a DataRow, and
 * UpdateMember writes them back into an object array positioned by the DataTable's column indexes.
 * Getters call OnAccess before returning a field. Setters change a field only when CanChange(true)
 * allows it, and then call SetChanged.
 */
using System;

namespace FendeZo
{
    [System.ComponentModel.Description("Predefined type of a permission, e.g. RepositoryPermission, ProjectPermission, ModelPermission ")]
    [System.Runtime.InteropServices.Guid("6657e448-8bd1-4b91-8608-8a083e702b8d")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class PermissionType : DataObjectBase
    {
        /// <summary>
        /// ObjectType and the static ObjectName both return this constant, so the type name is
        /// available with or without an instance.
        /// </summary>
        internal const string OBJECT_TYPE = "PermissionType";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These MEMBER_* column names are used both for reading in RefreshMember and for writing
        /// in UpdateMember, so each must match the table schema.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";
        private System.Guid m_ID;
        private string m_Description;
        private System.Int32 m_Enum;

        /// <summary>
        /// Name starts as an empty string, and Clear resets it to empty, while Description is reset
        /// to null, matching how a DBNull description is read.
        /// </summary>
        private string m_Name = String.Empty;

        protected internal PermissionType(FendeZo.DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public override System.Guid Identification()
        {
            return this.m_ID;
        }

        /// <summary>
        /// This overload assigns the ID directly, without the CanChange check that the public
        /// setters use.
        /// </summary>
        internal override void Identification(System.Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return PermissionType.MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return PermissionType.OBJECTGROUP_SSO;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public override string IdentificationName()
        {
            // Unlike Identification(), this calls OnAccess before returning the name.
            OnAccess();
            return this.m_Name;
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public override string ObjectType()
        {
            return (PermissionType.OBJECT_TYPE);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public static string ObjectName()
        {
            return (PermissionType.OBJECT_TYPE);
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // The base state is cleared first, then this type's own fields.
            base.Clear();
            m_Name = String.Empty;
            m_Description = null;
            m_Enum = 0;
        }

        // Init IDs etc.
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // The ID column value is converted through its string form before being turned into a
            // Guid.
            this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[PermissionType.MEMBER_ID].ToString());
            // Name is cast directly, so a DBNull in this column throws InvalidCastException,
            // unlike the guarded Description column below.
            this.m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            this.m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
        {
            // Lazy properties are loaded before the fields are copied into arr. Here LoadLazy only
            // checks IsValid and loads no fields itself.
            if (!this.LazyLoaded())
            {
                this.LoadLazyProperties(true);
            }
            // Each value goes to the index that dt.Columns.IndexOf returns. A column missing from
            // dt gives -1, and the assignment then throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(PermissionType.MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(PermissionType.MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(PermissionType.MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(PermissionType.MEMBER_ENUM)] = this.m_Enum;

        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (!(this.IsValid)) return;
        }

        /// <summary>
        /// The recursive flag is not used because this type has no child collections. Update runs
        /// only for a valid object that is checked out or new. The method returns false only when
        /// that Update fails, so an invalid or untouched object yields true.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!(this.Update(throwException))) return false;
                }
            }
            return true;
        }


        /// <summary>read-only ID of the data object</summary>
        /// <remarks>read-only ID of the data object</remarks>
        [System.Runtime.InteropServices.DispId(50000)]
        [System.ComponentModel.Description("read-only ID of the data object")]
        public string ID
        {
            get
            {
                // The Guid is returned in its default hyphenated text form. This getter does not
                // call OnAccess, unlike the other getters.
                return this.m_ID.ToString();
            }
        }//ID

        /// <summary>Returns the parent object.</summary>
        /// <remarks>Returns the parent object.</remarks>
        [System.Runtime.InteropServices.DispId(50001)]
        [System.ComponentModel.Description("Returns the parent object.")]
        public PermissionTypes Parent
        {
            get
            {
                this.OnAccess();
                // m_Parent is cast to PermissionTypes, so a parent of any other collection type
                // throws InvalidCastException.
                return (PermissionTypes)m_Parent;
            }
        }//Parent


        /// <summary>Unique name of the permission type</summary>
        /// <remarks>Unique name of the permission type</remarks>
        [System.Runtime.InteropServices.DispId(110)]
        [System.ComponentModel.Description("Unique name of the permission type")]
        public string Name
        {
            get
            {
                this.OnAccess();
                return this.m_Name;
            }
            set
            {
                // When CanChange(true) returns false, the new value is dropped here without any
                // exception. On success, SetChanged marks the object as modified after the field
                // is set.
                if (this.CanChange(true))
                {
                    m_Name = value;
                    this.SetChanged();
                }
            }
        }//Name

        /// <summary>Description of the permission </summary>
        /// <remarks>Description of the permission </remarks>
        [System.Runtime.InteropServices.DispId(120)]
        [System.ComponentModel.Description("Description of the permission ")]
        public string Description
        {
            get
            {
                this.OnAccess();
                return this.m_Description;
            }
            set
            {
                if (this.CanChange(true))
                {
                    m_Description = value;
                    this.SetChanged();
                }
            }
        }//Description

        /// <summary>Unique numerical number, used as an enum value</summary>
        /// <remarks>Unique numerical number, used as an enum value</remarks>
        [System.Runtime.InteropServices.DispId(130)]
        [System.ComponentModel.Description("Unique numerical number, used as an enum value")]
        public System.Int32 Enum
        {
            get
            {
                this.OnAccess();
                return this.m_Enum;
            }
            set
            {
                if (this.CanChange(true))
                {
                    m_Enum = value;
                    this.SetChanged();
                }
            }
        }//Enum

    }//PermissionType
}//FendeZo
