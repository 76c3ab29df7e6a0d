using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;


namespace AlnoLix.Tree
{

	/// <summary>
	/// The class represents the preferred model role for an authorization object. It represents the data contained within the ModelPreferredRole table.
	/// </summary>

	public class ModelPreferredRole : DataObjectBase
	{
		internal const string CLASSNAME = "ModelPreferredRole";
		internal const string OBJECT_TYPE = "PreferredModelRoleAuthorizationObject";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDROLE = "IDRole";

		private Guid  m_ID = Guid.Empty;  //Primary ID for preferred model role
		private Guid m_IDProjectOrModel = Guid.Empty;  //Linked ID for the model
		private Guid m_IDAuthorizationObject = Guid.Empty;  //Linked ID for the authorization object
		private Guid m_IDRole = Guid.Empty;//Linked ID for the model role

		/// <summary>
		/// The property that holds the name of column existing in the ModelPreferredRole table for the MEMBER_ID member property of this class e.g. ID.
		/// </summary>
	    public static string Property_ID { get { return MEMBER_ID; } }
		/// <summary>
		/// The property that holds the name of column existing in the ModelPreferredRole table for the MEMBER_IDPROJECTORMODEL member property of this class e.g. IDProjectOrModel.
		/// </summary>
		public static string Property_IDProjectOrModel { get { return MEMBER_IDPROJECTORMODEL; } }
		/// <summary>
		/// The property that holds the name of column existing in the ModelPreferredRole table for the MEMBER_IDAUTHORIZATIONOBJECT member property of this class e.g. IDAuthorizationObject.
		/// </summary>
		public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
		/// <summary>
		/// The property that holds the name of column existing in the ModelPreferredRole table for the MEMBER_IDROLE member property of this class e.g. IDRole.
		/// </summary>
		public static string Property_IDRole { get { return MEMBER_IDROLE; } }
		internal override StringCollection DataMembers()
		{
			// These names must match the column names used in RefreshMember and UpdateMember.
			return new StringCollection(){MEMBER_ID,MEMBER_IDPROJECTORMODEL,MEMBER_IDAUTHORIZATIONOBJECT,MEMBER_IDROLE};
		}

		#region constructors

		internal protected ModelPreferredRole(DataCollectionBase Parent,bool ReadOnly):base(Parent,ReadOnly)
		{
		}


		#endregion

		#region override methods
		/// <summary>
		/// Guid identifying preferred model role object.
		/// <para>Return Guid    Guid that represents ID for preferred model role.</para>
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}
		internal override  void  Identification(Guid ID)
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

		/// <summary>
		/// A preferred role can belong to more than one tree parent.
		/// </summary>
		internal override bool MultipleParentType()
		{
			//Return true if the dataobject can be a member in more than one tree parent
			return true;
		}
		/// <summary>
		/// The Name of the ModelPreferredRole object.  This Member returns no value.
		/// <para>Return string  No value.</para> 
		/// </summary>
		public override string IdentificationName()
		{
			// The object has no name of its own, which is why MakeNameUnique returns false.
			return string.Empty;
		}
		/// <summary>
		/// The object type of ModelPreferredRole object.
		/// <para>Return string  Object type :text string.</para>
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// The object type of ModelPreferredRole object.
		/// <para>Return string  Object type :text string.</para>
		/// </summary>

