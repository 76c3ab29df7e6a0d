namespace AlnoLix.Tree {
	using System;
	using System.Data;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.ComponentModel;
	using System.Text;

	using AlnoLix.Tools;
	using AlnoLix.ServerAPI;
	using AlnoLix.ServerAPI.Database;
    using AlnoLix.ServerAPI.ConversionTools;
    using System.Linq;
	using ZalneZa.Common.Application;

	/// <summary>
	/// Object which represents the type ApplicationBookingStore.<br />
	/// </summary>
	public class ApplicationBookingStore : DataObjectBase {

	#region Constants
		internal const string CLASSNAME="ApplicationBookingStore";
		internal const string OBJECT_TYPE="ApplicationBookingStore";
		internal const bool OBJECTGROUP_SSO=false;

		internal const string MEMBER_ID="ID";
		internal const string MEMBER_IDPROJECT="IDProject";
		internal const string MEMBER_NAME="Name";
		internal const string MEMBER_DESCRIPTION="Description";
		internal const string MEMBER_IDPROJECTSHAREDSTRING="IDProjectSharedString";
		
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_IDProjectSharedString { get { return MEMBER_IDPROJECTSHAREDSTRING; } }
		
		internal override StringCollection DataMembers() {
			return new StringCollection {MEMBER_ID,MEMBER_IDPROJECT,MEMBER_NAME,MEMBER_DESCRIPTION,MEMBER_IDPROJECTSHAREDSTRING};
		}

	#endregion
		
	#region Member Variables
		/// <summary> ID </summary>
		private ZalneZa.Common.ObjectId _id;
		private Guid m_ID;
		/// <summary> IDProject </summary>
		private Guid m_IDProject;
		/// <summary> Description </summary>
		private string m_Description;
		/// <summary> IDProjectSharedString </summary>
		private Guid m_IDProjectSharedString;

		/// <summary> child ApplicationParticipations </summary>
		private ApplicationParticipations m_ApplicationParticipations;
		/// <summary> child ApplicationBookingDatas </summary>
		private ApplicationBookingDatas m_ApplicationBookingDatas;
		/// <summary> child ApplicationBookingLocks </summary>
		private ApplicationBookingLocks m_ApplicationBookingLocks;
		/// <summary> child ApplicationAttachments </summary>
		private ApplicationAttachments m_ApplicationAttachments;
		/// <summary> child ApplicationActivityLogs </summary>
		private ApplicationActivityLogs m_ApplicationActivityLogs;
		/// <summary> child ProjectConsolidations </summary>
		private ProjectConsolidations m_ProjectConsolidations;
		/// <summary> child ApplicationReports </summary>
		private ApplicationReports m_ApplicationReports;
		/// <summary> child ApplicationBookingStoreAliass </summary>
		private ApplicationBookingStoreAliass m_ApplicationBookingStoreAliass;
		/// <summary> child ApplicationBookingStorePreferredRoles </summary>
		private ApplicationBookingStorePreferredRoles m_ApplicationBookingStorePreferredRoles;
		/// <summary> child ApplicationBookingStoreUserPermissions </summary>
		private ApplicationBookingStoreUserPermissions m_ApplicationBookingStoreUserPermissions;
		/// <summary> child ApplicationBookingStoreRoles </summary>
		private ApplicationBookingStoreRoles m_ApplicationBookingStoreRoles;
		/// <summary> child ApplicationBookingStoreUserSettings </summary>
		private ApplicationBookingStoreUserSettings m_ApplicationBookingStoreUserSettings;
		
		/// <summary> Name </summary>
		private string m_Name = "";
		
	#endregion
		
	#region Constructors

		/// <summary>
		/// Creates a new instance of the ApplicationBookingStore class.
		/// </summary>
		/// <param name="Parent">parent object</param>
		/// <param name="ReadOnly">If set to <c>true</c>, the object represents is readonly otherwise the object could be changed.</param>
		/// <returns>A new instance of an ApplicationBookingStore.</returns>
		protected internal ApplicationBookingStore(DataCollectionBase<ApplicationBookingStore> Parent, bool ReadOnly)
			: base(Parent,ReadOnly)
		{
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// The identity is the raw m_ID field; it is Guid.Empty until the object has been loaded or
		/// assigned.
		/// </summary>
		public override Guid Identification() { return m_ID; }
		internal override void Identification(Guid ID) { m_ID = ID;}
		internal override string IdentificationColumn() { return MEMBER_ID; }
        internal override bool IsSsoMember() { return OBJECTGROUP_SSO; }
		internal override bool MultipleParentType() { return true; }
		public override string IdentificationName() { OnAccess(); return m_Name; }
		public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return OBJECT_TYPE; }
		#endregion

		/// <summary>
		/// A deleted object has an empty ID, so there is nothing to reload for it. Only collections
		/// that have already been loaded are refreshed; a null one loads fresh on its next access
		/// anyway.
		/// </summary>
		protected override void RefreshCollections() {
			// stop if this object has been deleted!
			if (ID == Guid.Empty) return;

        #region Refresh One-To-Many member variables
		    // force a complete refresh of the ApplicationParticipations collection
            if (m_ApplicationParticipations != null) m_ApplicationParticipations.ForceRefresh();
		    // force a complete refresh of the ApplicationBookingDatas collection
            if (m_ApplicationBookingDatas != null) m_ApplicationBookingDatas.ForceRefresh();
		    // force a complete refresh of the ApplicationBookingLocks collection
            if (m_ApplicationBookingLocks != null) m_ApplicationBookingLocks.ForceRefresh();
		    // force a complete refresh of the ApplicationAttachments collection
            if (m_ApplicationAttachments != null) m_ApplicationAttachments.ForceRefresh();
		    // force a complete refresh of the ApplicationActivityLogs collection
            if (m_ApplicationActivityLogs != null) m_ApplicationActivityLogs.ForceRefresh();
		    // force a complete refresh of the ProjectConsolidations collection
            if (m_ProjectConsolidations != null) m_ProjectConsolidations.ForceRefresh();
		    // force a complete refresh of the ApplicationReports collection
            if (m_ApplicationReports != null) m_ApplicationReports.ForceRefresh();
		    // force a complete refresh of the 'ApplicationBookingStoreAliass' collection
            if (m_ApplicationBookingStoreAliass != null) m_ApplicationBookingStoreAliass.ForceRefresh();
		    // force a complete refresh of the 'ApplicationBookingStorePreferredRoles' collection
            if (m_ApplicationBookingStorePreferredRoles != null) m_ApplicationBookingStorePreferredRoles.ForceRefresh();
		    // force a complete refresh of the 'ApplicationBookingStoreUserPermissions' collection
			if (m_ApplicationBookingStoreUserPermissions != null) m_ApplicationBookingStoreUserPermissions.ForceRefresh();
		    // force a complete refresh of the 'ApplicationBookingStoreRoles' collection
			if (m_ApplicationBookingStoreRoles != null) m_ApplicationBookingStoreRoles.ForceRefresh();
		    // force a complete refresh of the 'ApplicationBookingStoreUserSettings' collection
			if (m_ApplicationBookingStoreUserSettings != null) m_ApplicationBookingStoreUserSettings.ForceRefresh();
			#endregion
        }
		
		/// <summary>
		/// Returning false means no unique-name adjustment is done for this type.
		/// </summary>
		protected override bool MakeNameUnique() { return false; }

        /// <summary>
        /// The child collections are set to null rather than refreshed. That way each getter
        /// rebuilds its collection from the database on the next access.
        /// </summary>
        protected internal override void Clear() {
		    // let the base class clear this object
            base.Clear();
		    // set the member variables to default values
		    m_IDProject = Guid.Empty;
		    // The name resets to an empty string rather than null, matching the field's
		    // initializer, so IdentificationName never returns null after a clear.
		    m_Name = "";
		    m_Description = null;
		    m_IDProjectSharedString = Guid.Empty;

		    // force a complete refresh of the ApplicationParticipations collection
            m_ApplicationParticipations = null;
		    // force a complete refresh of the ApplicationBookingDatas collection
            m_ApplicationBookingDatas = null;
		    // force a complete refresh of the ApplicationBookingLocks collection
            m_ApplicationBookingLocks = null;
		    // force a complete refresh of the ApplicationAttachments collection
            m_ApplicationAttachments = null;
		    // force a complete refresh of the ApplicationActivityLogs collection
            m_ApplicationActivityLogs = null;
		    // force a complete refresh of the ProjectConsolidations collection
            m_ProjectConsolidations = null;
		    // force a complete refresh of the ApplicationReports collection
            m_ApplicationReports = null;
		    // force a complete refresh of the 'ApplicationBookingStoreAliass' collection
            m_ApplicationBookingStoreAliass = null;
		    // force a complete refresh of the 'ApplicationBookingStorePreferredRoles' collection
            m_ApplicationBookingStorePreferredRoles = null;
		    // force a complete refresh of the 'ApplicationBookingStoreUserPermissions' collection
			m_ApplicationBookingStoreUserPermissions = null;
		    // force a complete refresh of the 'ApplicationBookingStoreRoles' collection
			m_ApplicationBookingStoreRoles = null;
		    // force a complete refresh of the 'ApplicationBookingStoreUserSettings' collection
			m_ApplicationBookingStoreUserSettings = null;
        }

        internal override bool SupportLazyLoading() { return false; }

        internal override void RefreshMember(DataRow dr) {
			// refresh member variables
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			// This cast throws if the Name column holds DBNull, so Name is expected to be non-null
			// in the data store.
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			if (!(dr[MEMBER_IDPROJECTSHAREDSTRING] is DBNull))
				m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
			else
				m_IDProjectSharedString = Guid.Empty;
        }

        protected override void UpdateMember(DataTable dt, ref Object[] arr) {
			// update member variables
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// A null description is placed in the row as null, not as DBNull.Value, unlike the
			// shared string ID below.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			// Guid.Empty stands for "no shared string" in memory and is written as DBNull.
			// RefreshMember maps DBNull back to Guid.Empty, so the round trip keeps the value.
			if (m_IDProjectSharedString == Guid.Empty )
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
        }

		protected override void UpdateMemberFinished() {}

        protected override void LoadLazy(DataRow dr, bool refresh) {
            // loads all lazy properties if false
#pragma warning disable 168
            bool unused = IsValid;
#pragma warning restore 168
        }

        protected override void FreeUnchangedLazyProperties(bool recursive) {
            // This method frees the memory of all properties if they haven't been changed since creation.
            // Therefore when the corresponding getter is called again - they must be loaded from the database.
            // This method is useful for the 'memory-optimized' service, because it needs to optimized for
            // lookups and not for gets and sets.
            if (recursive) {
                if (m_ApplicationParticipations!=null) m_ApplicationParticipations.UnloadLazyProperties(recursive);
                if (m_ApplicationBookingDatas!=null) m_ApplicationBookingDatas.UnloadLazyProperties(recursive);
                if (m_ApplicationBookingLocks!=null) m_ApplicationBookingLocks.UnloadLazyProperties(recursive);
                if (m_ApplicationAttachments!=null) m_ApplicationAttachments.UnloadLazyProperties(recursive);
                if (m_ApplicationActivityLogs!=null) m_ApplicationActivityLogs.UnloadLazyProperties(recursive);
                if (m_ProjectConsolidations!=null) m_ProjectConsolidations.UnloadLazyProperties(recursive);
                if (m_ApplicationReports!=null) m_ApplicationReports.UnloadLazyProperties(recursive);
                if (m_ApplicationBookingStoreAliass != null)m_ApplicationBookingStoreAliass.UnloadLazyProperties(recursive);
                if (m_ApplicationBookingStorePreferredRoles != null)m_ApplicationBookingStorePreferredRoles.UnloadLazyProperties(recursive);
                if (m_ApplicationBookingStoreUserPermissions != null)m_ApplicationBookingStoreUserPermissions.UnloadLazyProperties(recursive);
                if (m_ApplicationBookingStoreRoles != null)m_ApplicationBookingStoreRoles.UnloadLazyProperties(recursive);
                if (m_ApplicationBookingStoreUserSettings != null)m_ApplicationBookingStoreUserSettings.UnloadLazyProperties(recursive);
            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
            // An object that is not valid is skipped and the method still reports true. Children
            // that were never loaded (null) are not saved either.
            if (IsValid) {
                // The object itself is written only when it is new or checked out. Otherwise only
                // its children are handed on.
                if (IsCheckedout || IsNew) {
                    if (!Update(throwException))
                        return false;
                }
                // Children are saved in a fixed order, and the first child that fails stops the
                // save and returns false. The collections after it stay unsaved.
                if (recursive && m_ApplicationReports != null && !m_ApplicationReports.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ApplicationParticipations != null && !m_ApplicationParticipations.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ApplicationActivityLogs != null && !m_ApplicationActivityLogs.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ProjectConsolidations != null && !m_ProjectConsolidations.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ApplicationBookingStoreAliass != null && !m_ApplicationBookingStoreAliass.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ApplicationBookingLocks != null && !m_ApplicationBookingLocks.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ApplicationBookingDatas != null && !m_ApplicationBookingDatas.UpdateChilds(recursive,throwException))
                    return false;
                // Unlike the other children, the roles collection is saved even when recursive is
                // false, as long as it has been loaded.
                if (m_ApplicationBookingStoreRoles != null && !m_ApplicationBookingStoreRoles.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ApplicationBookingStorePreferredRoles != null && !m_ApplicationBookingStorePreferredRoles.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ApplicationBookingStoreUserPermissions != null && !m_ApplicationBookingStoreUserPermissions.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ApplicationAttachments != null && !m_ApplicationAttachments.UpdateChilds(recursive,throwException))
                    return false;
                if (recursive && m_ApplicationBookingStoreUserSettings != null && !m_ApplicationBookingStoreUserSettings.UpdateChilds(recursive,throwException))
                    return false;
            }
            return true;
        }

	#region Properties, Methods incl. Access from 1-1 ancestor
 		/// <summary>
		/// Get GlobalUnique Identification
		/// </summary>
		public Guid ID { get { return m_ID; } }

 		/// <summary>
		/// Get Dorveren Common Identification
		/// </summary>
		public ZalneZa.Common.ObjectId Oid { get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); } }

 		/// <summary>
		/// Get the History object to the corresponding ApplicationBookingStore
		/// </summary>
		public ApplicationBookingStoreHistories History {
			get {
				// A new histories collection is created on every read, not cached.
				ApplicationBookingStoreHistories col = (this.Root()).Factory.CreateApplicationBookingStoreHistories(this.Root(),this);
				return col;
			} 
		}
		
 		/// <summary>
		/// Get/Set the ID of the referenced Project
		/// </summary>
		public Guid IDProject {
		  get {
			    OnAccess();
			    return m_IDProject;
              }
		  set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
			    // CanChange(true) guards the write. When it refuses, the value is dropped and the
			    // object is not marked as changed.
			    if (CanChange(true)) {
				    m_IDProject = value;
				    // When changing the ID, also fix parent!
				    if (this.Project != null && !Parent.Equals(this.Project.ApplicationBookingStores)) {
					    ApplicationContext.Log.Debug(GetType(), 0101, "ApplicationBookingStore {0} is changing Parent to {1}", Identification(), this.Project.Identification());
						Parent = this.Project.ApplicationBookingStores;
				    }
				    SetChanged();
			      }
            }
        }

 		/// <summary>
		/// Get the referenced Project
		/// </summary>
		public Project Project {
		  get {
				// The cache is tried first. On a miss, a one-row Projects list is loaded by ID,
				// and the indexer result is returned, which may be null if the row does not exist.
				if (m_IDProject != Guid.Empty) {
					ITreeBase obj = this.Root().Cache.GetObject(m_IDProject);
					if (obj is Project)
						return (Project) obj;
					else {
						Projects list = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
						list.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
						return list[m_IDProject];
					}
				}
				return null;
            }
        }

 		/// <summary>
		/// Get/Set Name
		/// </summary>
		public string Name {
		  get {
			    OnAccess();
			    return m_Name;
              }
		  set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
			    if (CanChange(true)) {
				    m_Name = value;
				    SetChanged();
			      }
            }
        }

 		/// <summary>
		/// Get/Set Description
		/// </summary>
		public string Description {
		  get {
			    OnAccess();
			    return m_Description;
              }
		  set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
			    if (CanChange(true)) {
				    m_Description = value;
				    SetChanged();
			      }
            }
        }

 		/// <summary>
		/// Get/Set the ID of the referenced ProjectSharedString
		/// </summary>
		public Guid ProjectSharedStringID {
		  // Unlike the other getters, this one does not call OnAccess, so it returns the field
		  // without any refresh.
		  get {
			    return m_IDProjectSharedString;
              }
		  internal set {
				    m_IDProjectSharedString = value;
            }
        }

 		/// <summary>
		/// Get/Set the referenced ProjectSharedString
		/// </summary>
		public ProjectSharedString ProjectSharedString {
		  get {
			    OnAccess();
			    if (m_IDProjectSharedString != Guid.Empty) {
					    ITreeBase obj = this.Root().Cache.GetObject(m_IDProjectSharedString);
					    if (obj is ProjectSharedString)
						    return (ProjectSharedString) obj;
					    else {
						    ProjectSharedStrings list = this.Root().Factory.CreateProjectSharedStrings(null, this.IsReadOnly);
						    list.Init(WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
						    return list[m_IDProjectSharedString];
					    }
			    }
			    return null;
              }
		  set {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
			    if (CanChange(true)) {
				    if (value != null) {
					    // A shared string from a different root is not linked; the reference is
					    // cleared to Guid.Empty instead, so a store never points across roots.
					    if (ReferenceEquals(this.Root(), value.Root()))
						    m_IDProjectSharedString = value.Identification();
					    else
						    m_IDProjectSharedString = Guid.Empty;
				    }
				    else
					    m_IDProjectSharedString = Guid.Empty;
				    SetChanged();
			      }
            }
        }

 		/// <summary>
		/// Get all child ApplicationParticipations
		/// </summary>
		public ApplicationParticipations ApplicationParticipations {
		    get {
			    if (m_ApplicationParticipations == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationParticipations = this.Root().Factory.CreateApplicationParticipations(this, IsReadOnly);
						// For a new object, !IsNew is false. That is passed to Init, so the
						// collection is set up without the usual load, since nothing is stored
						// yet.
						m_ApplicationParticipations.Init(WC_PREFIX + "IDBookingStore='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationParticipations; 
            }
        }

 		/// <summary>
		/// Get all child ApplicationBookingDatas
		/// </summary>
		public ApplicationBookingDatas ApplicationBookingDatas {
		    get {
			    if (m_ApplicationBookingDatas == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationBookingDatas = this.Root().Factory.CreateApplicationBookingDatas(this, IsReadOnly);
						m_ApplicationBookingDatas.Init(WC_PREFIX + "IDApplicationBookingStore='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationBookingDatas; 
            }
        }

 		/// <summary>
		/// Get all child ApplicationBookingLocks
		/// </summary>
		public ApplicationBookingLocks ApplicationBookingLocks {
		    get {
			    if (m_ApplicationBookingLocks == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationBookingLocks = this.Root().Factory.CreateApplicationBookingLocks(this, IsReadOnly);
						m_ApplicationBookingLocks.Init(WC_PREFIX + "IDApplicationBookingStore='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationBookingLocks; 
            }
        }

 		/// <summary>
		/// Get all child ApplicationAttachments
		/// </summary>
		public ApplicationAttachments ApplicationAttachments {
		    get {
			    if (m_ApplicationAttachments == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationAttachments = this.Root().Factory.CreateApplicationAttachments(this, IsReadOnly);
						m_ApplicationAttachments.Init(WC_PREFIX + "IDApplicationBookingStore='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationAttachments; 
            }
        }

 		/// <summary>
		/// Get all child ApplicationActivityLogs
		/// </summary>
		public ApplicationActivityLogs ApplicationActivityLogs {
		    get {
			    if (m_ApplicationActivityLogs == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationActivityLogs = this.Root().Factory.CreateApplicationActivityLogs(this, IsReadOnly);
						m_ApplicationActivityLogs.Init(WC_PREFIX + "IDApplicationBookingStore='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationActivityLogs; 
            }
        }

 		/// <summary>
		/// Get all child ProjectConsolidations
		/// </summary>
		public ProjectConsolidations ProjectConsolidations {
		    get {
			    if (m_ProjectConsolidations == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ProjectConsolidations = this.Root().Factory.CreateProjectConsolidations(this, IsReadOnly);
						m_ProjectConsolidations.Init(WC_PREFIX + "IDApplicationBookingStore='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ProjectConsolidations; 
            }
        }

 		/// <summary>
		/// Get all child ApplicationReports
		/// </summary>
		public ApplicationReports ApplicationReports {
		    get {
			    if (m_ApplicationReports == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationReports = this.Root().Factory.CreateApplicationReports(this, IsReadOnly);
						m_ApplicationReports.Init(WC_PREFIX + "IDApplicationBookingStore='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationReports; 
            }
        }

 		/// <summary>
		/// Get all child ApplicationBookingStoreAliass
		/// </summary>
		public ApplicationBookingStoreAliass ApplicationBookingStoreAliass {
		    get {
			    if (m_ApplicationBookingStoreAliass == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationBookingStoreAliass = this.Root().Factory.CreateApplicationBookingStoreAliass(this, IsReadOnly);
						m_ApplicationBookingStoreAliass.Init(WC_PREFIX + "IDApplicationBookingStore='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationBookingStoreAliass; 
            }
        }

 		/// <summary>
		/// Get all child ApplicationBookingStorePreferredRoles
		/// </summary>
		public ApplicationBookingStorePreferredRoles ApplicationBookingStorePreferredRoles {
		    get {
			    if (m_ApplicationBookingStorePreferredRoles == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationBookingStorePreferredRoles = this.Root().Factory.CreateApplicationBookingStorePreferredRoles(this, IsReadOnly);
						// These four collections are keyed by IDProjectOrModel rather than
						// IDApplicationBookingStore.
						m_ApplicationBookingStorePreferredRoles.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationBookingStorePreferredRoles; 
            }
        }

 		/// <summary>
		/// Get all child ApplicationBookingStoreUserPermissions
		/// </summary>
		public ApplicationBookingStoreUserPermissions ApplicationBookingStoreUserPermissions {
			get {
				if (m_ApplicationBookingStoreUserPermissions == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationBookingStoreUserPermissions = this.Root().Factory.CreateApplicationBookingStoreUserPermissions(this, IsReadOnly);
						m_ApplicationBookingStoreUserPermissions.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationBookingStoreUserPermissions; 
			}
		}
		
 		/// <summary>
		/// Get all child ApplicationBookingStoreRoles
		/// </summary>
		public ApplicationBookingStoreRoles ApplicationBookingStoreRoles {
			get {
				if (m_ApplicationBookingStoreRoles == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationBookingStoreRoles = this.Root().Factory.CreateApplicationBookingStoreRoles(this, IsReadOnly);
						m_ApplicationBookingStoreRoles.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationBookingStoreRoles; 
			}
		}
		
 		/// <summary>
		/// Get all child ApplicationBookingStoreUserSettings
		/// </summary>
		public ApplicationBookingStoreUserSettings ApplicationBookingStoreUserSettings {
			get {
				if (m_ApplicationBookingStoreUserSettings == null) {
				    // ok - first check whether this is a persistent Object
					if (this.Identification() != Guid.Empty) {
						m_ApplicationBookingStoreUserSettings = this.Root().Factory.CreateApplicationBookingStoreUserSettings(this, IsReadOnly);
						m_ApplicationBookingStoreUserSettings.Init(WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper()+"'",!IsNew);
					}
				}
				return m_ApplicationBookingStoreUserSettings; 
			}
		}
		
 		/// <summary>
		/// Get the effective permissions from this object for the given AuthorizationObject
		/// </summary>
		public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf) {
			// A null user or group gives null, not an empty collection.
			if (userOrGroup == null) return null;
			
			// store the actions for the current project within a collection
			Permissions permission = (this.Root()).Factory.CreatePermissions(this, true);
			
			string filter;
			// load the list from the server
			using (DataTable dt = (this.Root()).Data.GetModelPermissions(this.Identification().ToString().ToUpper(), PermissionTypeID.ApplicationDataPermission.ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper(), whatIf)) {
				// init current permission object
				StringBuilder sbActionIDs = new StringBuilder();
				foreach (DataRow dr in dt.Rows) {
					// Each returned permission ID becomes one ID term, and the terms are joined
					// with " or ". For example, two rows give "<prefix>ID='A' or <prefix>ID='B'".
					string element = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper()+"'";
					if (sbActionIDs.Length>0) sbActionIDs.Append(" or ");
					sbActionIDs.Append(element);
				}
				
				filter =  sbActionIDs.ToString();
			}
			// If no rows come back, the filter would be empty and could match everything. "0=1" is
			// used instead so the collection ends up empty.
			if (filter.Length <=0) {
				filter = "0=1";
			}
			permission.Init(filter);
			
			return permission;
		}
		
		/// <summary>
		/// Get the effective permissions from this object for the given role
		/// </summary>
		public Permissions GetEffectivePermissions(ApplicationBookingStoreRole role, bool whatIf) {
			if (role == null) return null;
			// A role that belongs to a different booking store yields null.
			if (role.ApplicationBookingStore.Identification() != this.Identification()) return null;
		
			// store the actions for the current project within a collection
			Permissions permission = (this.Root()).Factory.CreatePermissions(this, true);
			
			string filter;
			// load the list from the server
			using (DataTable dt = (this.Root()).Data.GetModelRolePermissions(role.Identification().ToString().ToUpper(), PermissionTypeID.ApplicationDataPermission.ToString().ToUpper(), whatIf)) {
				// init current permission object
				StringBuilder sbActionIDs = new StringBuilder();
				foreach (DataRow dr in dt.Rows) {
					string element = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper()+"'";
					if (sbActionIDs.Length>0) sbActionIDs.Append(" or ");
					sbActionIDs.Append(element);
				}
				
				filter =  sbActionIDs.ToString();
			}
			if (filter.Length <=0) {
				filter = "0=1";
			}
			permission.Init(filter);
			
			return permission;
		}
		
 		/// <summary>
		/// Get the effective roles from this object for the given AuthorizationObject
		/// </summary>
		public ApplicationBookingStoreRoles GetEffectiveRoles(AuthorizationObject userOrGroup) {
			if (userOrGroup == null) return null;
			
			// store the roles for the current project within a collection
			ApplicationBookingStoreRoles roles = (this.Root()).Factory.CreateApplicationBookingStoreRoles(this, true);
			
			string filter;
			// load the list from the server
			using (DataTable dt = (this.Root()).Data.GetModelRoles(this.Identification().ToString().ToUpper(), userOrGroup.Identification().ToString().ToUpper())) {
				// init current role object
				StringBuilder sbRoleIDs = new StringBuilder();
				foreach (DataRow dr in dt.Rows) {
					// This throws if the column does not hold a GUID string. The IDs are joined
					// into one IN list, for example "<prefix>ID in ('A','B')".
					Guid id = new Guid(dr[MEMBER_ID].ToString());
					string element = "'" + id.ToString().ToUpper() + "'";
					if (sbRoleIDs.Length>0) sbRoleIDs.Append(",");
					sbRoleIDs.Append(element);
				}
				string roleIDs =  sbRoleIDs.ToString();
				if (roleIDs.Length > 0) {
					filter = WC_PREFIX + "ID in (" + roleIDs + ")";
				} else {
					// If no roles are found, "0=1" makes the result an empty collection rather
					// than every role.
					filter = "0=1";
				}
			}
			roles.Init(filter);
			
			return roles;
		}
		
 		/// <summary>
		/// Get an object with permissions for the given user (without roles)
		/// </summary>
		public  ApplicationBookingStoreUserPermissions  GetUserPermissions(AuthorizationObject user) {
			// The filter matches this store and the given user exactly. Only direct user
			// permissions are loaded; permissions reached through roles are not.
			if (user == null) return null;
		
			ApplicationBookingStoreUserPermissions up = (this.Root()).Factory.CreateApplicationBookingStoreUserPermissions(this, this.IsReadOnly);
			
			// where filter
			StringBuilder sb = new StringBuilder();
			sb.Append("(");
			sb.Append(WC_PREFIX);
			sb.Append("IDProjectOrModel");
			sb.Append("='");
			sb.Append(this.Identification().ToString().ToUpper());
			sb.Append("') and (");
			sb.Append(WC_PREFIX);
			sb.Append("IDAuthorizationObject");
			sb.Append("='");
			sb.Append(user.Identification().ToString().ToUpper());
			sb.Append("')");
			
			up.Init(sb.ToString());
			
			return up;
		}
		
 		/// <summary>
		/// Get the inherited Setting (according to the current user)
		/// </summary>
		public string GetInheritedSetting(Setting source) {
			if (source == null) return null;
			return this.Root().Data.GetModelSetting(this.Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
		}

 		/// <summary>
		/// Get the inherited Permission (according to the current user)
		/// </summary>
		public bool GetInheritedPermission(Permission source) {
			// A null permission counts as not granted.
			if (source == null) return false;
			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), source.Identification().ToString().ToUpper());
		}
		
 		/// <summary>
		/// Get the inherited Permission (according to the current user)
		/// </summary>
		public bool GetInheritedPermission(Guid permissionID) {
			return this.Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), permissionID.ToString().ToUpper());
		}
	#endregion

        /// <summary>
        /// Load all ApplicationBookingData for the current ApplicationBookingStore with a filter
        /// </summary>
        /// <param name="filters">a filter object on which search the collection</param>
        /// <returns>A new collection object, containing the information from the data store.</returns>
        public ApplicationBookingDatas SelectApplicationBookingDatas(SelectionFilters filters) {
            return SelectApplicationBookingDatas(filters, null);
        }

        /// <summary>
        /// Load all ApplicationBookingData for the current ApplicationBookingStore with a filter and a sorting
        /// </summary>
        /// <param name="filters">a filter object on which search the collection</param>
        /// <param name="orders">a sort object to sort the collection</param>
        /// <returns>A new collection object, containing the information from the data store.</returns>
        public ApplicationBookingDatas SelectApplicationBookingDatas(SelectionFilters filters,SelectionOrders orders) {
            // normal initializiation without filter and order
            if ((filters==null)&&(orders==null)) return ApplicationBookingDatas;

            ApplicationBookingDatas collection = (this.Root()).Factory.CreateApplicationBookingDatas(this, IsReadOnly);
        
			string filter = WC_PREFIX + "IDApplicationBookingStore='" + Identification().ToString().ToUpper() + "'";
			
			if (filters!=null) {
				string sf = filters.ToString();
				// An empty filter string is ignored, so only the store restriction applies.
				if (sf.Length>0)
					filter += " AND (" + sf + ")";
			}
			string order = string.Empty;
			if (orders!=null)
				order = orders.ToString();
			
            collection.Init(filter, order);
            return collection;
        }

        /// <summary>
        /// Load all ApplicationBookingLock for the current ApplicationBookingStore with a filter
        /// </summary>
        /// <param name="filters">a filter object on which search the collection</param>
        /// <returns>A new collection object, containing the information from the data store.</returns>
        public ApplicationBookingLocks SelectApplicationBookingLocks(SelectionFilters filters) {
            return SelectApplicationBookingLocks(filters, null);
        }

        /// <summary>
        /// Load all ApplicationBookingLock for the current ApplicationBookingStore with a filter and a sorting
        /// </summary>
        /// <param name="filters">a filter object on which search the collection</param>
        /// <param name="orders">a sort object to sort the collection</param>
        /// <returns>A new collection object, containing the information from the data store.</returns>
        public ApplicationBookingLocks SelectApplicationBookingLocks(SelectionFilters filters,SelectionOrders orders) {
            // normal initializiation without filter and order
            if ((filters==null)&&(orders==null)) return ApplicationBookingLocks;

            ApplicationBookingLocks collection = (this.Root()).Factory.CreateApplicationBookingLocks(this, IsReadOnly);
        
			string filter = WC_PREFIX + "IDApplicationBookingStore='" + Identification().ToString().ToUpper() + "'";
			
			if (filters!=null) {
				string sf = filters.ToString();
				if (sf.Length>0)
					filter += " AND (" + sf + ")";
			}
			string order = string.Empty;
			if (orders!=null)
				order = orders.ToString();
			
            collection.Init(filter, order);
            return collection;
        }

        /// <summary>
        /// Load all ApplicationActivityLog for the current ApplicationBookingStore with a filter
        /// </summary>
        /// <param name="filters">a filter object on which search the collection</param>
        /// <returns>A new collection object, containing the information from the data store.</returns>
        public ApplicationActivityLogs SelectApplicationActivityLogs(SelectionFilters filters) {
            return SelectApplicationActivityLogs(filters, null);
        }

        /// <summary>
        /// Load all ApplicationActivityLog for the current ApplicationBookingStore with a filter and a sorting
        /// </summary>
        /// <param name="filters">a filter object on which search the collection</param>
        /// <param name="orders">a sort object to sort the collection</param>
        /// <returns>A new collection object, containing the information from the data store.</returns>
        public ApplicationActivityLogs SelectApplicationActivityLogs(SelectionFilters filters,SelectionOrders orders) {
            // normal initializiation without filter and order
            if ((filters==null)&&(orders==null)) return ApplicationActivityLogs;

            // The collection is created without this store as parent, unlike the other Select
            // methods, although the filter still limits it to this store.
            ApplicationActivityLogs collection = (this.Root()).Factory.CreateApplicationActivityLogs(null, IsReadOnly);
        
			string filter = WC_PREFIX + "IDApplicationBookingStore='" + Identification().ToString().ToUpper() + "'";
			
			if (filters != null) {
                // The date converter is set before filters.ToString() because any date conditions
                // are rendered into SQL text by that call.
                SelectionFilter.SetDatabaseDateConverter(Root().GetDBDateConverter(), Root().GetDBDateFormat());
                string sf = filters.ToString();
				if (sf.Length > 0)
					filter += " AND (" + sf + ")";
			}
			string order = string.Empty;
			if (orders!=null)
				order = orders.ToString();
			
            collection.Init(filter, order);
            return collection;
        }

        #region Booking Numbers
        /// <summary>
        /// Get the next booking number for a booking of the given type, year, periods and scenario
        /// </summary>
        /// <param name="year">Year of the booking</param>
        /// <param name="bookingTypeEnum">Type of the booking</param>
        /// <param name="periods">Periods of the booking.</param>
        /// <param name="scenario">Scenario of the booking</param>
        /// <returns>The next booking number (MaxBookingNumber + 1)</returns>
        public int GetNextBookingNumber(int year, EApplicationBookingType bookingTypeEnum, string periods, string scenario) {
            Guid bookingType = Guid.Empty;
            Type genericEnumType = bookingTypeEnum.GetType();

            // The booking type GUID comes from the EnumMetaIdentificationAttribute on the enum
            // member. If the member or the attribute is missing, Guid.Empty is passed on. If there
            // are several such attributes, the last one wins.
            System.Reflection.FieldInfo fieldInfo = genericEnumType.GetField(bookingTypeEnum.ToString(),
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fieldInfo != null) {
                object[] attribs = fieldInfo.GetCustomAttributes(false);
                foreach (object attribute in attribs)
                    if (attribute.GetType() == typeof (EnumMetaIdentificationAttribute))
                        bookingType = new Guid(((EnumMetaIdentificationAttribute) attribute).ID);
            }

            return GetNextBookingNumber(year, bookingType, periods, scenario);
        }

        /// <summary>
        /// Set the next booking number for a booking of the given type, year, periods and scenario
        /// </summary>
        /// <param name="year">Year of the booking</param>
        /// <param name="bookingTypeEnum">Type of the booking</param>
        /// <param name="periods">Periods of the booking.</param>
        /// <param name="scenario">Scenario of the booking</param>
        /// <param name="value">The next booking number (MaxBookingNumber + 1)</param>
        public void SetNextBookingNumber(int year, EApplicationBookingType bookingTypeEnum, string periods, string scenario, int value) {
            Guid bookingType = Guid.Empty;
            Type genericEnumType = bookingTypeEnum.GetType();

            // The attribute lookup is the same as in GetNextBookingNumber, so a type maps to the
            // same GUID for reading and for writing the counter.
            System.Reflection.FieldInfo fieldInfo = genericEnumType.GetField(bookingTypeEnum.ToString(),
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            if (fieldInfo != null) {
                object[] attribs = fieldInfo.GetCustomAttributes(false);
                foreach (object attribute in attribs)
                    if (attribute.GetType() == typeof (EnumMetaIdentificationAttribute))
                        bookingType = new Guid(((EnumMetaIdentificationAttribute) attribute).ID);
            }

            SetNextBookingNumber(year, bookingType, periods, scenario, value);
        }

        /// <summary>
        /// Get the next booking number for a booking of the given type, year, periods and scenario
        /// </summary>
        /// <param name="year">Year of the booking</param>
        /// <param name="bookingType">Type of the booking</param>
        /// <param name="periods">Periods of the booking.</param>
        /// <param name="scenario">Scenario of the booking</param>
        /// <returns>The next booking number (MaxBookingNumber + 1)</returns>
        public int GetNextBookingNumber(int year, Guid bookingType, string periods, string scenario) {
            // The counter is kept in the data layer for each store, year, type, period and
            // scenario, and this method only forwards to it.
            return Root().Data.GetNextBookingNumber(ID, year, bookingType, periods, scenario);
        }

        /// <summary>
        /// Set the next booking number for a booking of the given type, year, periods and scenario
        /// </summary>
        /// <param name="year">Year of the booking</param>
        /// <param name="bookingType">Type of the booking</param>
        /// <param name="periods">Periods of the booking.</param>
        /// <param name="scenario">Scenario of the booking</param>
        /// <param name="value">The next booking number (MaxBookingNumber + 1)</param>
        public void SetNextBookingNumber(int year, Guid bookingType, string periods, string scenario, int value) {
            Root().Data.SetNextBookingNumber(ID, year, bookingType, periods, scenario, value);
        }

        #endregion

        #region Lazy Cached Methods

        /// <summary>
        /// Gets all booking datas of this booking store
        /// </summary>
        /// <returns></returns>
        public List<Guid> GetBookingDataIDs() {
			List<Guid> list = new List<Guid>();
			
			// DISTINCT makes sure each booking data ID appears only once in the list, even if it
			// has several rows.
			string sql = string.Format("SELECT DISTINCT IDBookingData FROM aBookingData WHERE IDBookingStore = '{0}'", ID.ToString().ToUpper());
		    using (DataTable dt = ((ISqlExec)Root().Data).Execute(sql)) {
		    	if (dt != null) {
		    		for (int i = 0; i < dt.Rows.Count; i++) {
		    			// A null result table gives an empty list rather than an error.
		    			Guid bookingDataID = DWConvertion.ToGuid(dt.Rows[i][0]);
		    			list.Add(bookingDataID);
		    		}
		    	}
		    }
	        
			return list;
		}

		/// <summary>
		/// Gets the maximum journal number from the data store.
		/// </summary>
		/// <param name="counter"> The ConsolidationJournalNumberCounter counter</param>
		/// <param name="excludeSimulationJournals">Flag indicates if simulation journals should be excluded from the search.</param>
		/// <returns> An integer number of the max journal number found. </returns>
		public Int32 GetMaxJournalNumber(ConsolidationJournalNumberCounter counter, Boolean excludeSimulationJournals)
		{
			StringBuilder sb = new StringBuilder();
			
			// Unlike the other queries here, this one is not limited to this store's
			// IDBookingStore.
			sb.Append("SELECT MAX(BookingNumber) AS MAXNUMBER from aBookingData #NOLOCKHINT#");
			// Period and scenario only narrow the search when they are non-empty. Single quotes
			// are doubled so the values stay inside their SQL string literals.
			sb.Append(" WHERE (IDBookingType = '" + counter.JournalType.ToString().ToUpperInvariant() + "')");
			sb.Append(" AND (YearInfo = " + counter.Year + ")");
			
			if (!String.IsNullOrEmpty(counter.Period))
				sb.Append(" AND (Period = '" + counter.Period.Replace("'", "''") + "')");

			if (!String.IsNullOrEmpty(counter.Scenario))
				sb.Append(" AND (Scenario = '" + counter.Scenario.Replace("'", "''") + "')");

			if (excludeSimulationJournals)
				sb.Append(" AND (Simulation = 0)");

			using (DataTable dt = ((ISqlExec)Root().Data).Execute(sb.ToString()))
			{
				if (dt != null && dt.Rows.Count > 0)
				{
					if (dt.Rows.Count == 1)
					{
						// MAX over no matching rows yields one NULL row, which is reported as 0.
						// The next number is then 1.
						if (dt.Rows[0].IsNull(0)) return 0;
						// This cast assumes the column comes back as Int32; any other numeric type
						// throws.
						return (int) dt.Rows[0][0];
					}

					// An aggregate without GROUP BY returns exactly one row, so more than one row
					// is treated as a data error.
					throw new DWCoreException("GetMaxJournalNumber retrieved unexpected data from database. Please contact the support!");
				}
				
				return 0;
			}
		}

		/// <summary>
		/// Gets all booking categories.
		/// </summary>
		/// <returns> All booking categories. </returns>
		public List<String> GetBookingCategories()
		{
			// The result is ordered by category and covers the data of all stores.
			using (DataTable dt = ((ISqlExec)Root().Data).Execute("SELECT DISTINCT Category FROM aBookingData #NOLOCKHINT# ORDER BY Category"))
			{
			    if (dt != null)
				{
				    // OfType<String> drops DBNull categories, so a null category never shows up in
				    // the list.
				    return dt.Rows.Cast<DataRow>().Select(r => r.ItemArray[0]).OfType<String>().ToList();
				}

			    return new List<String>();
			}
		}

		/// <summary>
		/// Gets all journal counters.
		/// </summary>
		/// <returns> All journal counters. </returns>
		public List<ConsolidationJournalNumberCounter> GetJournalCounters()
		{
			List<ConsolidationJournalNumberCounter> counters = new List<ConsolidationJournalNumberCounter>();
			// This reads the counters of all stores, not only this one.
			using (DataTable dt = ((ISqlExec)Root().Data).Execute("SELECT IDBookingType, YearInfo, Period, Scenario, LastBookingNumber FROM aBookingNumber#NOLOCKHINT#"))
			{
				if (dt != null )
				{
					foreach (DataRow dr in dt.Rows)
					{
						Guid type = DWConvertion.ToGuid(dr.ItemArray[0]);
						Int32 year = Convert.ToInt32(dr.ItemArray[1]);
						// These casts throw if Period or Scenario is DBNull, so the counter rows
						// are expected to have both filled.
						String period = (String) dr.ItemArray[2];
						String scenario = (String) dr.ItemArray[3];
						Int32 lastBookingNumber = Convert.ToInt32(dr.ItemArray[4]);
						counters.Add(new ConsolidationJournalNumberCounter(type, year, period, scenario, lastBookingNumber));
					}
				}
			}
			return counters;
		}
        #endregion

        #region Model Manipulation

        /// <summary>
        /// Removes the booking data of this store and the accounting rows hanging off it, all in
        /// one database transaction. It returns true on success; on failure it throws instead of
        /// returning a value.
        /// </summary>
        public bool DeleteAllBookingDatas() {
		    ((AlnoLix.ServerAPI.Database.IDbTransaction)Root().Data).BeginTransaction();
            try {
                // delete signature data
                string sql = "DELETE FROM aAccountingX WHERE ID IN (SELECT ID FROM aAccounting WHERE IDBookingData IN( SELECT IDBookingData FROM aBookingData WHERE IDBookingStore='{0}'))";
                sql = string.Format(sql, ID.ToString().ToUpper());
                ((ISqlExec)Root().Data).ExecuteNonQuery(sql);
                // This removes every aAccounting row that no longer has an aAccountingX row. That
                // covers all stores, not only this one, so rows left unpaired by earlier work are
                // swept out as well.
                sql = "DELETE FROM aAccounting WHERE ID NOT IN (SELECT ID FROM aAccountingX)";
                ((ISqlExec)Root().Data).ExecuteNonQuery(sql);

                // This runs after the aAccounting cleanup so that aAccountingO rows pointing at
                // the accounting rows just removed are caught as orphans too.
                sql = "DELETE FROM aAccountingO WHERE IDAccounting NOT IN (SELECT IDAccounting FROM aAccounting)";
                ((ISqlExec)Root().Data).ExecuteNonQuery(sql);

                // delete from aBookingData
                sql = string.Format("DELETE FROM aBookingData WHERE IDBookingStore='{0}'", ID.ToString().ToUpper());
                ((ISqlExec)Root().Data).ExecuteNonQuery(sql);
                // also delete orphaned object aliases, which are no longer needed
                sql = "DELETE FROM aBookingDataO WHERE IDBookingData NOT IN (SELECT IDBookingData FROM aBookingData)";
                ((ISqlExec)Root().Data).ExecuteNonQuery(sql);
                
                // The commit happens only after all five deletes succeed. If any statement throws,
                // the catch rolls the whole batch back and rethrows, so the method never returns
                // false.
                Root().Data.CommitTransaction();
            }
            catch (Exception) {
                Root().Data.RollbackTransaction();
                throw;
            }
            return true;
        }

		/// <summary>
		/// Resets the booking number counters of this store by deleting its aBookingNumber rows.
		/// This does not run inside a transaction and does not touch aBookingData.
		/// </summary>
		public void DeleteAllBookingNumbers() {
			string sql = "DELETE FROM aBookingNumber WHERE IDBookingStore = '{0}'";
			sql = string.Format(sql, ID.ToString().ToUpperInvariant());

			((ISqlExec)Root().Data).ExecuteNonQuery(sql);
		}

		/// <summary>
		/// Deletes every activity log row of this store straight in the database. A loaded
		/// ApplicationActivityLogs collection is not refreshed by this.
		/// </summary>
		public void ClearActivityLog() {
			string sql = "DELETE FROM aActivityLog WHERE IDBookingStore = '{0}'";
			sql = string.Format(sql, ID.ToString().ToUpperInvariant());

			((ISqlExec)Root().Data).ExecuteNonQuery(sql);
		}

        #endregion

    }
}
