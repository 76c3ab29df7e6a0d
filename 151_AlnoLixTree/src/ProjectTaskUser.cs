using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{ 
	#region description of Class

	/*
	<MetaDataClass TypeId="K" Name="ProjectTaskUsers" ClassName="ProjectTaskUser" Description="List of Task asociated to users by Project" Group="Timeline" >
	  <Classinfo>
		<Tags IndexHash="5PKIftLN6Zxi5j0AUA=="></Tags>
	  </Classinfo>
	  <Member Name="ID" TypeId="L" Datatype="Guid" DatabaseColumnName="ID" ReadOnly="false" Description="Unique identification code" Group="False"/>
	  <Member Name="IDAuthorizationObject" TypeId="L" Datatype="Guid" DatabaseColumnName="IDAuthorizationObject" ReadOnly="false" Description="Reference to the user identificator" Group="False"/>
	  <Member Name="IDProjectTask" TypeId="L" Datatype="Guid" DatabaseColumnName="IDProjectTask" ReadOnly="false" Description="Reference to the Project identificator" Group="False"/>
	</MetaDataClass>
	*/

	#endregion description of Class

	/// <summary />
	public class ProjectTaskUser: DataObjectBase
	{ 
		#region Members

		/// <summary>
		/// The MEMBER_ constants are the database column names used when reading and writing rows.
		/// </summary>
		internal const string CLASSNAME			    = "ProjectTaskUser";
		internal const string OBJECT_TYPE		    = "ProjectTaskUser";
		internal const bool   OBJECTGROUP_SSO	    = false; 

		internal const String MEMBER_ID	 			= "ID";
		internal const String MEMBER_IDPROJECTTASK	 			= "IDProjectTask";
		internal const String MEMBER_IDAUTHORIZATIONOBJECT	 			= "IDAuthorizationObject";

		private Guid m_ID = Guid.Empty;
		private Guid m_IDProjectTask = Guid.Empty;
		private Guid m_IDAuthorizationObject = Guid.Empty;

			
		/// <summary>
		/// Property: Name of the member ID
		/// </summary>
		public static string Property_ID { get { return MEMBER_ID; } }

		/// <summary>
		/// Property: Name of the member IDProjectTask
		/// </summary>
		public static string Property_IDProjectTask { get { return MEMBER_IDPROJECTTASK; } }

		/// <summary>
		/// Property: Name of the member IDAuthorizationObject
		/// </summary>
		public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
		#endregion Members

		internal override StringCollection DataMembers()
		{
			// A new collection is built on every call, listing the id first and then the two
			// references.
			return new StringCollection() { MEMBER_ID,MEMBER_IDPROJECTTASK,MEMBER_IDAUTHORIZATIONOBJECT };
		}

		#region constructor

		/// <summary />
		protected internal ProjectTaskUser(DataCollectionBase Parent, bool ReadOnly):
			base(Parent, ReadOnly)
		{
		}

		#endregion constructor

		/// <summary>
		/// Guid Identification()
		/// </summary>
		public override Guid Identification() { return m_ID; }

		#region DataObjectBase Methods
		/// <summary>
		/// void Identification(Guid)
		/// </summary>
		internal override void Identification(Guid ID) { m_ID = ID; }

		/// <summary>
		/// String IdentificationColumn()
		/// </summary>
		internal override String IdentificationColumn() { return MEMBER_ID; }

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		public override String IdentificationName()
		{
			// This type has no name column, so the identification name is always empty.
			return String.Empty;
		}

		/// <summary>
		/// This method returns the type of the object
		/// </summary>
		public override String ObjectType()
		{
			return ProjectTaskUser.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		#region reference properties collections

		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		#endregion reference properties collections

		protected internal override void Clear()
		{
			// Only the two references are reset here. m_ID is not touched by this override.
			base.Clear();
			m_IDProjectTask = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr) 
		{
			// All three columns must exist in the row. Each value goes through its string form
			// into DWConvertion.ToGuid.
			m_ID			= DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectTask			= DWConvertion.ToGuid(dr[MEMBER_IDPROJECTTASK].ToString());
			m_IDAuthorizationObject			= DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		}	

		protected override void UpdateMember(DataTable dt, ref Object[] arr) 
		{
			// The table must contain all three columns. IndexOf returns -1 for a missing one, and
			// the array write then throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)]			= m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTTASK)]			= m_IDProjectTask;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)]			= m_IDAuthorizationObject;
		}

		protected override void UpdateMemberFinished()
		{
			return;
		}

		protected override void LoadLazy(DataRow dr, bool refresh) 
		{
			// This type has no lazy members, so there is nothing to load, even for a valid object.
			if (IsValid == false)
				return;
		}

		#region Lazy Loading

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{}

		#endregion

		#endregion

		#region ObjectIntegration abstract methods implementation

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Only a valid object that is checked out or new is written. False comes back only
			// when Update reports failure, and there are no child collections to process.
			if (IsValid && (IsCheckedout || IsNew))
			    if (Update(throwException) == false)
					 return false;
			
			return true;
		}

		#endregion

		#region properties

		/// <summary>
		/// This property return the identification of the ProjectTaskUser. It identifies this object univocally.
		/// </summary>
		public Guid ID
		{
			get 
			{ 
				return m_ID; 
			}
		}

		/// <summary>
		/// Returns a  ProjectTaskUsers collection objects that own this object.
		/// </summary>
		public ProjectTaskUsers Parent
		{
			[System.Diagnostics.DebuggerStepThrough]
			get {
                OnAccess();
				return (ProjectTaskUsers)m_Parent; 
			}
		}

		///<summary>
		/// History of this  ProjectTaskUser.
		/// </summary>
		public ProjectTaskUserHistories History
		{
			get
			{
				// A new history collection is created on every access. Callers should keep the
				// result rather than re-reading the property.
				ProjectTaskUserHistories prs = this.Root().Factory.CreateProjectTaskUserHistories(this.Root(), this);

				return prs;
			}
		}

		/// <summary>
		/// This property return the identification of the ProjectTask that has relationship with this.
		/// </summary>
		public Guid ProjectTaskID
		{
			get
			{
				return m_IDProjectTask;
			}
			// The internal setter skips CanChange and SetChanged, so the object is not marked as
			// changed.
			internal set
			{
				m_IDProjectTask = value;
			}
		}

        /// <summary>
        /// This property is used to get or set the ProjectTask for this ProjectTaskUser.
        /// </summary>
		public ProjectTask ProjectTask
		{
			get 
			{
				// An empty reference throws instead of returning null. Otherwise the cache is
				// tried before loading from the database.
				if (m_IDProjectTask != Guid.Empty)
				{
					ITreeBase ti = this.Root().Cache.GetObject(m_IDProjectTask);

					if (ti is ProjectTask)
					{
						return (ProjectTask)ti;
					}

					ProjectTasks col = this.Root().Factory.CreateProjectTasks(null, IsReadOnly);
					// The filter matches on the upper-case string form of the Guid. The indexer
					// below may still return null or throw for an id that is not found.
					col.Init(WC_PREFIX + "ID='" + m_IDProjectTask.ToString().ToUpper() + "'");

					return col[m_IDProjectTask];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectTask");
			}

			set 
			{
                // OnAccess runs in the setter only when the root allows setters to refresh the
                // member.
                if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
                
				// When CanChange returns false, the assignment is skipped without error and
				// nothing is marked changed.
				if (this.CanChange(true) == true)
				{
				    if (value != null)
				    {
				        // The related object must share this object's root. Otherwise both CosID
				        // values are reported in the exception.
				        if (this.Root() == value.Root())	// all tables in cache must belong to the same schema 
				            m_IDProjectTask = value.Identification();
				        else
				            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
				    }
				    else
					    throw new DWCoreEmptyArgumentException("ProjectTask");

				    // SetChanged is reached only after a successful assignment, because null or a
				    // foreign root throws first.
				    this.SetChanged();
				}
			}
		}


		/// <summary>
		/// This property return the identification of the AuthorizationObject that has relationship with this.
		/// </summary>
		public Guid AuthorizationObjectID
		{
			get
			{
				return m_IDAuthorizationObject;
			}
			internal set
			{
				m_IDAuthorizationObject = value;
			}
		}

        /// <summary>
        /// This property is used to get or set the AuthorizationObject for this ProjectTaskUser.
        /// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get 
			{
				// This mirrors ProjectTask: an empty id throws, the cache is tried first, then a
				// query filtered by the upper-case id.
				if (m_IDAuthorizationObject != Guid.Empty)
				{
					ITreeBase ti = this.Root().Cache.GetObject(m_IDAuthorizationObject);

					if (ti is AuthorizationObject)
					{
						return (AuthorizationObject)ti;
					}

					AuthorizationObjects col = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
					col.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");

					return col[m_IDAuthorizationObject];
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
			}

			set 
			{
                if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
                
				if (this.CanChange(true) == true)
				{
				    if (value != null)
				    {
				        if (this.Root() == value.Root())	// all tables in cache must belong to the same schema 
				            m_IDAuthorizationObject = value.Identification();
				        else
				            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
				    }
				    else
					    throw new DWCoreEmptyArgumentException("AuthorizationObject");

				    this.SetChanged();
				}
			}
		}
		#endregion properties
	}
}