		public static  string  ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}
		internal protected override void Clear()
		{
			// m_ID is not reset here, only the three link IDs.
			base.Clear ();
			m_IDProjectOrModel = Guid.Empty;
			m_IDAuthorizationObject = Guid.Empty;
			m_IDRole = Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			// Lazy loading is off, so LoadLazy and FreeUnchangedLazyProperties have nothing to do.
			return false;
		}
		#endregion

		#region not public override methods

		internal override void RefreshMember(DataRow dr)
		{//get data from db
			//----------------------------------CALLER CODE BEGIN -----------------------------
			//Do not modify this code anyway
			
			m_ID =DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			
			m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());
			
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			
			m_IDRole =DWConvertion.ToGuid(dr[MEMBER_IDROLE].ToString());
			
			//-----------------------------------CALLER CODE END ------------------------------
		}
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{//store data in db

			//----------------------------------CALLER CODE BEGIN -----------------------------
			//Do not modify this code anyway
			arr[dt.Columns.IndexOf(MEMBER_ID)]=m_ID;
			
			// Columns are found by name, so column order in the table does not matter. A missing
			// column makes IndexOf return -1, and writing at that index throws.
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)]=m_IDProjectOrModel;
			
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)]=m_IDAuthorizationObject;
			
			arr[dt.Columns.IndexOf(MEMBER_IDROLE)]=m_IDRole;
			
			//-----------------------------------CALLER CODE END ------------------------------
		}
		override protected void UpdateMemberFinished()
		{
			//do nothing
		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		/// <summary>
		/// Saving is skipped when the object is invalid and still reports success, so an invalid
		/// entry never stops the rest of a tree save. Only checked-out or new objects are written,
		/// and false comes back only when Update itself fails.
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

		/// <summary>
		/// Guid that represents ID for preferred model role object.
		/// </summary>
        public Guid ID { get { return m_ID; } }
		/// <summary>
		/// The ModelPreferredRoles object of the directory containing this preferred model role.
		/// <para>Return		ModelPreferredRoles   Directory of this preferred model role.</para>
		/// <para>Exception		NoParentPropertyException  if preferred model role has no parent.	</para> 
		/// </summary>

		public ModelPreferredRoles  Parent
		{
			//read only
			get 
			{
				// OnAccess runs before the parent is returned, also on a read-only property.
				OnAccess();	
				return (ModelPreferredRoles )m_Parent; 
			}
		}
		/// <summary>
		/// Access History list this preferred model role object.
		/// </summary>
		public ModelPreferredRoleHistories History
		{
			get 
			{
				// Each read builds a new history collection; nothing is cached on this object.
				ModelPreferredRoleHistories  roles=Root().Factory.CreateModelPreferredRoleHistories(Root(),this);
				return roles;
			}
		}
		
		
		
		
		
		/// <summary>
		/// The ID of the model being preferredly grouped.
		/// </summary>
		public Guid ModelID
		{
			get{return m_IDProjectOrModel;} 
			// The internal setter skips CanChange, the root check and SetChanged, so changes made
			// through it are not marked for saving.
			internal set{m_IDProjectOrModel = value;} 
		}
		/// <summary>
		/// Reference to the model being preferredly grouped.
		/// </summary>
		public Model Model
		{
			get
			{		
				// An empty link throws instead of returning null, so callers must check ModelID
				// before reading this.
				if(m_IDProjectOrModel!=Guid.Empty)
				{
					// The root cache is tried first. On a miss, a fresh collection is loaded with
					// a filter on the upper-cased ID string, and the item is looked up by the same
					// Guid.
					ITreeBase  obj=Root().Cache.GetObject(m_IDProjectOrModel);
					if(obj is Model )
					{
					  return (Model )obj;
					}
					else
					{
					  Models  roles=Root().Factory.CreateModels(null,IsReadOnly);
					  roles.Init(DataObjectBase.WC_PREFIX +"ID='" + m_IDProjectOrModel.ToString().ToUpper()+ "'");
					  return roles[m_IDProjectOrModel];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(),Identification(),"Model");
			}

			set 
			{
				// OnAccess runs before the change only when the root allows setters to refresh
				// members.
				if (Root().AllowSetterToRefreshMember)
				   OnAccess();

				// When CanChange refuses, the setter returns quietly: the value is not assigned,
				// SetChanged is not called, and no exception is raised here.
				if (CanChange(true))
				{
					if (value!=null)
					{
						// The model must come from the same root as this object, otherwise the
						// stored ID would point into a different repository.
						if ( Root()== value.Root())
							m_IDProjectOrModel =value.Identification();  
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType (),Root ().CosID,value.Root ().CosID );
					}
					else
						throw new DWCoreEmptyArgumentException("Model");
					// SetChanged is reached only after the ID has been assigned; a null or foreign
					// value throws first and leaves the object unchanged.
					SetChanged ();
				}
			}
		}
		/// <summary>
		/// The ID of the authorization object being preferredly linked to a model role.
		/// </summary>
		public Guid AuthorizationObjectID
		{
			get{return m_IDAuthorizationObject;} 
			// Like ModelID, this skips CanChange and SetChanged.
			internal set{m_IDAuthorizationObject = value;} 
		}
		/// <summary>
		/// Reference to the the authorization object being preferredly linked to a model role.
		/// </summary>
		public AuthorizationObject AuthorizationObject
		{
			get
			{		
				if(m_IDAuthorizationObject!=Guid.Empty)
				{
					ITreeBase  obj=Root().Cache.GetObject(m_IDAuthorizationObject);
					if(obj is AuthorizationObject )
					{
					  return (AuthorizationObject )obj;
					}
					else
					{
					  AuthorizationObjects  roles=Root().Factory.CreateAuthorizationObjects(null,IsReadOnly);
					  roles.Init(DataObjectBase.WC_PREFIX +"ID='" + m_IDAuthorizationObject.ToString().ToUpper()+ "'");
					  return roles[m_IDAuthorizationObject];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(),Identification(),"AuthorizationObject");
			}

			set 
			{
				if (Root().AllowSetterToRefreshMember)
				   OnAccess();

				if (CanChange(true))
				{
					if (value!=null)
					{
						if ( Root()== value.Root())
							m_IDAuthorizationObject =value.Identification();  
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType (),Root ().CosID,value.Root ().CosID );
					}
					else
						throw new DWCoreEmptyArgumentException("AuthorizationObject");
					SetChanged ();
				}
			}
		}		
						
						
						
		/// <summary>
		/// The ID of the model role being preferredly used to the authoziation object.
		/// </summary>
		public Guid ModelRoleID
		{
			get{return m_IDRole;} 
			// Like ModelID, this skips CanChange and SetChanged.
			internal set{m_IDRole = value;} 
		}
		/// <summary>
		/// Reference to the the model role being preferredly used to the authoziation object.
		/// </summary>
		public ModelRole ModelRole
		{
			get
			{		
				if(m_IDRole!=Guid.Empty)
				{
					ITreeBase  obj=Root().Cache.GetObject(m_IDRole);
					if(obj is ModelRole )
					{
					  return (ModelRole )obj;
					}
					else
					{
					  ModelRoles  roles=Root().Factory.CreateModelRoles(null,IsReadOnly);
					  roles.Init(DataObjectBase.WC_PREFIX +"ID='" + m_IDRole.ToString().ToUpper()+ "'");
					  return roles[m_IDRole];
					}
				}
				else
					throw new EmptyMemberPropertyException(ObjectType(),Identification(),"ModelRole");
			}

			set 
			{
				if (Root().AllowSetterToRefreshMember)
				   OnAccess();

				if (CanChange(true))
				{
					if (value!=null)
					{
						if ( Root()== value.Root())
							m_IDRole =value.Identification();  
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root,ObjectType (),Root ().CosID,value.Root ().CosID );
					}
					else
						throw new DWCoreEmptyArgumentException("ModelRole");
					SetChanged ();
				}
			}
		}
	  
	}
}
