/*
 * One user-permission record that links a permission, an authorization object and a visual
 * framework, each stored as a Guid foreign key. The four columns named in the constants flow in
 * through RefreshMember from a DataRow and out through UpdateMember into a row array. The typed
 * Permission, AuthorizationObject and VisualFramework properties turn those Guids into tree
 * objects, first from the root's cache and otherwise by loading a collection filtered on the ID.
 * Their setters store the other object's ID after access, change and root checks. The record has
 * no child collections, lazy members or name.
 */
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.ClientAbstraction;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;
using System.Collections.Specialized;
using System.Data;
using Logger = ZalneZa.Common.Logging.Logger;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents a Object of Type VisualFrameworkUserPermission.
	/// </summary>
	public class VisualFrameworkUserPermission : DataObjectBase 
	{
		#region Constants
		
		/// <summary>
		/// ObjectType and ObjectName both return OBJECT_TYPE, not CLASSNAME.
		/// </summary>
		internal const string CLASSNAME = "VisualFrameworkUserPermission";
		internal const string OBJECT_TYPE = "ProjectOrModelUserPermission";
		internal const bool OBJECTGROUP_SSO = false;
		/// <summary>
		/// These column names are shared by DataMembers, RefreshMember, UpdateMember and the
		/// Property_ accessors, so renaming one here changes all of them.
		/// </summary>
		internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDPERMISSION = "IDPermission";
        internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
        internal const string MEMBER_IDPROJECTORMODEL = "IDProjectOrModel";

        #endregion

        /// <summary>
        /// Built from m_ID on the first read of Oid and kept afterwards; later changes to m_ID do
        /// not rebuild it.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        #region Datamembers
        private System.Guid m_ID;
        private System.Guid m_IDPermission;
        private System.Guid m_IDAuthorizationObject;
        /// <summary>
        /// Holds the visual framework's ID. It is stored in the IDProjectOrModel column and exposed
        /// as VisualFrameworkID.
        /// </summary>
        private System.Guid m_IDProjectOrModel;

        #endregion


        #region Property Names
        public static string Property_ID
		{
			get{return MEMBER_ID;}
		}
        public static string Property_IDPermission
        {
            get { return MEMBER_IDPERMISSION; }
        }
        public static string Property_IDAuthorizationObject
        {
            get { return MEMBER_IDAUTHORIZATIONOBJECT; }
        }
        public static string Property_IDProjectOrModel
        {
            get { return MEMBER_IDPROJECTORMODEL; }
        }

        #endregion

        /// <summary>
        /// Returns a new collection on each call, holding the four column names in the order ID,
        /// IDPermission, IDAuthorizationObject, IDProjectOrModel.
        /// </summary>
        internal override StringCollection DataMembers()
		{
			StringCollection sc = new StringCollection();
			sc.Add(MEMBER_ID);
            sc.Add(MEMBER_IDPERMISSION);
            sc.Add(MEMBER_IDAUTHORIZATIONOBJECT);
            sc.Add(MEMBER_IDPROJECTORMODEL);

			return sc;
		}
		
		/// <summary>
		/// Constructor is internal and will not be called from the user.
		/// Use <see cref="Root.Factory" /> to create <see cref="VisualFrameworkUserPermission" /> instances.
		/// </summary>
		/// <param name="Parent">
		/// Parent Collection of this VisualFrameworkUserPermission Object.
		/// </param>
		/// <param name="ReadOnly">
		/// Set to <see langword="true" /> if collection is read-only.
		/// </param>
		protected internal VisualFrameworkUserPermission(DataCollectionBase<VisualFrameworkUserPermission> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{	
		}
		
		/// <summary>
		/// Returns the ID of this object.
		/// </summary>
		public override System.Guid Identification()
		{
			return m_ID;			
		}
		
		/// <summary>
		/// Sets the ID of this object.
		/// </summary>
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// Returns the column name of the identification column.
		/// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;			
		}
		
		/// <summary>
		/// Returns only <see langword="false" />.
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}
		
		public override string IdentificationName()
		{
			// There is no name member for this type, so an empty string is returned.
			return "";
		}

		/// <summary>
		/// Returns the type of the object as <see cref="System.String" />. 
		/// In this case "ProjectOrModelUserPermission".
		/// </summary>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// Returns the type of the object as <see cref="System.String" />. 
		/// In this case "ProjectOrModelUserPermission".
		/// </summary>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		/// <summary>
		/// Refreshes collection properties.
		/// </summary>
		protected override void RefreshCollections()
		{
            // Without an ID there is nothing to refresh. There are no collection properties either
            // way, so this check is the method's only effect.
            if( m_ID == System.Guid.Empty)
            {
                return;
            }

        }

		protected override bool MakeNameUnique()
		{
				// The record has no name, so there is nothing to make unique.
				return false;
		}

		#region Initialization & Refresh
		
		/// <summary>
		/// Initializes instance members.
		/// </summary>
		protected internal override void Clear()
		{
			// Resets the three foreign IDs after the base state is cleared, leaving m_ID as it is.
			base.Clear();
			m_IDPermission = System.Guid.Empty;  
			m_IDAuthorizationObject = System.Guid.Empty;  
			m_IDProjectOrModel = System.Guid.Empty;  

        }

		internal override bool SupportLazyLoading()
		{

			// Lazy loading is off, so RefreshMember reads every column eagerly.
			return false;
		}

        #region Refresh Property Methods
		internal override void RefreshMember(DataRow dr)
		{
			// Each value goes through ToString before conversion, so a DBNull reaches
			// DWConvertion.ToGuid as an empty string.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
            m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
            m_IDProjectOrModel = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTORMODEL].ToString());

			}
		
		#region LazyLoading Methods
		#endregion

        #endregion

        #region Update Methods
        protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes into the slot of its own column. Every column must exist in dt,
			// because IndexOf returns -1 for a missing one and the array write then throws.
			arr[dt.Columns.IndexOf( MEMBER_ID )] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
            arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECTORMODEL)] = m_IDProjectOrModel;

			}
		

		protected override void UpdateMemberFinished()
		{
		}

		#endregion

		#endregion

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		
			// Nothing is loaded lazily, so this validity check is the whole body.
			if (!IsValid)
			{
				return;
			}
		}


		#region Virtual Property Memory Management
		/// <summary>
		/// Frees up the collection property of a derived class
		/// </summary>
		/// <param name="recursive">Free collection property</param>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion
        /// <summary>
        /// Writes only this record, and only when it is valid and either checked out or new.
        /// Returns false only when Update fails, and true when there was nothing to write.
        /// </summary>
        internal override bool UpdateWithChildCollections( bool recursive, bool throwException )
        {
            if ( IsValid )
            {
                if ( IsCheckedout || IsNew )
                {
                    if ( !Update( throwException ) )
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #region Public Properties

		/// <summary>
		/// Get this Object&apos;s ID.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID));
            }
        }

        #region MemberDefinition_History
        /// <summary>
        /// Returns the History of this <see cref="VisualFrameworkUserPermission" />.
        /// </summary>
        public VisualFrameworkUserPermissionHistories History
		{
			get
			{
				// A new histories collection is created by the factory on every read, tied to this
				// root and this record.
				VisualFrameworkUserPermissionHistories histories = this.Root().Factory.CreateVisualFrameworkUserPermissionHistories(this.Root(),this);
				return histories;
			}
		}
        #endregion
        #region Foreign Members Property

        /// <summary>
        /// The internal setter stores the ID directly, without the CanChange check or SetChanged
        /// that the Permission setter uses.
        /// </summary>
        public System.Guid PermissionID
        {
            get { return m_IDPermission; }
            internal set { m_IDPermission = value; }
        }
        public AlnoLix.Tree.Permission Permission
        {
            get
            {
                // An empty ID throws EmptyMemberPropertyException instead of returning null.
                if (m_IDPermission != System.Guid.Empty)
                {
                    // The root's cache is tried first. An object of another type cached under the
                    // same ID is not returned.
                    ITreeBase itb = Root().Cache.GetObject(m_IDPermission);
                    if (itb is AlnoLix.Tree.Permission)
                    {
                        return (AlnoLix.Tree.Permission)itb;
                    }
                    else
                    {
                        // Otherwise a parentless collection with this record's read-only flag is
                        // filled using the filter WC_PREFIX plus ID='<upper-case Guid>', and the
                        // member is taken from it by Guid.
                        AlnoLix.Tree.Permissions oc = Root().Factory.CreatePermissions(null, IsReadOnly);
                        oc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
                        return (AlnoLix.Tree.Permission)oc[m_IDPermission];
                    }
                }
                else
                {
                    // Couldn't get the IDPermission.
                    throw new AlnoLix.Tools.EmptyMemberPropertyException(ObjectType(), this.Identification(), "Permission");
                }
            }
            set
            {
                // OnAccess runs only when the root allows setters to refresh the member.
                if (Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

				// When CanChange refuses, nothing happens, not even the null check. Otherwise null
				// throws DWCoreEmptyArgumentException, and an object from another root throws
				// InconsistentMemberPropertyException carrying both roots' CosID values.
				if( this.CanChange( true ) )
				{
					if ( value != null )
					{
						if (this.Root() == value.Root())
						{
							m_IDPermission = value.Identification();
						}
						else
						{
							throw new AlnoLix.Tools.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),this.Root().CosID,value.Root().CosID);
						}
					}
					else 
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("Permission"); 
					}
					// The record is marked changed only after the ID has been stored.
					this.SetChanged();
				}

            }
        }
        /// <summary>
        /// The internal setter writes the field directly, skipping the checks and change marking of
        /// the AuthorizationObject setter.
        /// </summary>
        public System.Guid AuthorizationObjectID
        {
            get { return m_IDAuthorizationObject; }
            internal set { m_IDAuthorizationObject = value; }
        }
        public AlnoLix.Tree.AuthorizationObject AuthorizationObject
        {
            get
            {
                // Same lookup as Permission: an empty ID throws, the cache is tried first, then an
                // AuthorizationObjects collection filtered on the upper-case ID.
                if (m_IDAuthorizationObject != System.Guid.Empty)
                {
                    ITreeBase itb = Root().Cache.GetObject(m_IDAuthorizationObject);
                    if (itb is AlnoLix.Tree.AuthorizationObject)
                    {
                        return (AlnoLix.Tree.AuthorizationObject)itb;
                    }
                    else
                    {
                        AlnoLix.Tree.AuthorizationObjects oc = Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
                        oc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
                        return (AlnoLix.Tree.AuthorizationObject)oc[m_IDAuthorizationObject];
                    }
                }
                else
                {
                    // Couldn't get the IDAuthorizationObject.
                    throw new AlnoLix.Tools.EmptyMemberPropertyException(ObjectType(), this.Identification(), "AuthorizationObject");
                }
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

				// Same rules as the Permission setter: no effect when CanChange refuses, null and
				// other-root values throw, and SetChanged follows storing the ID.
				if( this.CanChange( true ) )
				{
					if ( value != null )
					{
						if (this.Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
						}
						else
						{
							throw new AlnoLix.Tools.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),this.Root().CosID,value.Root().CosID);
						}
					}
					else 
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("AuthorizationObject"); 
					}
					this.SetChanged();
				}

            }
        }
        /// <summary>
        /// Reads and writes m_IDProjectOrModel. The internal setter skips the checks of the
        /// VisualFramework setter.
        /// </summary>
        public System.Guid VisualFrameworkID
        {
            get { return m_IDProjectOrModel; }
            internal set { m_IDProjectOrModel = value; }
        }
        public AlnoLix.Tree.VisualFramework VisualFramework
        {
            get
            {
                // Resolved like Permission: through the cache first, then a VisualFrameworks
                // collection filtered on the upper-case ID.
                if (m_IDProjectOrModel != System.Guid.Empty)
                {
                    ITreeBase itb = Root().Cache.GetObject(m_IDProjectOrModel);
                    if (itb is AlnoLix.Tree.VisualFramework)
                    {
                        return (AlnoLix.Tree.VisualFramework)itb;
                    }
                    else
                    {
                        AlnoLix.Tree.VisualFrameworks oc = Root().Factory.CreateVisualFrameworks(null, IsReadOnly);
                        oc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDProjectOrModel.ToString().ToUpper() + "'");
                        return (AlnoLix.Tree.VisualFramework)oc[m_IDProjectOrModel];
                    }
                }
                else
                {
                    // Couldn't get the IDProjectOrModel.
                    throw new AlnoLix.Tools.EmptyMemberPropertyException(ObjectType(), this.Identification(), "VisualFramework");
                }
            }
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    this.OnAccess();
                }

				// Same checks as the other setters. The stored value becomes the IDProjectOrModel
				// column when the record is updated.
				if( this.CanChange( true ) )
				{
					if ( value != null )
					{
						if (this.Root() == value.Root())
						{
							m_IDProjectOrModel = value.Identification();
						}
						else
						{
							throw new AlnoLix.Tools.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(),this.Root().CosID,value.Root().CosID);
						}
					}
					else 
					{
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("VisualFramework"); 
					}
					this.SetChanged();
				}

            }
        }

        #endregion 
        #endregion


	}


}
