/*
 * Maps one database row (ID, IDProject, Name, Description, VersionStamp) onto an Alea object whose
 * loading and saving are driven by DataObjectBase: RefreshMember copies a DataRow into the fields
 * and UpdateMember copies the fields back into a row array. Four child collections are created
 * lazily on first access and then cached; RefreshCollections, Clear, FreeUnchangedLazyProperties
 * and UpdateWithChildCollections all walk those cached instances. The permission and role queries
 * turn rows returned by Root().Data into filter strings and initialise a fresh collection with
 * them. Export hands this object's ID to Replication, using the root data layer's connection.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Replication;

namespace AlnoLix.Tree
{
	public class Alea : DataObjectBase
	{
		internal  const string CLASSNAME = "Alea";
		internal  const string OBJECT_TYPE =  "Alea";
		internal const bool OBJECTGROUP_SSO	=	false;		//	SSO allowed: objects under this object are SSO

		// This is the property name of the base class
		internal const string MEMBER_ID = "ID";
		// This is the property name of the base class
		internal const string MEMBER_IDPROJECT = "IDProject";
		// This is the property name of the base class
		internal const string MEMBER_NAME = "Name";
		// This is the property name of the base class
		internal const string MEMBER_DESCRIPTION = "Description";
		// This is the property name of the base class
		internal const string MEMBER_VERSIONSTAMP = "VersionStamp";


		//	Nice names for properties to be used on the user interfaces
		public static string Property_ID 
		{
			// Each Property_ getter returns its MEMBER_ constant, so user-interface code and
			// DataRow column lookups use the same names.
			get 
			{
				return MEMBER_ID;
			}
		}
		public static string Property_IDProject 
		{
			get 
			{
				return MEMBER_IDPROJECT;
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
		public static string Property_VersionStamp 
		{
			get 
			{
				return MEMBER_VERSIONSTAMP;
			}
		}


        /// <summary>
        /// Lists the same five columns that RefreshMember reads and UpdateMember writes. A new
        /// column has to be added in all three places.
        /// </summary>
        internal override StringCollection DataMembers()
        {

            return new StringCollection() { 
				MEMBER_ID, MEMBER_IDPROJECT, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_VERSIONSTAMP
			};

        }

		//	This is the cachable identificator name
		private string m_Name = string.Empty;


		private Guid m_ID=Guid.Empty;		
		private Guid m_IDProject=Guid.Empty;	
		private string m_Description=null;	
		/// <summary>
		/// Clear and RefreshMember keep reusing this instance through SetNull and Value, while the
		/// VersionStamp setter replaces it outright.
		/// </summary>
		private IntValue m_VersionStamp=new IntValue(IntValue.DefaultValue,false);


		/// <summary>
		/// These stay null until their getter is first used; Clear sets them back to null so the
		/// next access builds new ones.
		/// </summary>
		private AleaUserPermissions m_AleaUserPermissions=null;
		private AleaRoles m_AleaRoles=null;
		private AleaPreferredRoles m_AleaPreferredRoles=null;
		private AleaUserSettings m_AleaUserSettings=null;

        protected internal Alea(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
		{
		}

		/// <summary>
		/// Reads m_ID without calling OnAccess, unlike IdentificationName and the other data
		/// getters.
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}


		internal override void Identification(Guid ID) 
		{
			m_ID = ID;
			return;
		}


		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			// Returns the class constant OBJECTGROUP_SSO, which is false.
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

		/// <summary>
		/// Returns early while ID is empty. Only collections that were already created are
		/// refreshed; the others stay null and are built fresh when next accessed.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty) //	Object doesn't exist in database yet      ( insert ... select ... )
				return;

			if (m_AleaUserPermissions != null)
                m_AleaUserPermissions.ForceRefresh();

			if (m_AleaRoles != null)
                m_AleaRoles.ForceRefresh();

			if (m_AleaPreferredRoles != null)
                m_AleaPreferredRoles.ForceRefresh();

			if (m_AleaUserSettings != null)
                m_AleaUserSettings.ForceRefresh();

		}


		protected override bool MakeNameUnique()
		{
			return false;
		}


		/// <summary>
		/// base.Clear runs first, then this class resets its own fields and drops the cached child
		/// collections.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();

			m_IDProject=Guid.Empty;
			m_Name=String.Empty;
			m_Description=null;
			m_VersionStamp.SetNull();

			m_AleaUserPermissions=null;
			m_AleaRoles=null;
			m_AleaPreferredRoles=null;
			m_AleaUserSettings=null;
		}

        internal override bool SupportLazyLoading()
        {
            return false;
        }


		/// <summary>
		/// ID and IDProject go through ToString and DWConvertion.ToGuid, so the column only has to
		/// hold something whose text is a GUID. Name is cast without a DBNull check, so the row
		/// must carry a non-null name. A DBNull Description becomes null, and a DBNull VersionStamp
		/// becomes SetNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			this.m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());

			this.m_Name = (string)dr[MEMBER_NAME];

			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				this.m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				this.m_Description = null;

			if (!(dr[MEMBER_VERSIONSTAMP] is System.DBNull))
				this.m_VersionStamp.Value = Convert.ToInt32(dr[MEMBER_VERSIONSTAMP]);
			else
				m_VersionStamp.SetNull();
		}


        /// <summary>
        /// Each slot is found by looking up the column name, so dt must contain all five columns. A
        /// null Description is stored as a null reference, whereas a null VersionStamp is written
        /// as DBNull.Value.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;

			if (m_VersionStamp.Null)
				arr[dt.Columns.IndexOf(MEMBER_VERSIONSTAMP)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_VERSIONSTAMP)] = this.m_VersionStamp.Value;

		}

		protected override void UpdateMemberFinished()
		{
		}


		protected override void LoadLazy(DataRow dr,bool refresh)
		{
		}


		/// <summary>
		/// Does nothing unless recursive is set; in that case it passes true to every child
		/// collection already created.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
				if (m_AleaUserPermissions != null)
                    m_AleaUserPermissions.UnloadLazyProperties(true);

				if (m_AleaRoles != null)
                    m_AleaRoles.UnloadLazyProperties(true);

				if (m_AleaPreferredRoles != null)
                    m_AleaPreferredRoles.UnloadLazyProperties(true);

				if (m_AleaUserSettings != null)
                    m_AleaUserSettings.UnloadLazyProperties(true);

			}
		}


        /// <summary>
        /// An invalid object returns true without saving anything. The object itself is saved only
        /// when it is checked out or new, and a failed Update returns false before any child is
        /// touched. AleaRoles is saved whether or not recursive is set; the other three collections
        /// are saved only when it is set. Saving follows the order roles, preferred roles, user
        /// settings, user permissions, and the first failure stops the rest.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}

				if (m_AleaRoles != null) 
				{
					if (!m_AleaRoles.UpdateChilds(recursive, throwException))
						return false;
				}

				if (recursive)	//	Always call child collections
				{
					if (m_AleaPreferredRoles != null) 
					{
						if (!m_AleaPreferredRoles.UpdateChilds(recursive, throwException))
							return false;
					}
				}

				if (recursive)	//	Always call child collections
				{
					if (m_AleaUserSettings != null) 
					{
						if (!m_AleaUserSettings.UpdateChilds(recursive, throwException))
							return false;
					}
				}

				if (recursive)	//	Always call child collections
				{
					if (m_AleaUserPermissions != null) 
					{
						if (!m_AleaUserPermissions.UpdateChilds(recursive, throwException))
							return false;
					}
				}
			}


			return true;
		}


		

		//	Normal properties !
		public Guid ID 
		{
			get 
			{
				//	UniqID uniqueidentifier, default (newid())
				return m_ID;
			}
		}

		/// <summary>
		/// Casts the base's m_Parent to Aleas.
		/// </summary>
		public  Aleas Parent
		{
			get 
			{
				OnAccess();
				return (Aleas)m_Parent;
			}
		}


		/// <summary>
		/// Asks the factory for a new AleaHistories on every access; nothing is cached.
		/// </summary>
		public AleaHistories History 
		{
			get 
			{ 
				AleaHistories o = Root().Factory.CreateAleaHistories(Root(), this);
				return o;
			}
		}


		public Guid IDProject 
		{
			get 
			{
				//	uniqueidentifier, null
				OnAccess();
				return m_IDProject;
			}
			// OnAccess runs only when Root().AllowSetterToRefreshMember is set. If CanChange(true)
			// returns false, the value is not stored here and SetChanged is not called. The other
			// setters follow the same pattern.
			set 
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_IDProject = value;
					SetChanged();
				}
			}
		}


		/// <summary>
		/// Reads m_IDProject directly without OnAccess and returns null when it is empty. The root
		/// cache is tried first. Otherwise a Projects collection is loaded with a filter on the
		/// upper-case GUID, for example WC_PREFIX + "ID='1B2C…'", and indexed by that ID.
		/// </summary>
		public Project Project 
		{
			get 
			{ 
				if((m_IDProject!=Guid.Empty))
				{ 

					ITreeBase p = Root().Cache.GetObject(m_IDProject);
					if (p is Project)
					{
						return (Project) p;
					}

					Projects collection = Root().Factory.CreateProjects(null,this.IsReadOnly);
					collection.Init(WC_PREFIX + "ID='"+m_IDProject.ToString().ToUpper()+"'");
					return collection[m_IDProject]; 
				}		
				return null;
			}

		}


		public string Name 
		{
			get 
			{
				//	nvarchar(64), not null
				OnAccess();
				return m_Name;
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}


		public string Description 
		{
			get 
			{
				//	nvarchar(256), null
				OnAccess();
				return m_Description;
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}


		public IntValue VersionStamp 
		{
			get 
			{
				//	int, null
				OnAccess();
				return m_VersionStamp;
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember)
					OnAccess();
				if (CanChange(true))
				{
					// Replaces the IntValue instance instead of copying into it, so the caller's
					// object becomes the stored one.
					m_VersionStamp = value;
					SetChanged();
				}
			}
		}



		public AleaUserPermissions AleaUserPermissions 
		{
			get 
			{
				// A collection is built only when none is cached and the ID is non-empty; an Alea
				// without an ID gets null. It is filtered on IDProjectOrModel equal to this
				// object's upper-case ID, with !IsNew as the second Init argument. The other three
				// collection getters work the same way.
				if ( (m_AleaUserPermissions==null) && (Identification()!=Guid.Empty) ) 
				{
					m_AleaUserPermissions = Root().Factory.CreateAleaUserPermissions(this, IsReadOnly);
					m_AleaUserPermissions.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_AleaUserPermissions;
			}
		}


		public AleaRoles AleaRoles 
		{
			get 
			{
				if ( (m_AleaRoles==null) && (Identification()!=Guid.Empty) ) 
				{
					m_AleaRoles = Root().Factory.CreateAleaRoles(this, IsReadOnly);
					m_AleaRoles.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_AleaRoles;
			}
		}


		public AleaPreferredRoles AleaPreferredRoles 
		{
			get 
			{
				if ( (m_AleaPreferredRoles==null) && (Identification()!=Guid.Empty) ) 
				{
					m_AleaPreferredRoles = Root().Factory.CreateAleaPreferredRoles(this, IsReadOnly);
					m_AleaPreferredRoles.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_AleaPreferredRoles;
			}
		}


		public AleaUserSettings AleaUserSettings 
		{
			get 
			{
				if ( (m_AleaUserSettings==null) && (Identification()!=Guid.Empty) ) 
				{
					m_AleaUserSettings = Root().Factory.CreateAleaUserSettings(this, IsReadOnly);
					m_AleaUserSettings.Init(WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return m_AleaUserSettings;
			}
		}



		
		/// <summary>
		/// Returns null for a null user or group. Each returned row adds one ID clause, and the
		/// clauses are joined with " or ", e.g. rows A and B give WC_PREFIX+"ID='A' or
		/// "+WC_PREFIX+"ID='B'". With no rows the filter becomes "0=1", which is never true, so the
		/// collection comes back empty.
		/// </summary>
		public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup, bool WhatIf)
		{
			if (UserOrGroup == null)
				return null;
			string filter = string.Empty;

			Permissions all = Root().Factory.CreatePermissions(this, true);

			using (DataTable perms= Root().Data.GetModelPermissions(Identification().ToString().ToUpper(), PermissionTypeID.AleaPermission.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper(), WhatIf))
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (DataRow dr in perms.Rows)
				{
					string s = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (sb.Length > 0)
					{
						sb.Append(" or ");
					}
					sb.Append(s);
				}
				filter = sb.ToString();
			}

			if (filter.Length <= 0)
				filter = "0=1";

			all.Init(filter);
			return all;
		}

		/// <summary>
		/// Returns null for a null role or for a role whose Alea has a different ID. Otherwise it
		/// builds the same OR chain and uses the same "0=1" fallback as the user overload.
		/// </summary>
		public Permissions GetEffectivePermissions(AleaRole Role, bool WhatIf)
		{
			if (Role == null)
				return null;
			if (Role.Alea.Identification() != Identification())
				return null;
			string filter = string.Empty;

			Permissions all = Root().Factory.CreatePermissions(this, true);

			using (DataTable perms= Root().Data.GetModelRolePermissions(Role.Identification().ToString().ToUpper(), PermissionTypeID.AleaPermission.ToString().ToUpper(), WhatIf))
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (DataRow dr in perms.Rows)
				{
					string s = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (sb.Length > 0)
					{
						sb.Append(" or ");
					}
					sb.Append(s);
				}
				filter = sb.ToString();
			}

			if (filter.Length <= 0)
				filter = "0=1";

			all.Init(filter);
			return all;
		}



		/// <summary>
		/// Collects the role IDs into an IN list, e.g. rows A and B give WC_PREFIX+"ID in
		/// ('A','B')". Each value goes through new Guid, which throws FormatException for text that
		/// is not a GUID. With no rows the filter falls back to "0=1".
		/// </summary>
		public AleaRoles GetEffectiveRoles(AuthorizationObject UserOrGroup)
		{
			if (UserOrGroup == null)
				return null;
			string filter = string.Empty;

			AleaRoles all = Root().Factory.CreateAleaRoles(this, true);

			using (DataTable roles= Root().Data.GetModelRoles(Identification().ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper()))
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (DataRow dr in roles.Rows)
				{
					Guid  id= new Guid(dr[MEMBER_ID].ToString());
					string s = "'" + id.ToString().ToUpper() + "'";
					if (sb.Length > 0)
					{
						sb.Append(",");
					}
					sb.Append(s);
				}
				filter = sb.ToString();
				if (filter.Length > 0)
				{
					filter = WC_PREFIX + "ID in (" + filter + ")";
				}

			}

			if (filter.Length <= 0)
				filter = "0=1";

			all.Init(filter);
			return all;
		}


		/// <summary>
		/// Builds a new, uncached collection filtered on both this object's ID and the user's ID. A
		/// null user returns null.
		/// </summary>
		public AleaUserPermissions GetUserPermissions(AuthorizationObject User)
		{
			if (User == null)
				return null;
			
			AleaUserPermissions o = Root().Factory.CreateAleaUserPermissions(this, this.IsReadOnly);
			string filter = "(" + WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "') and (" + WC_PREFIX + "IDAuthorizationObject='" + User.Identification().ToString().ToUpper() + "')";
			o.Init(filter);
			return o; 		
		}







		/// <summary>
		/// Returns null for a null Source; otherwise the data layer does the lookup using
		/// upper-case GUID strings.
		/// </summary>
		public string GetInheritedSetting(Setting Source)
		{
			if (Source == null)
				return null;
			return Root().Data.GetModelSetting(Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());

		}

		/// <summary>
		/// Returns false for a null Source; otherwise it asks the data layer with both IDs in upper
		/// case.
		/// </summary>
		public bool GetInheritedPermission(Permission Source)
		{
			if (Source == null)
				return false;
			return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());

		}

		public bool GetInheritedPermission(Guid PermissionID)
		{
			return Root().Data.HasModelPermission(Identification().ToString().ToUpper(), PermissionID.ToString().ToUpper());

		}


		/// <summary>
		/// Casts Root().Data to DWCoreDataObjectBase to read the provider type and connection
		/// string, so any other data layer type throws InvalidCastException. The export is keyed by
		/// CLASSNAME and m_ID.
		/// </summary>
		public bool Export(string Filename)
		{
			Replication replication = new Replication();
			AlnoLix.Tools.Configuration.DatabaseProviderType type = ((AlnoLix.ServerLibrary.DWCoreDataObjectBase)Root().Data).DatabaseType;
			string source = ((AlnoLix.ServerLibrary.DWCoreDataObjectBase)Root().Data).ConnectionString;
			replication.SetSourceConnection(source, type);
			return replication.Export(CLASSNAME, m_ID, Filename);
		}

		/// <summary>
		/// Packs the flag, the ID, CLASSNAME, the comment and m_Name into a ReplicationInfo. m_Name
		/// is read directly, without OnAccess.
		/// </summary>
		public bool Export(bool ForceUpdate, string AdditionalComment, string Filename)
		{
			Replication replication = new Replication();
			AlnoLix.Tools.Configuration.DatabaseProviderType type = ((AlnoLix.ServerLibrary.DWCoreDataObjectBase)Root().Data).DatabaseType;
			string source = ((AlnoLix.ServerLibrary.DWCoreDataObjectBase)Root().Data).ConnectionString;
			replication.SetSourceConnection(source, type);
			ReplicationInfo ri = new ReplicationInfo(ForceUpdate, m_ID, CLASSNAME, m_Name, AdditionalComment);
			return replication.Export(ri, Filename);
		}

	}
}
