using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using System.ServiceModel;
using System.ServiceModel.Channels;

using AlnoLix.Tree.Attributes;
using System.Data.Common;
using ZalneZa.Common;


namespace AlnoLix.Tree
{
	/// <summary>
	/// Object representing a specific member of type ProjectVariableRoleValue
	/// </summary>
	/// <CreateDate>16-07-2015</CreateDate>
	public class ProjectVariableRoleValue: DataObjectBase
	{
		// TYPE CODE BEGIN (do not edit this line)
		internal const string CLASSNAME = "ProjectVariableRoleValue";
		internal const string OBJECT_TYPE = "ProjectVariableRoleValue";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTVARIABLE = "IDProjectVariable";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_CONTENT = "Content";
		// TYPE CODE END (do not edit this line)

		private ZalneZa.Common.ObjectId _id;
		
		#region members
		private System.Guid m_ID;
		private System.Guid m_IDProjectVariable;
		private System.Guid m_IDRole;
		private string m_Content;
		private bool m_Lazy_Content;
		private bool m_Changed_Content;
		#endregion
		
		#region mappings
		public static string Property_ID {
			get {return MEMBER_ID;}
		}
		public static string Property_IDProjectVariable {
			get {return MEMBER_IDPROJECTVARIABLE;}
		}
		public static string Property_IDRole {
			get {return MEMBER_IDROLE;}
		}
		public static string Property_Content {
			get {return MEMBER_CONTENT;}
		}
		#endregion
		
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection dataMembers;
			dataMembers = new System.Collections.Specialized.StringCollection();
			dataMembers.Add(MEMBER_ID);
			dataMembers.Add(MEMBER_IDPROJECTVARIABLE);
			dataMembers.Add(MEMBER_IDROLE);
			dataMembers.Add(MEMBER_CONTENT);
			
			return dataMembers;
		}
		
		
		/// <summary>
		/// Constructor for internal use only.
		/// Use Factory to create a ProjectVariableRoleValue object.
		/// </summary>
		protected internal ProjectVariableRoleValue(DataCollectionBase<ProjectVariableRoleValue> Parent, bool ReadOnly) 
			: base(Parent, ReadOnly)
		{
		}
		
		/// <summary>
		/// The Identification property is used to identify an object and is used for making 
		/// 'hash' lookups. The Identification property is unique. I.e. no objects with the same 
		/// Identification will exist in the same collection.
		/// This is the primary key in the database.
		/// For more information about this, see Internal Documentation: Objects, Identifications and Oids
		/// </summary>
		public override System.Guid Identification() 
		{
			return m_ID;
		}

		/// <summary>
		/// The Identification property is used to identify an object and is used for making 
		/// 'hash' lookups. The Identification property is unique. I.e. no objects with the same 
		/// Identification will exist in the same collection.
		/// This is the primary key in the database.
		/// For more information about this, see Internal Documentation: Objects, Identifications and Oids
		/// </summary>
		internal override void Identification(Guid newId) 
		{
			m_ID = newId;
		}
		
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember()
		{
			return false;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}
		
		/// <summary>
		/// An identification that should not be overwritten in AbstractDataLayers.
		/// </summary>
		public override string IdentificationName()
		{
			return "";
		}
		
		
		/// <summary> object type id</summary>
		public override string ObjectType()
		{
			return "ProjectVariableRoleValue";
		}
		
		/// <summary> fixed object name</summary>
		public static string ObjectName()
		{
			return "ProjectVariableRoleValue";
		}
		
		
		/// <exception cref="LoadFailedException">There is no data available for this object in the database</exception>
		protected override void RefreshCollections()
		{
			if (this.ID == System.Guid.Empty)
				return;
			
			// TYPE SPECIFIC CODE BEGIN (do not edit this line)
			
			// TYPE SPECIFIC CODE END (do not edit this line)
		}
		
		/// <summary>
		/// Returns <code>true</code> if a unique name, for objects with same parents, was generated, otherwise <code>false</code>.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Clears saved data from the object. This does not delete the object from the database. Can 
		/// only be called on objects which are not read only and not checked out to another user.
		/// This method does not take care of clearing related object that need to be cleared...
		/// Can be used on the TreeRoot - which also clears the cache.
		/// For internal use.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			
			// TYPE SPECIFIC CODE BEGIN (do not edit this line)
			
