using System;
using System.Data;
using System.Text;
using AlnoLix.Tools;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60 {
	using AlnoLix.Tools;

	/// <summary>
	/// Alea database 
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
	[System.ComponentModel.Description("Alea database ")]
	[Guid("8fd2474f-7aed-4f31-8e8d-2f5b1c84e948")]
	public class Alea : DataObjectBase {

		#region Members
		internal const string OBJECT_TYPE = "Alea";
		/// <summary>
		/// False means Alea is not counted as an SSO group member; IsSsoMember returns this
		/// constant.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME ="Name";
		internal const string MEMBER_DESCRIPTION ="Description";
		internal const string MEMBER_VERSIONSTAMP ="VersionStamp";

		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name = string.Empty;
		private string m_Description;
		private IntValue m_VersionStamp = new IntValue(IntValue.DefaultValue,false);

		/// Child objects and collections
		private AleaRoles m_AleaRoles;

		#endregion

		protected internal Alea(DataCollectionBase Parent, bool ReadOnly ) :base(Parent, ReadOnly) {}
		#region Identification

		/// <summary>read-only ID of the data object</summary>
		[DispId(50000)]
		[System.ComponentModel.Description("read-only ID of the data object")]
		public string ID
		{
			// No OnAccess call here, so the ID is returned without loading, and an unidentified
			// object yields the empty Guid as a string.
			get
			{
				return m_ID.ToString();
			}
		}
		
		/// <summary>
		/// Overrides the DataObjectBase class method
		/// </summary>
		[ComVisible(false)]
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// Sets the new identification
		/// </summary>
		internal override void Identification(Guid ID)
		{
		    m_ID = ID;
		}

		/// <summary>
		/// Overrides the DataObjectBase class method
		/// </summary>
		internal override string IdentificationColumn()
		{
			return Alea.MEMBER_ID;
		}
		#endregion      

		/// <summary>
		/// Overrides the DataObjectBase class method
		/// </summary>
		internal override bool IsSsoMember()
		{
			return Alea.OBJECTGROUP_SSO;
		}		

		/// <summary>
		/// Overrides the DataObjectBase class method
		/// </summary>
		internal override bool MultipleParentType()
		{
			// Returning true declares that an Alea may sit under more than one type of parent.
			return true;
		}

		/// <summary>
		/// Overrides the DataObjectBase class method
		/// </summary>
		/// 
		[ComVisible(false)]
		public override string IdentificationName()
		{
			OnAccess();			
			return m_Name;
		}                

		/// <summary>
		/// Overrides the DataObjectBase class method
		/// </summary>
		[ComVisible(false)]
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
        		
		/// <summary>
		/// Returns the name of the object type defined in This  class.
		/// </summary>
		[ComVisible(false)]
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		


		#region Parent and history		


		
		/// sets the collections empty and forces a refresh in the next call
		protected override void RefreshCollections() 
		{
			// An object without an identity has no child rows yet, so the role collection is left
			// alone.
			string ID = this.ID;
			if (ID == Guid.Empty.ToString()) return;
			// Only a collection that was already created is refreshed; one never requested is
			// built fresh on first access anyway.
			if (m_AleaRoles != null)  m_AleaRoles.ForceRefresh();
		}

				
		#region Parent and history

		/// <summary>Returns the parent object.</summary>
		/// 
		[DispId(50001)]
		[System.ComponentModel.Description("Returns the parent object.")]
		new public Aleas Parent
		{
			get
			{
				OnAccess();
				// The cast assumes the parent collection passed to the constructor is an Aleas;
				// any other type throws InvalidCastException here.
				return (Aleas)m_Parent;
			}
		}

		/// <summary>return the AleaHistories collection</summary>		
		[DispId(50002)]
		[System.ComponentModel.Description("return the AleaHistories collection")]
		new public AleaHistories History 
		{
			get 
			{
				try 
				{					
					// A new history collection is built and loaded on every read, so repeated
					// reads query the database again and return distinct instances.
					AleaHistories Histories = new AleaHistories(this.Root);					
					Histories.Init(this);
					return Histories;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}

			}
		}
		#endregion
		#endregion

		#region Properties

		/// <summary>Referenced ID of the project</summary>
		[DispId(120)]
		[System.ComponentModel.Description("Referenced ID of the project")]
		internal Guid IDProject
		{
			get
			{
				OnAccess();
				return m_IDProject;
			}
			set
			{
				// Each setter writes only when CanChange allows it; otherwise the assignment is
				// silently dropped and the object is not marked changed.
				if (CanChange(true))
				{
					m_IDProject = value;
					SetChanged();
				}
			}
		}

		/// <summary>Unique name of the object within the application</summary>
		[DispId(130)]
		[System.ComponentModel.Description("Unique Name of the object within application")]
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		/// <summary>Description of the alea database</summary>
		[DispId(100)]
		[System.ComponentModel.Description("Description of the alea database")]
		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		/// <summary>Version identifier of the entry, managed by the alea subsystem</summary>
		[DispId(140)]
		[System.ComponentModel.Description("Version identifier of the entry. Managed by the subsystem alea.")]
		public IntValue VersionStamp
		{
			get
			{
				OnAccess();
				return m_VersionStamp;
			}
			set
			{
				if (CanChange(true))
				{
					// The caller's IntValue instance is stored directly, so later changes to that
					// instance also change this object without SetChanged being called.
					m_VersionStamp = value;
					SetChanged();
				}
			}
		}
		#endregion

		#region DataHandling

		protected override bool MakeNameUnique()
		{
			// False keeps the name exactly as given instead of having it adjusted to be unique.
			return false;
		}

		/// <summary>Clears and empty the members. The members are set back to the default. </summary>
		protected internal override void Clear() 
		{ 
			base.Clear();
			m_IDProject = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			// The VersionStamp instance is kept and only set to null, so holders of the old
			// reference see the cleared state.
			m_VersionStamp.SetNull();

			//Child objects
			m_AleaRoles = null;
				
		}

		/// <summary>Fills the current local members from a DatRow</summary>		
		internal override void RefreshMember(DataRow dr) 
		{    
			// ID and IDProject go through ToString before conversion, so the column may hold
			// either a Guid or its text form.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else m_Description = null;
			// Convert.ToInt32 accepts any numeric column type, unlike a direct cast, but overflows
			// for values outside the Int32 range.
			if (!(dr[MEMBER_VERSIONSTAMP] is DBNull))
				m_VersionStamp.Value = Convert.ToInt32(dr[MEMBER_VERSIONSTAMP]);
			else m_VersionStamp.SetNull();
		}
	
		#region Update

		/// <summary>Copys the contents of all local members into an array needed for update </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr) 
		{
			// Lazy properties are loaded first so the update row does not overwrite stored values
			// with unloaded defaults.
			if (!LazyLoaded())
				LoadLazyProperties(true);
			// Column positions are looked up by name, so the array order follows the DataTable
			// rather than this method.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			// A null VersionStamp is written as DBNull so the column stores SQL NULL rather than a
			// default number.
			if (m_VersionStamp.Null) arr[dt.Columns.IndexOf(MEMBER_VERSIONSTAMP)] = DBNull.Value;
			else arr[dt.Columns.IndexOf(MEMBER_VERSIONSTAMP)] = m_VersionStamp.Value;
		}

		#endregion

		#region Lazy Loading

		/// <summary>Lazy members to be loaded on demand (Blobs,Texts,...)</summary>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}
		#endregion

		#endregion

		#region Children

		/// <summary>
		/// Updates the members and calls UpdateChilds, no history is saved like in UpdateWithHistory(..).
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{		
			if (IsValid)
			{
				// Only checked-out or new objects are written; a failed write stops the walk
				// before any child collection is updated.
				if (IsCheckedout || IsNew) 
					if (!Update(throwException)) return false;

				// update the child collections which have been instantiated
				if (m_AleaRoles != null)
					if (!m_AleaRoles.UpdateChilds(recursive, throwException)) return false;
			}
			return true;
		}

		/// <summary>return the AleaRoles collection.</summary>		
		/// 
		[DispId(108600)]
		[System.ComponentModel.Description("Returns the main AleaRoles collection.")]
		public AleaRoles AleaRoles 
		{
			get 
			{
				try{
					// Without an identity there are no child rows to select, and the getter
					// returns null.
					if (m_AleaRoles == null && Identification() != Guid.Empty)
					{
						m_AleaRoles = Root.Factory.CreateAleaRoles(this, IsReadOnly);
						// The filter uses the upper-case Guid text, matching how IDs are written
						// in the other queries here.
						m_AleaRoles.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'");
					}
					return m_AleaRoles;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}

			}
		}
		#endregion

		#region Security
		/// <summary>
		/// Returns whether the current user inherits the specific permission on this object. (ignoring any direct permission) 
		/// Inherited permission can result from group or security object membership, model owner, system administration.
		/// </summary>
		/// <returns>True if user inherits this permission, otherwise false.</returns>
		[DispId(50100)]
		[System.ComponentModel.Description("The method returns true if the current user inherits the defined permission. The current state of the permission will be inherited from all relevant authorization objects the user is assigned to depending on the sso ticket. ")]
		new public bool GetInheritedPermission(Permission Source)
		{
			try
			{
				// A null permission returns false rather than throwing.
				if (Source == null) return false;
				return Root.Data.HasModelPermission(Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
			}
			catch(Exception ex)
			{
				throw new COMTreeException(ex);
			}
		}

		/// <summary>
		/// The method retrieves the effective permissisons for a specific user or group on this object. 
		/// If WhatIf is set to true, the checked out records of the current connected user is taken into account.
		/// </summary>
		/// <param name="UserOrGroup">The identification of the SsoPassiveUserObject or SsoPassiveGroup.</param>
		/// <param name="WhatIf">If true, the permissions will load content from prepared "what if" table.</param>
		/// <returns>The effective permissions of the child collection Permissions which where placed underneith this object.</returns>
		[DispId(50101)]
		[System.ComponentModel.Description("The method retrieves the effective permissisons for a specific user or group on this object. If WhatIf is set to true, the checked out records of the current connected user is taken into account.")]
		new public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup, bool WhatIf)
		{
			// A null user or group returns null rather than an empty collection.
			if(UserOrGroup == null) return null;
			string qry = string.Empty;
			Permissions Obj = Root.Factory.CreatePermissions(this, true);
			DataTable dt = Root.Data.GetModelPermissions(Identification().ToString().ToUpper(), Root.TypeInfo.PermissionTypes.GetPermissionType(EPermissionType.AleaPermission).ID.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper(), WhatIf);
			try
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					// Each permission row adds one ID test, joined with "or"; two rows give
					// "…ID='A' or …ID='B'" after the prefix.
					string s = WC_PREFIX + MEMBER_ID + "='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (sb.Length > 0) sb.Append(" or ");
					sb.Append(s);
				}
				qry = sb.ToString();
			}
			finally
			{
				// The table is disposed even if building the filter throws.
				if(dt != null) ((IDisposable)dt).Dispose();
			}
			// With no rows the filter "0=1" matches nothing, so the collection is empty instead of
			// unfiltered.
			if(qry.Length <= 0)	qry = "0=1";
			Obj.Init(qry);
			return Obj;
		}
		
		/// <summary>
		/// The method retrieves the effective roles for a specific user or group on this object.
		/// </summary>
		/// <param name="UserOrGroup">The identification of the SsoPassiveUserObject or SsoPassiveGroup.</param>
		/// <returns>The roles for the included concept.</returns>
		[DispId(50104)]
		[System.ComponentModel.Description("The method retrieves the effective roles for a specific user or group on this object.")]
		public AleaRoles GetEffectiveRoles(AuthorizationObject UserOrGroup)
		{
			if(UserOrGroup == null) return null;
			string qry = string.Empty;
			AleaRoles Obj = Root.Factory.CreateAleaRoles(this, true);
			DataTable dt = Root.Data.GetModelRoles(Identification().ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper());
			try
			{
				StringBuilder sb = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					// The Guid round-trip normalises the ID text to one format before it is
					// upper-cased.
					Guid ID = new Guid(dr[MEMBER_ID].ToString());
					string s = "'" + ID.ToString().ToUpper() + "'";
					if (sb.Length > 0) sb.Append(",");
					sb.Append(s);
				}
				qry = sb.ToString();
				// Several roles become one IN list; IDs A and B give "…ID in ('A','B')".
				if (qry.Length > 0) qry = WC_PREFIX + MEMBER_ID + " in (" + qry + ")";
			}
			finally
			{
				if(dt != null) ((IDisposable)dt).Dispose();
			}
			// With no roles "0=1" gives an empty collection rather than all roles.
			if(qry.Length <= 0)	qry = "0=1";
			Obj.Init(qry);
			return Obj;
		}
		#endregion
	}
}
