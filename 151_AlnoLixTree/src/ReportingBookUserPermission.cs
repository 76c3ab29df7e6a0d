/*
 * Holds one permission row that links a reporting book (the IDFolderReport column), an
 * authorization object and a permission, each by Guid, together with its own ID. RefreshMember
 * reads the four columns from a DataRow, UpdateMember writes them back into a row array by column
 * position, and DataMembers lists the same four column names. Each reference property resolves its
 * Guid first through the root's cache and otherwise through a one-item collection filtered on that
 * ID. Their setters accept only objects from the same root, then mark this object changed. Saving
 * writes the row only when it is new or checked out.
 */
using System;
using System.Data;
using System.Collections.Specialized;
 
 




using AlnoLix.Tools;
using AlnoLix.Tools.Log;

using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	public class ReportingBookUserPermission : DataObjectBase 
	{ 
		
        
        internal const string CLASSNAME = "ReportingBookUserPermission"; 
        /// <summary>
        /// The object type string is not the class name, and both ObjectType and ObjectName return
        /// it.
        /// </summary>
        internal const string OBJECT_TYPE = "ReportingObjectUserPermission"; 
        internal const bool OBJECTGROUP_SSO = false;
                
        
		
        #region Constantes des propriétés
		
		/// <summary>
		/// Each MEMBER_ constant is a column name used by RefreshMember, UpdateMember and
		/// DataMembers, and the matching Property_ getter exposes it publicly.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		public static string Property_IDFolderReport
		{
			get { return MEMBER_IDFOLDERREPORT; }
		}
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		public static string Property_IDAuthorizationObject
		{
			get { return MEMBER_IDAUTHORIZATIONOBJECT; }
		}
		internal const string MEMBER_IDPERMISSION = "IDPermission";
		public static string Property_IDPermission
		{
			get { return MEMBER_IDPERMISSION; }
		}
  		#endregion
		 
		/// <summary>
		/// A new collection is built on each call, with the same four column names that
		/// RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection()
            { 
			    AlnoLix.Tree.ReportingBookUserPermission.MEMBER_ID,
				AlnoLix.Tree.ReportingBookUserPermission.MEMBER_IDFOLDERREPORT,
				AlnoLix.Tree.ReportingBookUserPermission.MEMBER_IDAUTHORIZATIONOBJECT,
				AlnoLix.Tree.ReportingBookUserPermission.MEMBER_IDPERMISSION
			};
		}
		
		#region Members Attributes 
		
		/// <summary>
		/// m_ID is the identity returned by Identification and ID, and Clear does not reset it.
		/// </summary>
		private System.Guid m_ID;
		private System.Guid m_IDFolderReport;
		private System.Guid m_IDAuthorizationObject;
		private System.Guid m_IDPermission;

        #endregion
		 
		#region Construction/destruction/cleaning
		
		// ---------------------------------------- 
		// Méthode 	: AlnoLix.Tree.ReportingBookUserPermission
		// Rôle 	: Constructeur particulier
		// ---------------------------------------- 
		protected internal  ReportingBookUserPermission(DataCollectionBase Parent, bool ReadOnly)
           : base(Parent,ReadOnly)
		{
		}

		#endregion
		
		#region Informations sur l'objet
		 
		public override System.Guid Identification()
		{
			return m_ID;
		}
		
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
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
		/// The object has no name, so an empty string is returned and MakeNameUnique refuses to
		/// make one.
		/// </summary>
		public override string IdentificationName()
		{
            return string.Empty; 
        }
		
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}
		
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}
		
		protected override void RefreshCollections()
		{
		}
		 
		protected override bool MakeNameUnique()
		{
			// Pas de Nom sur cet objet, non autorisé
			return false;
		}
 		#endregion
		
		#region Gestion des loads
		
		/// <summary>
		/// Only the three reference Guids are reset to Guid.Empty, so the object keeps its
		/// identity, but the ReportingBook, AuthorizationObject and Permission getters then throw
		/// EmptyMemberPropertyException until the references are set again.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDFolderReport = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDPermission = System.Guid.Empty;
		}
		
		/// <summary>
		/// All four columns are loaded together in RefreshMember, so LoadLazy and
		/// FreeUnchangedLazyProperties have nothing to load or free.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			return false;
		}
		
		/// <summary>
		/// Every column is turned into a string and then into a Guid through DWConvertion.ToGuid,
		/// including ID, so a refresh from a row also replaces the identity.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// Initialisation des attibuts : membres et listes
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
		}
		
		/// <summary>
		/// Values are placed by the column's index in dt. DataColumnCollection.IndexOf returns -1
		/// for an absent column, so dt must contain all four columns or the array write throws.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;
		}
		
		protected override void UpdateMemberFinished()
		{
		}
 
		protected override void LoadLazy(DataRow dr,bool refresh)
		{
            var fGotValue = IsValid;
		}
		
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		
		#endregion
		
        #region Save
        /// <summary>
        /// Trace: an invalid object returns true without writing. A valid object that is not
        /// checked out is written only if IsNew. A checked-out object is always written. Any Update
        /// that returns false makes this method return false, and the details are then in the
        /// validation result.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        { 
			if (IsValid)
            {
			    // 2) enregistrement soit des sous objets, soit des modif locales. A noter que l'ordre dépend du type de lien
				// En cas d'erreur, on doit regarder le résultat dans Validateresult...
                if (! IsCheckedout)
                {
                    // Cet objet n'ayant pas de données modifiables/autre part, on fait un update local seulement s'il est new
                    if (IsNew)
                    {
                        if (! Update(throwException))
                        {
                            return false; 
                        }
                    }
                }
                else
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }				
  			}
			return true;
        }
		#endregion

        #region Les noeuds fils de cet objets
        
        public System.Guid ID
        {
            get
            {
               
                return m_ID;
            }
        }
             
        /// <summary>
        /// OnAccess runs before the cast, and the cast requires the parent to be a
        /// ReportingBookUserPermissions collection.
        /// </summary>
        public AlnoLix.Tree.ReportingBookUserPermissions Parent
        {
            get
            {
                OnAccess();
                return (AlnoLix.Tree.ReportingBookUserPermissions)m_Parent;
            }
        }
            
        /// <summary>
        /// The factory builds a new history collection on each read, with the root and this object
        /// as parent, so callers should keep the result instead of reading the property repeatedly.
        /// </summary>
        public AlnoLix.Tree.ReportingBookUserPermissionHistories History
        {
            get
            {
                    AlnoLix.Tree.ReportingBookUserPermissionHistories coll = this.Root().Factory.CreateReportingBookUserPermissionHistories(this.Root(), this);
                return coll;
            }
        }
        
        /// <summary>
        /// The internal setter changes the Guid directly, without CanChange, the root check or
        /// SetChanged, unlike the ReportingBook setter.
        /// </summary>
        public System.Guid ReportingBookID
        {
            get
            {
                
               
                return m_IDFolderReport;
            }
            internal set
            {
                m_IDFolderReport = value;
            }
        }
        
        /// <summary>
        /// Resolution order: an empty Guid throws EmptyMemberPropertyException. A cached object of
        /// the right type is returned as is. Otherwise a parentless ReportingBooks collection with
        /// this object's read-only flag is initialised with a filter such as WC_PREFIX +
        /// "ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'" (the Guid in upper case) and indexed by the
        /// Guid.
        /// </summary>
        public AlnoLix.Tree.ReportingBook ReportingBook
        {
            get
            {
    		    if (m_IDFolderReport != System.Guid.Empty)
			    {
				      ITreeBase cachedDependent = this.Root().Cache.GetObject(m_IDFolderReport);
					if (cachedDependent is AlnoLix.Tree.ReportingBook)
					{
						return (AlnoLix.Tree.ReportingBook) cachedDependent;
					}
				     AlnoLix.Tree.ReportingBooks dependentList = this.Root().Factory.CreateReportingBooks(null, IsReadOnly);
				     dependentList.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
				    return dependentList[m_IDFolderReport];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBook"); 
            }
            // OnAccess runs only when the root allows setters to refresh. When CanChange(true) is
            // false nothing is assigned. A null value throws DWCoreEmptyArgumentException, and an
            // object from another root throws InconsistentMemberPropertyException with both
            // CosIDs. SetChanged runs only after a successful assignment.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
					if (value != null)
					{
					   if (Root() == value.Root())
					   {
						   m_IDFolderReport = value.Identification();
					   }
					   else
						{
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);	
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingBook");
					}
					
					
 					SetChanged();
                }
            }
        }
        
        /// <summary>
        /// Like ReportingBookID, the internal setter skips the change checks and does not mark the
        /// object changed.
        /// </summary>
        public System.Guid AuthorizationObjectID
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
        /// Same resolution as ReportingBook: empty Guid throws, then the root cache, then an
        /// AuthorizationObjects collection filtered on the upper-case ID.
        /// </summary>
        public AlnoLix.Tree.AuthorizationObject AuthorizationObject
        {
            get
            {
    		    if (m_IDAuthorizationObject != System.Guid.Empty)
			    {
				      ITreeBase cachedDependent = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if (cachedDependent is AlnoLix.Tree.AuthorizationObject)
					{
						return (AlnoLix.Tree.AuthorizationObject) cachedDependent;
					}
				     AlnoLix.Tree.AuthorizationObjects dependentList = this.Root().Factory.CreateAuthorizationObjects(null, IsReadOnly);
				     dependentList.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
				    return dependentList[m_IDAuthorizationObject];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject"); 
            }
            // Same rules as the ReportingBook setter: optional OnAccess, CanChange gate, null and
            // foreign-root rejection, then SetChanged.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
					if (value != null)
					{
					   if (Root() == value.Root())
					   {
						   m_IDAuthorizationObject = value.Identification();
					   }
					   else
						{
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);	
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("AuthorizationObject");
					}
					
					
 					SetChanged();
                }
            }
        }
        
        /// <summary>
        /// The internal setter writes m_IDPermission without CanChange or SetChanged.
        /// </summary>
        public System.Guid PermissionID
        {
            get
            {
                
               
                return m_IDPermission;
            }
            internal set
            {
                m_IDPermission = value;
            }
        }
        
        /// <summary>
        /// Same resolution as ReportingBook: empty Guid throws, then the root cache, then a
        /// Permissions collection filtered on the upper-case ID.
        /// </summary>
        public AlnoLix.Tree.Permission Permission
        {
            get
            {
    		    if (m_IDPermission != System.Guid.Empty)
			    {
				      ITreeBase cachedDependent = this.Root().Cache.GetObject(m_IDPermission);
					if (cachedDependent is AlnoLix.Tree.Permission)
					{
						return (AlnoLix.Tree.Permission) cachedDependent;
					}
				     AlnoLix.Tree.Permissions dependentList = this.Root().Factory.CreatePermissions(null, IsReadOnly);
				     dependentList.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
				    return dependentList[m_IDPermission];
                }
                throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission"); 
            }
            // Same rules as the ReportingBook setter. A rejected or skipped value leaves
            // m_IDPermission and the changed state as they were.
            set
            {
                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
					if (value != null)
					{
					   if (Root() == value.Root())
					   {
						   m_IDPermission = value.Identification();
					   }
					   else
						{
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);	
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Permission");
					}
					
					
 					SetChanged();
                }
            }
        }
        
		#endregion
	}
}