			m_IDProjectVariable = Guid.Empty; 
			m_IDRole = Guid.Empty; 
			m_Content = null;
			// TYPE SPECIFIC CODE END (do not edit this line)
		}
		
		internal override bool SupportLazyLoading()
		{ 
		    return true;
		}
		
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectVariable = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTVARIABLE].ToString());
			if (!(dr[MEMBER_IDROLE] is System.DBNull))
				m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			else m_IDRole = System.Guid.Empty;

			// TYPE SPECIFIC CODE BEGIN (do not edit this line)
			// TYPE SPECIFIC CODE END (do not edit this line)
		}
		
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			if (!LazyLoaded())
				LoadLazyProperties(true);
				
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTVARIABLE)] = m_IDProjectVariable;
			if (m_IDRole == Guid.Empty) 
				arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = System.DBNull.Value;
			else 
				arr[dt.Columns.IndexOf(MEMBER_IDROLE)] = m_IDRole;
			arr[dt.Columns.IndexOf(MEMBER_CONTENT)] = m_Content;
		}
		
		protected override void UpdateMemberFinished()
		{
			m_Changed_Content = false;
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
			
			if (m_Lazy_Content && refresh == false)
				return;
			
			if (!(dr[MEMBER_CONTENT] is System.DBNull))
				m_Content = (string)dr[MEMBER_CONTENT]; 
			else 
				m_Content = null;
			m_Lazy_Content = true;
			m_Changed_Content = false;
		}
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Content
			if (m_Lazy_Content && !m_Changed_Content)
			{
				m_Lazy_Content = false;
				m_Content = null; 
			}
		}
		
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

		#region properties...
		
		/// <summary>
		/// (PK) 
		/// Specifies the Role dependent value for a Project Variable. An Role original object will be assigned to it.
		/// </summary>
		public System.Guid ID  
		{
			get 
			{ 
				 return m_ID;
			}
		}
		
        /// <summary>
        /// Oid of the object
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get { return _id ?? (_id= new ObjectId(m_ID)); }
        }
        
		/// <summary>
		/// Returns a collection of all ProjectVariableRoleValueHistory objects related to this object.
		/// </summary>
		public ProjectVariableRoleValueHistories History  
		{
			get 
			{
				
				ProjectVariableRoleValueHistories members = Root().Factory.CreateProjectVariableRoleValueHistories(this.Root(), this);
				return members;
			}
		}
		
		/// <summary>
		/// The ProjectVariable object in question
		/// </summary>
		public System.Guid ProjectVariableID 
		{
			get 
			{ 
				 return m_IDProjectVariable;
			}
			internal set
			{
				m_IDProjectVariable = value;
			}
		}
		
		/// <summary>
		/// The ProjectVariable object in question
		/// </summary>
		public ProjectVariable ProjectVariable 
		{
			get 
			{ 
				if (m_IDProjectVariable == Guid.Empty)
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ProjectVariable");
	
				ITreeBase m = Root().Cache.GetObject(m_IDProjectVariable);
				
				if (m is ProjectVariable) return (ProjectVariable)m;
				ProjectVariables c = Root().Factory.CreateProjectVariables(null, this.IsReadOnly);
				c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectVariable.ToString().ToUpper() + "'");
				ProjectVariable member = c[m_IDProjectVariable];
				return member;
			} 
			set 
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					if (value!= null)
					{
						if (this.Root() == value.Root())
							m_IDProjectVariable = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("ProjectVariable");
					
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// The Role object in question (is null if Default = 1)
		/// </summary>
		public System.Guid ProjectOrModelRoleID 
		{
			get 
			{ 
				 return m_IDRole;
			}
			internal set
			{
				m_IDRole = value;
			}
		}
		
		/// <summary>
		/// The Role object in question (is null if Default = 1)
		/// </summary>
		public ReportingRole ProjectOrModelRole 
		{
			get 
			{
				if (m_IDRole != System.Guid.Empty)
				{
					ITreeBase m = this.Root().Cache.GetObject(m_IDRole);
					if (m is ReportingRole) 
						return (ReportingRole) m;
					ReportingRoles c = this.Root().Factory.CreateReportingRoles(null, this.IsReadOnly);
					c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					return c[m_IDRole];
				}
				else return null;
			} 
			set 
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true))
				{
					if (value!= null)
					{
						if (this.Root() == value.Root())
							m_IDRole = value.Identification();
						else
							m_IDRole = System.Guid.Empty;
					}
					else
						m_IDRole = System.Guid.Empty;
					
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// (String, 0x0000fd43) 
		/// Project Variable's Role Dependent Value
		/// </summary>
		public string Content 
		{
			get 
			{ 
				// Load data from the database if not already done.
				OnAccess();
				if (!m_Lazy_Content && LazyLoaded() == false)
					LoadLazyProperties(true);
					
				return m_Content;
			} 
			set 
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Changed_Content = true;
					m_Content = value;
					// Set lazy flag to true, in case the value changed
					// and LoadLazyProperties(true) has not been called.
					m_Lazy_Content = true;
					SetChanged();
				}
			}
		}
		
		/// <summary>
		/// Indicates if the role is default or not.
		/// </summary>
		public bool IsDefault 
		{
			get 
			{
				if (m_IDRole == Guid.Empty)
					return true; else return false;
			} 
		}
		
		/// <summary>
		/// Contains the associated role (May be null, which then depends on the Role Type).
		/// This can also be ID_DEFAULT (primary key set to NULL)
		/// </summary>
		public ProjectRole ProjectRole  
		{
			get 
			{
				
				if (m_IDRole != Guid.Empty)
				{
					ITreeBase m = this.Root().Cache.GetObject(m_IDRole);
					if (m is ProjectRole)
						return (ProjectRole)m;
					ProjectRoles c = this.Root().Factory.CreateProjectRoles(null, this.IsReadOnly);
					c.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDRole.ToString().ToUpper() + "'");
					if (c.Count > 0)
						return c[m_IDRole];
				}
				return null;
			} 
			set 
			{
				
				if (CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
							m_IDRole = value.Identification();
						else
							m_IDRole = System.Guid.Empty; 
					}
					else m_IDRole = System.Guid.Empty; 
					SetChanged();
				}
			}
		}
		#endregion properties

		// TYPE SPECIFIC CODE BEGIN (do not edit this line)
		
		// TYPE SPECIFIC CODE END (do not edit this line)
	} // ProjectVariableRoleValue

}// AlnoLix.Tree
