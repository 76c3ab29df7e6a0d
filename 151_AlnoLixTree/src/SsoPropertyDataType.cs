//
// This is a generated class, please do not change it manualy
//
//
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Resource;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    /// <summary>
    /// SsoPropertyDataType<p />
    /// </summary>
    public class SsoPropertyDataType : DataObjectBase
    {
		/// <summary>
		/// CLASSNAME and OBJECT_TYPE hold the same text; ObjectType() and ObjectName() both return
		/// OBJECT_TYPE, so it is the value the rest of the tree sees.
		/// </summary>
		internal const string CLASSNAME = "SsoPropertyDataType";
		internal const string OBJECT_TYPE = "SsoPropertyDataType";
		internal const bool OBJECTGROUP_SSO = true; // the class is in a SSO objectgroup

		/// <summary>
		/// These member names double as DataRow column names in RefreshMember and UpdateMember, so
		/// renaming one means the column must be renamed too.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

        private Guid m_ID;
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
			
		
        private string m_Name = String.Empty;
        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }
			
        private string m_Description;
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }
			
        private int m_Enum;
        public static string Property_Enum
        {
            get { return MEMBER_ENUM; }
        }
			

        /// <summary>
        /// Lists every persisted column; a new field has to be added here as well as in
        /// RefreshMember, UpdateMember and Clear.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection  { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM };
        }

        // Initializes a new instance of the <see cref="SsoPropertyDataType" /> class.
        protected internal SsoPropertyDataType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {
        }

        /// <summary>
        /// Returns the internal value what is used to identify an object.<p />
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets only the in-memory key; nothing is marked as changed.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        // Gets the name of the ID column, what is used when retrieving objects from the database
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
        
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }
        
        /// <summary>
        /// Indicates if the object can have more than one parent of different type<p />
        /// </summary>
        internal override bool MultipleParentType() // false = 1 parent type, true = more than one parent type
        {
            // Returns true, so this type is treated as having parents of more than one type.
            return true;
        }

        /// <summary>
        /// Returns the internal name. This is the value what is used to identify an object when the value is not an Guid.<p />
        /// </summary>
        public override string IdentificationName()
        {

            OnAccess(); // Lazy loading
            return m_Name;
        }

        /// <summary>
        /// Returns the object type.<p />
        /// </summary>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
		
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// Refresh/Initialize subcollections on the object<p />
        /// </summary>
        protected override void RefreshCollections()
        {
        }

        /// <summary>
        /// Indicates if the object would like to check name unique<p />
        /// </summary>
        protected override bool MakeNameUnique()
        {
            // Returns false, so two data types may share a Name; IdentificationName() is then not
            // unique.
            return false;
        }

        /// <summary>
        /// Clears the record.<p />
        /// </summary>
        protected internal override void Clear()
        {
            // The base clear runs first, then the fields reset to the same defaults as their
            // initializers: Name to empty, Description to null, Enum to 0. ID is kept.
            base.Clear();
            // the identification_ref are not cleared
            this.m_Name = string.Empty;
            this.m_Description = null;
            this.m_Enum = 0;
        }

        /// <summary>
        /// Returns true if the object support lazy loading.<p />
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            // With lazy loading off, every column is filled in one RefreshMember call, and the
            // OnAccess() calls in the getters have nothing deferred to load.
            return false;
        }

        /// <summary>
        /// Update members with data from datarow <p />
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
			// ID is read as text and converted, so the column may come back as a Guid or as a
			// string.
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// A direct cast: a DBNull Name throws InvalidCastException, unlike Description, which
			// is checked for DBNull below.
			this.m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
			{
				this.m_Description=(string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				this.m_Description = null;
			}
			// Convert.ToInt32 accepts any numeric column type, but a DBNull value throws here.
			this.m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
        }

        /// <summary>
        /// Update members with data for saving.<p />
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Columns are located by name through IndexOf, so the array order follows the
            // DataTable, not the order of DataMembers().
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            // A null Description is written as a null reference, not DBNull.Value.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
        }

        /// <summary>
        /// Finishing the save after keys are updated.<p />
        /// </summary>
        protected override void UpdateMemberFinished()
        {
            return;
    
        }
		
        /// <summary>
        /// Load the member lazy.<p />
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // This type has no lazy members, so nothing is loaded here.
            bool m_loaded = IsValid;
        }
		
				
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
        }

        /// <summary>
        /// There are no child collections, so only this object is saved, and only while valid and
        /// either checked out or new. An invalid or unchanged object reports success without
        /// writing anything.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if ((IsCheckedout || IsNew))
                {
                    if (!Update(throwException))
                        return false;
                }
			}
            return true;
        }

        /// <summary>
        /// The guid that identify the object in the database<p />
        /// </summary>
        [Category("Internal"), 
        Description("The guid that identify the object in the database"), 
        ReadOnly(true), 
        Browsable(true), 
        NotReplication(true)]
        public Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// The parent collection to this object<p />
        /// </summary>
        [Category("Internal"), 
        Description("The parent collection to this object"), 
        ReadOnly(true), 
        Browsable(false), 
        NotReplication(true)]
        public SsoPropertyDataTypes Parent
        {
            get
            {
                OnAccess(); // Lazy loading
                return (SsoPropertyDataTypes)m_Parent;
            }
        }
		
        [
        Category("Data"),
        Description("There's no description for the member, please provide one"),
        ReadOnly(false),
        Browsable(true),
        DefaultValue(""),
        NotReplication(false)]
		public string Name
        {
            get
            {
                OnAccess(); // Lazy loading
				return m_Name;
			}
			set
			{
                // The refresh from the store happens only when the root allows it, so an
                // in-progress value is not overwritten before the assignment.
                if (this.Root().AllowSetterToRefreshMember)
                {
				    OnAccess(); // Lazy loading
                }

				// If CanChange refuses, the assignment is silently dropped and the object is not
				// marked changed.
				if (CanChange(true)) 
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		
        [
        Category("Data"),
        Description("There's no description for the member, please provide one"),
        ReadOnly(false),
        Browsable(true),
        NotReplication(false)]
		public string Description
        {
            get
            {
                OnAccess(); // Lazy loading
				return m_Description;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
				    OnAccess(); // Lazy loading
                }

				if (CanChange(true)) 
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		
        [
        Category("Data"),
        Description("There's no description for the member, please provide one"),
        ReadOnly(false),
        Browsable(true),
        NotReplication(false)]
		public int Enum
        {
            get
            {
                OnAccess(); // Lazy loading
				return m_Enum;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
				    OnAccess(); // Lazy loading
                }

				if (CanChange(true)) 
				{
					m_Enum = value;
					SetChanged();
				}
			}
		}
		
        /// <summary>
        /// Looks up the EnumMetaIdentificationAttribute on the enum field and parses its ID as a
        /// Guid. It returns Guid.Empty when the value names no field (for example a combined or
        /// undefined value) or the field has no such attribute. A malformed ID string throws
        /// FormatException.
        /// </summary>
        public static Guid GetEnumID(ESsoPropertyDataType enumKey)
            {
            Guid retVal = Guid.Empty;
            System.Type type = enumKey.GetType();
            System.Reflection.FieldInfo info = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (info != null)
            {
                object[] attributes = info.GetCustomAttributes(false);
                for (int ct = 0; ct < attributes.Length; ct++)
                {
                    // An exact type match is used, so a subclass of the attribute is not
                    // recognised.
                    if (attributes[ct].GetType() == typeof(EnumMetaIdentificationAttribute))
                    {
                        retVal = new Guid(((EnumMetaIdentificationAttribute)attributes[ct]).ID);
                        break;
                    }
                }
            }
            return retVal;
        }
   
    }
}
