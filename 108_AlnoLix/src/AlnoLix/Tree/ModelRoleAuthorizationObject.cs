/*
 * Links a ModelRole to an AuthorizationObject by their Guids. RefreshMember reads the ID, IDRole
 * and IDAuthorizationObject columns, and UpdateMember writes the same three fields into a row
 * array, so the constants below name both sides. The ModelRole and AuthorizationObject getters
 * resolve the stored ids through the root cache, falling back to a one-item collection query.
 * Their setters check change permission and root before storing the id and calling SetChanged.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix;
using AlnoLix.Tree;
using AlnoLix.Tools;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	/// <summary>
	/// DataObjectBase implementation of class ModelRoleAuthorizationObject.
	/// </summary>
	public class ModelRoleAuthorizationObject : DataObjectBase
	{
		internal const string CLASSNAME = "ModelRoleAuthorizationObject";
		internal const string OBJECT_TYPE = "ModelRoleAuthorizationObject";
		internal const bool OBJECTGROUP_SSO = false;
		
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDROLE = "IDRole";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		
		/// <summary>
		/// ID unique property constant.
		/// </summary>
		public static string Property_ID
		{
			get { return ModelRoleAuthorizationObject.MEMBER_ID; }
		}
		
		/// <summary>
		/// IDRole unique property constant.
		/// </summary>
		public static string Property_IDRole
		{
			get { return ModelRoleAuthorizationObject.MEMBER_IDROLE; }
		}
		
		/// <summary>
		/// IDAuthorizationObject unique property constant.
		/// </summary>
		public static string Property_IDAuthorizationObject
		{
			get { return ModelRoleAuthorizationObject.MEMBER_IDAUTHORIZATIONOBJECT; }
		}
		
		
		#region internals
		internal override StringCollection DataMembers()
		{
			// Lists the same three column names that RefreshMember reads and UpdateMember writes.
			return new StringCollection() { MEMBER_ID, 
			MEMBER_IDROLE, 
			MEMBER_IDAUTHORIZATIONOBJECT };
		} // DataMembers
		
		protected internal ModelRoleAuthorizationObject(DataCollectionBase<ModelRoleAuthorizationObject> Parent, bool ReadOnly) : base(Parent, ReadOnly){}
			
		public override Guid Identification()
		{
			return this.m_ID;
		} // Identification
		
		internal override void Identification(Guid ID)
		{
		  this.m_ID = ID;
		} // Identification
		
		internal override string IdentificationColumn()
		{
			return ModelRoleAuthorizationObject.MEMBER_ID;
		} // IdentificationColumn
		
		
		internal override bool IsSsoMember(){
			return false;
		}
		
		
		
		internal override bool MultipleParentType(){
			return true;
		}
		
		public override string IdentificationName()
		{
			return "";
		} // IdentificationName
		
		public override string ObjectType()
		{
			return "ModelRoleAuthorizationObject";
		} // ObjectType
		
		public static string ObjectName()
		{
			return ModelRoleAuthorizationObject.OBJECT_TYPE;
		} // ObjectName
		
		protected override void RefreshCollections()
		{
		} // RefreshCollections
		
		protected override bool MakeNameUnique()
		{
			return false;
		} // MakeNameUnique
		
		/// <summary>
		/// Resets both link ids to Guid.Empty after base.Clear and leaves m_ID as it is. Afterwards
		/// the ModelRole and AuthorizationObject getters throw EmptyMemberPropertyException.
		/// </summary>
		protected internal override void Clear()
		{
		  base.Clear();
		  this.m_IDRole = Guid.Empty;
		  this.m_IDAuthorizationObject = Guid.Empty;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[ModelRoleAuthorizationObject.MEMBER_ID].ToString());
			this.m_IDRole = AlnoLix.Tools.DWConvertion.ToGuid(dr[ModelRoleAuthorizationObject.MEMBER_IDROLE].ToString());
			this.m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr[ModelRoleAuthorizationObject.MEMBER_IDAUTHORIZATIONOBJECT].ToString());
		}
		
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// IndexOf returns -1 for a column the table lacks, and writing at index -1 throws
			// IndexOutOfRangeException, so dt must carry all three columns.
			arr[dt.Columns.IndexOf(ModelRoleAuthorizationObject.MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(ModelRoleAuthorizationObject.MEMBER_IDROLE)] = this.m_IDRole;
			arr[dt.Columns.IndexOf(ModelRoleAuthorizationObject.MEMBER_IDAUTHORIZATIONOBJECT)] = this.m_IDAuthorizationObject;
		} // UpdateMember
		
		protected override void UpdateMemberFinished()
		{
		} // UpdateMemberFinished
		
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{
			} // endif lazy load and valid
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) {
			
		}
		
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
		    // There are no child collections to cascade. Only a valid object that is checked out
		    // or new is updated. False comes back only when that Update fails; otherwise the
		    // result is true, including for an invalid object.
		    if(this.IsValid)
		      if(this.IsCheckedout || this.IsNew)
		        if(!this.Update(throwException))
		          return false;
			return true;
		} // UpdateWithChildCollections
		
		#endregion // internals
		
		#region technical properties
		private ObjectId _id = null;
		
		public new Guid ID{ 
			get { return this.m_ID; } 
		}
		
		public ObjectId Oid {
			// The ObjectId is built on first access and cached. A later Identification(Guid) call
			// changes m_ID but not an Oid that was already created.
			get { return this._id ?? (this._id = new ObjectId(this.m_ID)); }
		}
		
		public ModelRoleAuthorizationObjectHistories History
		{
			get
			{
				// The factory is called on every access, and this property caches nothing.
				ModelRoleAuthorizationObjectHistories histories = this.Root().Factory.CreateModelRoleAuthorizationObjectHistories(this.Root(), this);
				return histories;
			}
		} // History

		#endregion // technical properties
		
		
		#region member properties
		private Guid m_ID;
		private Guid m_IDRole;
		private Guid m_IDAuthorizationObject;
		#endregion // member properties
		
		#region member accessors
		
		
		
		public Guid ModelRoleID
		{
			get{ return this.m_IDRole; }
		
			// Stores the id directly, without CanChange or SetChanged, unlike the ModelRole
			// setter.
			internal set
			{
	            this.m_IDRole = value;
			}
		} // IDRole
		
		public ModelRole ModelRole
		{
			get
			{
				
				// Guid.Empty throws EmptyMemberPropertyException. Otherwise the root cache is
				// tried first, and its object is returned only if it is a ModelRole. Failing that,
				// a new ModelRoles collection is initialised with WC_PREFIX followed by
				// ID='<upper-case Guid text>' and indexed by the id.
				if(this.m_IDRole != Guid.Empty)
				{
					
					// get the appropriate ModelRole object
		            ITreeBase obj = this.Root().Cache.GetObject(this.m_IDRole);
	                if(obj is ModelRole)
	                	return (ModelRole)obj;
				    ModelRoles col = this.Root().Factory.CreateModelRoles(null, this.IsReadOnly);
				    col.Init(WC_PREFIX + "ID='" + this.m_IDRole.ToString().ToUpper() + "'");
				    return col[this.m_IDRole];
				}
                else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ModelRole");
			}
			set
			{
                // OnAccess runs first only when the root allows setters to refresh. If
                // CanChange(true) is false, the assignment is skipped. Otherwise a null value
                // throws DWCoreEmptyArgumentException, and a value from another root throws
                // InconsistentMemberPropertyException with both CosID values. Only a value from
                // the same root is stored and followed by SetChanged.
                if(this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					if(value != null)
						if(this.Root() == value.Root())
			                this.m_IDRole = value.Identification();
			            else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), (this.Root().CosID), (value.Root().CosID));
					else throw new DWCoreEmptyArgumentException("ModelRole");
					
					
					this.SetChanged();
				}
			}
		} // ModelRole

        
		public Guid AuthorizationObjectID
		{
			get{ return this.m_IDAuthorizationObject; }
		
			// Like ModelRoleID, this writes the field without CanChange or SetChanged.
			internal set
			{
	            this.m_IDAuthorizationObject = value;
			}
		} // IDAuthorizationObject
		
		public AuthorizationObject AuthorizationObject
		{
			get
			{
				
				// Resolves the id the same way as ModelRole: the cache first, then an
				// AuthorizationObjects query on ID. Guid.Empty throws.
				if(this.m_IDAuthorizationObject != Guid.Empty)
				{
					
					// get the appropriate AuthorizationObject object
		            ITreeBase obj = this.Root().Cache.GetObject(this.m_IDAuthorizationObject);
	                if(obj is AuthorizationObject)
	                	return (AuthorizationObject)obj;
				    AuthorizationObjects col = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
				    col.Init(WC_PREFIX + "ID='" + this.m_IDAuthorizationObject.ToString().ToUpper() + "'");
				    return col[this.m_IDAuthorizationObject];
				}
                else throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "AuthorizationObject");
			}
			set
			{
                if(this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				// Follows the same rules as the ModelRole setter: the CanChange gate, the null and
				// foreign-root checks, then SetChanged.
				if (this.CanChange(true))
				{
					if(value != null)
						if(this.Root() == value.Root())
			                this.m_IDAuthorizationObject = value.Identification();
			            else throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), (this.Root().CosID), (value.Root().CosID));
					else throw new DWCoreEmptyArgumentException("AuthorizationObject");
					
					
					this.SetChanged();
				}
			}
		} // AuthorizationObject
		
		#endregion // member accessors
		
	} // ModelRoleAuthorizationObject
} // AlnoLix.Tree
