using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common.Security;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// This object is managed by SSO. 
    /// </summary>
    public class SsoPropertyDataType : DataObjectBase
    {
        /// <summary>
        /// This class's property names inside the database.
        /// </summary>
        internal const string CLASSNAME = "SsoPropertyDataType";
        internal const string OBJECT_TYPE = "SsoPropertyDataType";
        /// <summary>
        /// True marks this type as part of the SSO object group, which IsSsoMember reports.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = true;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_ENUM = "Enum";

        /// <summary>
        /// Gets the name or DataKey of this class's ID property.
        /// </summary>
        public static string Property_ID { get { return MEMBER_ID; } }

        /// <summary>
        /// Gets the name or DataKey of this class's Name property.
        /// </summary>
        public static string Property_Name { get { return MEMBER_NAME; } }

        /// <summary>
        /// Gets the name or DataKey of this class's Description property.
        /// </summary>
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }

        /// <summary>
        /// Gets the name or DataKey of this class's Enum property.
        /// </summary>
        public static string Property_Enum { get { return MEMBER_ENUM; } }


        internal override System.Collections.Specialized.StringCollection DataMembers()
        {
            return new System.Collections.Specialized.StringCollection() { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM };
        }

        // initialize member variables
        private ZalneZa.Common.ObjectId _id; // cached object OID
        private Guid m_ID = Guid.Empty;
        private string m_Description = null;
        private int m_Enum = 0;

        /// <summary>
        /// The name starts as an empty string, not null, and Clear resets it to the same value.
        /// </summary>
        private String m_Name = "";

        /**
         *	default constructor
         *	\param Parent the collection, which contains this object
         *  \param ReadOnly read only
         */
        protected internal SsoPropertyDataType(DataCollectionBase<SsoPropertyDataType> Parent, bool ReadOnly)
            :
            base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// This method returns the internal object identification.
        /// </summary>
        /// <returns></returns>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Only for Core internal. In the most cases this is the ID
        /// </summary>
        /// <param name="ID"></param>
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


        /// <summary>
        /// Returns the identification name for this object
        /// </summary>
        /// <returns></returns>
        public override string IdentificationName()
        {
            // The name is loaded on demand before it is returned as the identification name.
            OnAccess();
            return m_Name;
        }

        /// <summary>
        /// This method returns the object type of this object.
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Returns the object type of this object.
        /// \note This "static" method allows type comparisons without object instances.
        /// </summary>
        /// <returns></returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
            if (ID == System.Guid.Empty) { }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        /// <summary>
        /// Removes all property values.
        /// </summary>
        protected internal override void Clear()
        {
            base.Clear();
            m_Name = "";
            m_Description = null;
            m_Enum = 0;
        }
        
        internal override bool SupportLazyLoading()
        {
            return false;
        }
        
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            // Name is cast without a DBNull check, so a null Name column throws
            // InvalidCastException. Description may be null.
            m_Name = (string)dr[MEMBER_NAME];
            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                m_Description = null;
            }
            // Convert.ToInt32 throws on DBNull, so the Enum column must always hold a value.
            m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            // A null description is placed in the row array as null, not as DBNull.Value.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = this.m_Enum;
        }

        protected override void UpdateMemberFinished()
        {

        }

        protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
        {
            if (this.IsValid == false) { }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// The object is saved only when it is valid and either checked out or new.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            bool ret = true;
            if (this.IsValid)
            {
                // only update if needed
                if (this.IsCheckedout || this.IsNew)
                {
                    if (this.Update(throwException) == false)
                    {
                        return false;
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// Gets the ID member as reference	
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return this.m_ID;
            }
        }

        /// <summary>
        /// Gets the ObjectId of this object
        /// </summary>
        public ObjectId Oid
        {
            get
            {
                // The ObjectId is built once from the m_ID value at that moment and reused after
                // that.
                if (_id == null)
                {
                    _id = new ObjectId(this.m_ID);
                }
                return _id;
            }
        }

        /// <summary>
        /// Gets or sets the Name property	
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
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the Description property	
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

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets or sets the Enum property	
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

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
                    m_Enum = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Gets the GUID
        /// </summary>
        /// <param name="enumKey">enum member</param>
        /// <returns>GUID</returns>
        public static Guid GetEnumID(ESsoPropertyDataType enumKey)
        {
            Guid TypeId = System.Guid.Empty;
            Type T = enumKey.GetType();

            // The enum member is found by its name as a public static field, and its
            // EnumMetaIdentificationAttribute supplies the guid.
            System.Reflection.FieldInfo FI = T.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (FI != null)
            {
                object[] Attrs = FI.GetCustomAttributes(false);

                for (int i = 0; i < Attrs.Length; i++)
                {
                    if (Attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        // The attribute's ID must parse as a guid. Only the first matching
                        // attribute is used.
                        TypeId = new Guid(((EnumMetaIdentificationAttribute)Attrs[i]).ID);
                        break;
                    }
                }
            }
            // Guid.Empty is returned when the member has no such attribute.
            return TypeId;
        }

    }
}
