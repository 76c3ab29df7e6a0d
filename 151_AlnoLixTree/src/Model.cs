/*
 * Maps one database row (ID, IDProject, Name, Description, IDDefaultTarget) to a Model object. It
 * also owns 21 child collections, each created on first access and filtered by this model's ID.
 * RefreshMember copies a DataRow into the fields, and UpdateMember writes them back into an object
 * array by column position. RefreshCollections, FreeUnchangedLazyProperties, Clear and
 * UpdateWithChildCollections act only on child collections that are already created, so they never
 * load one. Public setters call OnAccess when Root().AllowSetterToRefreshMember is set, store the
 * value only if CanChange(true) succeeds, then call SetChanged. The security methods ask
 * Root().Data for matching IDs, turn them into a where-clause string, and Init a new collection
 * with it.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree{
	/// <summary>
	/// Summary description for a Model object.
	/// </summary>
	public class Model : DataObjectBase
	{
		internal const string CLASSNAME = "Model";
		internal const string OBJECT_TYPE = "Model";
		/// <summary>
		/// Returned by IsSsoMember, so this object never reports itself as an SSO member.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = false;

		// base members:
		internal const string MEMBER_ID = "ID";

		/// <summary>
		/// Each MEMBER_ constant is both the DataRow/DataTable column name read and written below
		/// and the value returned by the matching static Property_ getter.
		/// </summary>
		internal const string MEMBER_IDPROJECT = "IDProject";

		internal const string MEMBER_NAME = "Name";

		internal const string MEMBER_DESCRIPTION = "Description";

		internal const string MEMBER_IDDEFAULTTARGET = "IDDefaultTarget";

		/// <summary>
		/// Created only by the Properties getter. UpdateProperties skips it while it is still null,
		/// so properties that were never touched are never written.
		/// </summary>
		private Properties m_Properties;
		private System.Guid m_ID = System.Guid.Empty;
		private System.Guid m_IDProject = System.Guid.Empty;
		private string m_Name = string.Empty;
		/// <summary>
		/// Null here stands for a database NULL. RefreshMember maps DBNull to null, and the setter
		/// accepts null as well.
		/// </summary>
		private string m_Description = null;
		/// <summary>
		/// Guid.Empty means no default target. UpdateMember writes DBNull for it, and the
		/// DefaultTarget getter returns null for it.
		/// </summary>
		private System.Guid m_IDDefaultTarget = System.Guid.Empty;
		/// <summary>
		/// The child collection fields stay null until their getters build them. Clear sets them
		/// all back to null, so the next access reloads from the database.
		/// </summary>
		private ModelDimensions m_ModelDimensions;
		private ModelAttributeTables m_ModelAttributeTables;
		private ModelParameterFiles m_ModelParameterFiles;
		private ModelDocumentationWords m_ModelDocumentationWords;
		private ModelScripts m_ModelScripts;
		private ModelCubes m_ModelCubes;
		private ModelViews m_ModelViews;
		private ModelAttributes m_ModelAttributes;
		private ModelRuleGroups m_ModelRuleGroups;
		private ModelTables m_ModelTables;
		private ModelDocumentationExcels m_ModelDocumentationExcels;
		private ModelRules m_ModelRules;
		private ModelSQLLists m_ModelSQLLists;
		private ModelStoredProcedures m_ModelStoredProcedures;
		private ModelApplicationViews m_ModelApplicationViews;
		private ModelReplications m_ModelReplications;
		private ModelReplicationVariableSets m_ModelReplicationVariableSets;
		private ModelUserPermissions m_ModelUserPermissions;
		private ModelRoles m_ModelRoles;
		private ModelPreferredRoles m_ModelPreferredRoles;
		private ModelUserSettings m_ModelUserSettings;
	
		/// <summary>
		/// The static Property_ getters let callers name a column without reaching the internal
		/// constants.
		/// </summary>
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		public static string Property_IDProject
		{
			get { return MEMBER_IDPROJECT; }
		}
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		public static string Property_IDDefaultTarget
		{
			get { return MEMBER_IDDEFAULTTARGET; }
		}

		/// <summary>
		/// Builds a new StringCollection on each call, listing the five columns in the same order
		/// as the constants above.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new StringCollection() {MEMBER_ID , MEMBER_IDPROJECT , MEMBER_NAME , MEMBER_DESCRIPTION , MEMBER_IDDEFAULTTARGET };
		}

		/// <summary>
		///  Constructor 
		/// </summary>
		protected internal Model (DataCollectionBase Parent, bool ReadOnly) : base(Parent,ReadOnly) {}

 		/// <summary>
		/// The unique object identificator 
		/// </summary>
        public override System.Guid Identification()
		{
			// Returns the field directly, without OnAccess, so reading the ID never triggers a
			// refresh.
			return m_ID;
		}
		/// <summary>
		/// Writes m_ID without CanChange or SetChanged, so changing the identity does not mark the
		/// object as modified.
		/// </summary>
		internal override void Identification (System.Guid ID) 
		{
			m_ID = ID;
		}

		/// <summary>
		/// The unique database identificator column name
		/// </summary>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		/// Is this object based on a SSO object.
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}
		
		internal override bool MultipleParentType()
		{
			return true;
		}


		/// <summary>
		/// Return the name of this object. This can be overrided by inherited classes.
		/// </summary>
		public override string IdentificationName()
		{
			// OnAccess runs before the field is read, the same as in the other public getters, so
			// the returned name reflects whatever OnAccess refreshes.
			OnAccess();
			return m_Name;
		}

		// Retrieves the OBJECT_TYPE constant
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}


		protected override void UpdateProperties()
		{
			// Null when the Properties getter was never used, in which case there is nothing to
			// save.
			if(m_Properties != null)
			{
				m_Properties.Update();
			}
		}


		protected override void RefreshCollections()
		{
			// A model with an empty ID has no child rows to reload, so refreshing stops here.
			// After this check, only collections already created are refreshed; none is created
			// just to refresh it.
			if(this.ID == System.Guid.Empty)
				return;
			if(m_ModelDimensions != null)
			{
				m_ModelDimensions.ForceRefresh();
			}

			if(m_ModelAttributeTables != null)
			{
				m_ModelAttributeTables.ForceRefresh();
			}

			if(m_ModelParameterFiles != null)
			{
				m_ModelParameterFiles.ForceRefresh();
			}

			if(m_ModelDocumentationWords != null)
			{
				m_ModelDocumentationWords.ForceRefresh();
			}

			if(m_ModelScripts != null)
			{
				m_ModelScripts.ForceRefresh();
			}

			if(m_ModelCubes != null)
			{
				m_ModelCubes.ForceRefresh();
			}

			if(m_ModelViews != null)
			{
				m_ModelViews.ForceRefresh();
			}

			if(m_ModelAttributes != null)
			{
				m_ModelAttributes.ForceRefresh();
			}

			if(m_ModelRuleGroups != null)
			{
				m_ModelRuleGroups.ForceRefresh();
			}

			if(m_ModelTables != null)
			{
				m_ModelTables.ForceRefresh();
			}

			if(m_ModelDocumentationExcels != null)
			{
				m_ModelDocumentationExcels.ForceRefresh();
			}

			if(m_ModelRules != null)
			{
				m_ModelRules.ForceRefresh();
			}

			if(m_ModelSQLLists != null)
			{
				m_ModelSQLLists.ForceRefresh();
			}

			if(m_ModelStoredProcedures != null)
			{
				m_ModelStoredProcedures.ForceRefresh();
			}

			if(m_ModelApplicationViews != null)
			{
				m_ModelApplicationViews.ForceRefresh();
			}

			if(m_ModelReplications != null)
			{
				m_ModelReplications.ForceRefresh();
			}

			if(m_ModelReplicationVariableSets != null)
			{
				m_ModelReplicationVariableSets.ForceRefresh();
			}

			if(m_ModelUserPermissions != null)
			{
				m_ModelUserPermissions.ForceRefresh();
			}

			if(m_ModelRoles != null)
			{
				m_ModelRoles.ForceRefresh();
			}

			if(m_ModelPreferredRoles != null)
			{
				m_ModelPreferredRoles.ForceRefresh();
			}

			if(m_ModelUserSettings != null)
			{
				m_ModelUserSettings.ForceRefresh();
			}
		}




		/// <summary>Override the convertion of the name e.g. to avoid reserved keywords or to avoid only numbers as name.</summary>
		/// <returns>Whether the object name support only to have only unique names.</returns>
		protected override bool MakeNameUnique() 
		{
			// Returns false, so the base class is told this model's names need not be unique.
			return false;
		}


		/// <summary>
		/// Clean the member variables and reset its status flags
		/// to the original state.
		/// </summary>
		protected internal override void Clear()
		{
			// The base is cleared first, then every member except m_ID is reset. The child
			// collections go back to null, so their getters rebuild them with a fresh filter.
			base.Clear();   // clean up everything from base
			m_IDProject = System.Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			m_IDDefaultTarget = System.Guid.Empty;
			m_ModelDimensions = null;
			m_ModelAttributeTables = null;
			m_ModelParameterFiles = null;
			m_ModelDocumentationWords = null;
			m_ModelScripts = null;
			m_ModelCubes = null;
			m_ModelViews = null;
			m_ModelAttributes = null;
			m_ModelRuleGroups = null;
			m_ModelTables = null;
			m_ModelDocumentationExcels = null;
			m_ModelRules = null;
			m_ModelSQLLists = null;
			m_ModelStoredProcedures = null;
			m_ModelApplicationViews = null;
			m_ModelReplications = null;
			m_ModelReplicationVariableSets = null;
			m_ModelUserPermissions = null;
			m_ModelRoles = null;
			m_ModelPreferredRoles = null;
			m_ModelUserSettings = null;
		}



		/// <summary>
		/// Supports lazy load.
		/// </summary>
		internal override bool SupportLazyLoading()
		{
			// Returns false, so the base class treats this object as fully loaded; LoadLazy below
			// loads nothing.
			return false;
		}


		/// <summary>
		/// Everyting needed for setting all members according to current
		/// database information.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// The ID columns are turned into strings and parsed by DWConvertion.ToGuid rather than
			// cast, so the column may hold any value whose text form parses.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());

			// Direct cast with no DBNull check: the Name column must be non-null, or the cast
			// throws InvalidCastException.
			m_Name = (string)(dr[MEMBER_NAME]);

			// Description and IDDefaultTarget are nullable columns. DBNull becomes null and
			// Guid.Empty respectively, the same sentinels UpdateMember turns back into the stored
			// values.
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)(dr[MEMBER_DESCRIPTION]);
			else
				m_Description = null;

			if (!(dr[MEMBER_IDDEFAULTTARGET] is System.DBNull))
				m_IDDefaultTarget = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDDEFAULTTARGET].ToString());
			else
				m_IDDefaultTarget = System.Guid.Empty;


		}



		/// <summary>
		/// Each value is placed at dt.Columns.IndexOf(column). The array layout follows the table's
		/// column order, not the order in DataMembers, so all five columns must exist in dt.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;

			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;

			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;

			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;

			// Empty Guid goes back to the database as NULL, matching the DBNull handling in
			// RefreshMember.
			if(m_IDDefaultTarget == System.Guid.Empty)
				arr[dt.Columns.IndexOf(MEMBER_IDDEFAULTTARGET)] = System.DBNull.Value;
			else
				arr[dt.Columns.IndexOf(MEMBER_IDDEFAULTTARGET)] = m_IDDefaultTarget;



		}

		protected override void UpdateMemberFinished()
		{
		}


#region Lazy Loading
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Only evaluates IsValid and discards the result; no member is loaded here.
			bool notused = IsValid;
		}


		/// <summary>Set all none modified lazy load members to null. This is to avoid lazy load of non used members.</summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only a recursive call reaches into the children; a non-recursive call does nothing
			// for this model. Each created child collection is asked to unload its own lazy
			// properties, passing recursive on.
			if(recursive)
			{
				if (m_ModelDimensions != null)
				{
					m_ModelDimensions.UnloadLazyProperties(recursive);
				}

				if (m_ModelAttributeTables != null)
				{
					m_ModelAttributeTables.UnloadLazyProperties(recursive);
				}

				if (m_ModelParameterFiles != null)
				{
					m_ModelParameterFiles.UnloadLazyProperties(recursive);
				}

				if (m_ModelDocumentationWords != null)
				{
					m_ModelDocumentationWords.UnloadLazyProperties(recursive);
				}

				if (m_ModelScripts != null)
				{
					m_ModelScripts.UnloadLazyProperties(recursive);
				}

				if (m_ModelCubes != null)
				{
					m_ModelCubes.UnloadLazyProperties(recursive);
				}

				if (m_ModelViews != null)
				{
					m_ModelViews.UnloadLazyProperties(recursive);
				}

				if (m_ModelAttributes != null)
				{
					m_ModelAttributes.UnloadLazyProperties(recursive);
				}

				if (m_ModelRuleGroups != null)
				{
					m_ModelRuleGroups.UnloadLazyProperties(recursive);
				}

				if (m_ModelTables != null)
				{
					m_ModelTables.UnloadLazyProperties(recursive);
				}

				if (m_ModelDocumentationExcels != null)
				{
					m_ModelDocumentationExcels.UnloadLazyProperties(recursive);
				}

				if (m_ModelRules != null)
				{
					m_ModelRules.UnloadLazyProperties(recursive);
				}

				if (m_ModelSQLLists != null)
				{
					m_ModelSQLLists.UnloadLazyProperties(recursive);
				}

				if (m_ModelStoredProcedures != null)
				{
					m_ModelStoredProcedures.UnloadLazyProperties(recursive);
				}

				if (m_ModelApplicationViews != null)
				{
					m_ModelApplicationViews.UnloadLazyProperties(recursive);
				}

				if (m_ModelReplications != null)
				{
					m_ModelReplications.UnloadLazyProperties(recursive);
				}

				if (m_ModelReplicationVariableSets != null)
				{
					m_ModelReplicationVariableSets.UnloadLazyProperties(recursive);
				}

				if (m_ModelUserPermissions != null)
				{
					m_ModelUserPermissions.UnloadLazyProperties(recursive);
				}

				if (m_ModelRoles != null)
				{
					m_ModelRoles.UnloadLazyProperties(recursive);
				}

				if (m_ModelPreferredRoles != null)
				{
					m_ModelPreferredRoles.UnloadLazyProperties(recursive);
				}

				if (m_ModelUserSettings != null)
				{
					m_ModelUserSettings.UnloadLazyProperties(recursive);
				}
			}


		}
#endregion


		/// <summary>Update this object together with all changed child collections</summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object is skipped entirely and the method still returns true at the end.
			if (this.IsValid)
			{
				// This object is written only when it is checked out or new. If that write fails,
				// no child collection is saved.
				if (this.IsCheckedout || this.IsNew)
				{
					if(Update(throwException) == false)
					{
						return false;
					}
				}

				// Child collections are saved in this fixed order: roles, preferred roles, cubes,
				// SQL lists, and so on down to the Excel documentation. The first UpdateChilds
				// that returns false stops the sequence, so later collections stay unsaved.
				if (recursive && m_ModelRoles != null)
				{
					if(m_ModelRoles.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelPreferredRoles != null)
				{
					if(m_ModelPreferredRoles.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelCubes != null)
				{
					if(m_ModelCubes.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelSQLLists != null)
				{
					if(m_ModelSQLLists.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelDocumentationWords != null)
				{
					if(m_ModelDocumentationWords.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelStoredProcedures != null)
				{
					if(m_ModelStoredProcedures.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelReplicationVariableSets != null)
				{
					if(m_ModelReplicationVariableSets.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelRules != null)
				{
					if(m_ModelRules.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelDimensions != null)
				{
					if(m_ModelDimensions.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelApplicationViews != null)
				{
					if(m_ModelApplicationViews.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelRuleGroups != null)
				{
					if(m_ModelRuleGroups.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelAttributes != null)
				{
					if(m_ModelAttributes.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelAttributeTables != null)
				{
					if(m_ModelAttributeTables.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelUserSettings != null)
				{
					if(m_ModelUserSettings.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelReplications != null)
				{
					if(m_ModelReplications.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelUserPermissions != null)
				{
					if(m_ModelUserPermissions.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelParameterFiles != null)
				{
					if(m_ModelParameterFiles.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelScripts != null)
				{
					if(m_ModelScripts.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelTables != null)
				{
					if(m_ModelTables.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelViews != null)
				{
					if(m_ModelViews.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

				if (recursive && m_ModelDocumentationExcels != null)
				{
					if(m_ModelDocumentationExcels.UpdateChilds(recursive, throwException) == false)
					{
						return false;
					}
				}

			}
			// Reached when the object is invalid or every attempted update succeeded.
			return true;
		}



		public ModelHistories History
		{
			get
			{
				// No field caches this collection, so each read of History asks the factory for a
				// new one.
				ModelHistories iListMemberCollection 
					= Root().Factory.CreateModelHistories(Root(), this);
				return iListMemberCollection;
			}
		}

		/// <summary>
		/// User defined properties.
		/// </summary>
		public Properties Properties
		{
			get
			{
				// Built once, then bound to this model by Init(this) before first use.
				if(m_Properties == null)
				{
					m_Properties = new Properties(this.Root());
					m_Properties.Init(this);
				}

				return m_Properties;
			}
		}

		#region General get and set methods for each member in the object

		public System.Guid ID { get { return m_ID; } }

		/// <summary>
		/// OnAccess runs first, then m_Parent is cast to Models.
		/// </summary>
		public Models Parent { get { OnAccess(); return (Models)m_Parent; } }

		public System.Guid IDProject 
		{ 
			get 
			{ 
				OnAccess();
				return m_IDProject; 
			}
			set
			{
				// The setter pattern shared by the editable members: refresh only if the root
				// allows it, and store plus SetChanged only if CanChange(true) succeeds. A refused
				// change is dropped without error.
				if(Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true)) 
				{
					m_IDProject = value; 
					SetChanged();
				}
			} 
		}
		public Project Project
		{ 
			get
			{
				OnAccess();
				// Resolution order: the root's object cache first, then a one-row query by ID. For
				// example, a cached Project with this ID is returned without any database call.
				if ( m_IDProject != System.Guid.Empty ) 
				{
					ITreeBase iMemberWithID = Root().Cache.GetObject(m_IDProject);
					if(iMemberWithID is Project)
						return (Project)iMemberWithID;
					Projects iCollection = Root().Factory.CreateProjects(null, IsReadOnly);
					// The Guid text is upper-cased before being placed in the filter, giving
					// WC_PREFIX + "ID='<UPPER-CASE GUID>'". The same form is used for every ID
					// filter in this class.
					iCollection.Init(WC_PREFIX + "ID='" + m_IDProject.ToString().ToUpper() + "'");
					// The collection indexer looks up by Guid the single object the filter
					// selected.
					return iCollection[m_IDProject];
				}
				// An empty project ID yields null without touching the cache.
				return null;	
			}
		}


		public string Name 
		{ 
			get 
			{ 
				OnAccess();
				return m_Name; 
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true)) 
				{
					m_Name = value; SetChanged();
				}
			} 
		}


		public string Description 
		{ 
			get 
			{ 
				OnAccess();
				return m_Description; 
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true)) 
				{
					m_Description = value; SetChanged();
				}
			} 
		}


		/// <summary>
		/// Skips OnAccess, CanChange and SetChanged in both directions, so setting it through here
		/// does not mark the model as changed. The DefaultTarget setter does.
		/// </summary>
		public System.Guid DefaultTargetID
		{
			get 
			{ 
				return m_IDDefaultTarget;
			}
			internal set
			{
				m_IDDefaultTarget = value;
			}
		}


		/// <summary>Get/Set the default target data source for this model.</summary>
		public ProjectDataSource DefaultTarget
		{ 
			get
			{
				OnAccess();
				// Same cache-then-query lookup as Project, against ProjectDataSources.
				if( (m_IDDefaultTarget != System.Guid.Empty) )
				{
					ITreeBase iMemberWithID = Root().Cache.GetObject(m_IDDefaultTarget);
					if(iMemberWithID is ProjectDataSource)
						return (ProjectDataSource)iMemberWithID;
					ProjectDataSources iCollection = Root().Factory.CreateProjectDataSources(null, IsReadOnly);
					iCollection.Init(WC_PREFIX + "ID='" + m_IDDefaultTarget.ToString().ToUpper() + "'");
					return iCollection[m_IDDefaultTarget];
				}
				return null;	
			}
			set
			{
				if(Root().AllowSetterToRefreshMember)
					OnAccess();

				if (CanChange(true)) 
				{
					if (value != null)
					{
						// Only a data source under the same root is accepted. A source from
						// another root, or null, clears the target to Guid.Empty.
						if (Root() == value.Root())
						{
							m_IDDefaultTarget = value.Identification();
						}
						else
						{
							m_IDDefaultTarget = System.Guid.Empty;					
						}
					}
					else
					{
						m_IDDefaultTarget = System.Guid.Empty;					
					}
					// Reached in all three branches, so even a rejected source marks the model as
					// changed (with the target cleared).
					SetChanged();
				}
			} 
		}




		/// <summary>
		///  The model dimensions in the model
		/// </summary>
		public ModelDimensions ModelDimensions
		{
			get
			{
				// Every child getter follows this shape. Nothing is created while the model has no
				// ID, and the getter returns null. Otherwise the collection is built once with a
				// filter on IDModel, passing !IsNew to Init.
				if(m_ModelDimensions == null && Identification() != System.Guid.Empty)
				{
					m_ModelDimensions = Root().Factory.CreateModelDimensions(this , IsReadOnly );
					m_ModelDimensions.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelDimensions;
			}
		}
		/// <summary>
		///  The attribute tables in the model
		/// </summary>
		public ModelAttributeTables ModelAttributeTables
		{
			get
			{
				if(m_ModelAttributeTables == null && Identification() != System.Guid.Empty)
				{
					m_ModelAttributeTables = Root().Factory.CreateModelAttributeTables(this , IsReadOnly );
					m_ModelAttributeTables.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelAttributeTables;
			}
		}
		/// <summary>
		///  The parameter files in the model, or in the application view of the model
		/// </summary>
		public ModelParameterFiles ModelParameterFiles
		{
			get
			{
				if(m_ModelParameterFiles == null && Identification() != System.Guid.Empty)
				{
					m_ModelParameterFiles = Root().Factory.CreateModelParameterFiles(this , IsReadOnly );
					m_ModelParameterFiles.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelParameterFiles;
			}
		}
		/// <summary>
		///  Documentation texts from system report and called word templates, especially the DW system documentation
		/// </summary>
		public ModelDocumentationWords ModelDocumentationWords
		{
			get
			{
				if(m_ModelDocumentationWords == null && Identification() != System.Guid.Empty)
				{
					m_ModelDocumentationWords = Root().Factory.CreateModelDocumentationWords(this , IsReadOnly );
					m_ModelDocumentationWords.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelDocumentationWords;
			}
		}
		/// <summary>
		///  The script used in the model
		/// </summary>
		public ModelScripts ModelScripts
		{
			get
			{
				if(m_ModelScripts == null && Identification() != System.Guid.Empty)
				{
					m_ModelScripts = Root().Factory.CreateModelScripts(this , IsReadOnly );
					m_ModelScripts.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelScripts;
			}
		}
		/// <summary>
		///  The cubes in the model
		/// </summary>
		public ModelCubes ModelCubes
		{
			get
			{
				if(m_ModelCubes == null && Identification() != System.Guid.Empty)
				{
					m_ModelCubes = Root().Factory.CreateModelCubes(this , IsReadOnly );
					m_ModelCubes.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelCubes;
			}
		}
		/// <summary>
		///  The stored cube views in the model
		/// </summary>
		public ModelViews ModelViews
		{
			get
			{
				if(m_ModelViews == null && Identification() != System.Guid.Empty)
				{
					m_ModelViews = Root().Factory.CreateModelViews(this , IsReadOnly );
					m_ModelViews.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelViews;
			}
		}
		/// <summary>
		///  The data base table/columns in the model, used as cube view filters
		/// </summary>
		public ModelAttributes ModelAttributes
		{
			get
			{
				if(m_ModelAttributes == null && Identification() != System.Guid.Empty)
				{
					m_ModelAttributes = Root().Factory.CreateModelAttributes(this , IsReadOnly );
					m_ModelAttributes.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelAttributes;
			}
		}
		/// <summary>
		///  The rule groups in the model
		/// </summary>
		public ModelRuleGroups ModelRuleGroups
		{
			get
			{
				if(m_ModelRuleGroups == null && Identification() != System.Guid.Empty)
				{
					m_ModelRuleGroups = Root().Factory.CreateModelRuleGroups(this , IsReadOnly );
					m_ModelRuleGroups.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelRuleGroups;
			}
		}
		/// <summary>
		///  The PowerDimensions database tables in the model
		/// </summary>
		public ModelTables ModelTables
		{
			get
			{
				if(m_ModelTables == null && Identification() != System.Guid.Empty)
				{
					m_ModelTables = Root().Factory.CreateModelTables(this , IsReadOnly );
					m_ModelTables.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelTables;
			}
		}
		/// <summary>
		///  Documentation texts from system report and called Excel templates, especially the DW system documentation
		/// </summary>
		public ModelDocumentationExcels ModelDocumentationExcels
		{
			get
			{
				if(m_ModelDocumentationExcels == null && Identification() != System.Guid.Empty)
				{
					m_ModelDocumentationExcels = Root().Factory.CreateModelDocumentationExcels(this , IsReadOnly );
					m_ModelDocumentationExcels.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelDocumentationExcels;
			}
		}
		/// <summary>
		///  Rules in the model
		/// </summary>
		public ModelRules ModelRules
		{
			get
			{
				if(m_ModelRules == null && Identification() != System.Guid.Empty)
				{
					m_ModelRules = Root().Factory.CreateModelRules(this , IsReadOnly );
					m_ModelRules.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelRules;
			}
		}
		/// <summary>
		///  The SQL lists used in the model, or in the application views
		/// </summary>
		public ModelSQLLists ModelSQLLists
		{
			get
			{
				if(m_ModelSQLLists == null && Identification() != System.Guid.Empty)
				{
					m_ModelSQLLists = Root().Factory.CreateModelSQLLists(this , IsReadOnly );
					m_ModelSQLLists.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelSQLLists;
			}
		}
		/// <summary>
		///  The stored procedure used in the model
		/// </summary>
		public ModelStoredProcedures ModelStoredProcedures
		{
			get
			{
				if(m_ModelStoredProcedures == null && Identification() != System.Guid.Empty)
				{
					m_ModelStoredProcedures = Root().Factory.CreateModelStoredProcedures(this , IsReadOnly );
					m_ModelStoredProcedures.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelStoredProcedures;
			}
		}
		/// <summary>
		///  The application views in the model
		/// </summary>
		public ModelApplicationViews ModelApplicationViews
		{
			get
			{
				if(m_ModelApplicationViews == null && Identification() != System.Guid.Empty)
				{
					m_ModelApplicationViews = Root().Factory.CreateModelApplicationViews(this , IsReadOnly );
					m_ModelApplicationViews.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelApplicationViews;
			}
		}
		/// <summary>
		///  The model replications
		/// </summary>
		public ModelReplications ModelReplications
		{
			get
			{
				if(m_ModelReplications == null && Identification() != System.Guid.Empty)
				{
					m_ModelReplications = Root().Factory.CreateModelReplications(this , IsReadOnly );
					m_ModelReplications.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelReplications;
			}
		}
		/// <summary>
		///  Variable sets belonging to a replication 
		/// </summary>
		public ModelReplicationVariableSets ModelReplicationVariableSets
		{
			get
			{
				if(m_ModelReplicationVariableSets == null && Identification() != System.Guid.Empty)
				{
					m_ModelReplicationVariableSets = Root().Factory.CreateModelReplicationVariableSets(this , IsReadOnly );
					m_ModelReplicationVariableSets.Init( WC_PREFIX + "IDModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelReplicationVariableSets;
			}
		}
		/// <summary>
		///  Security information that say what user is a member of what security group
		/// </summary>
		public ModelUserPermissions ModelUserPermissions
		{
			get
			{
				if(m_ModelUserPermissions == null && Identification() != System.Guid.Empty)
				{
					m_ModelUserPermissions = Root().Factory.CreateModelUserPermissions(this , IsReadOnly );
					// This collection and the three after it filter on IDProjectOrModel rather
					// than IDModel.
					m_ModelUserPermissions.Init( WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelUserPermissions;
			}
		}
		/// <summary>
		///  Security group for the model
		/// </summary>
		public ModelRoles ModelRoles
		{
			get
			{
				if(m_ModelRoles == null && Identification() != System.Guid.Empty)
				{
					m_ModelRoles = Root().Factory.CreateModelRoles(this , IsReadOnly );
					m_ModelRoles.Init( WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelRoles;
			}
		}
		/// <summary>
		///  Preferred security groups to use
		/// </summary>
		public ModelPreferredRoles ModelPreferredRoles
		{
			get
			{
				if(m_ModelPreferredRoles == null && Identification() != System.Guid.Empty)
				{
					m_ModelPreferredRoles = Root().Factory.CreateModelPreferredRoles(this , IsReadOnly );
					m_ModelPreferredRoles.Init( WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelPreferredRoles;
			}
		}
		/// <summary>User settings</summary>
		public ModelUserSettings ModelUserSettings
		{
			get
			{
				if(m_ModelUserSettings == null && Identification() != System.Guid.Empty)
				{
					m_ModelUserSettings = Root().Factory.CreateModelUserSettings(this , IsReadOnly );
					m_ModelUserSettings.Init( WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "'", !IsNew);
				}

				return m_ModelUserSettings;
			}
		}


		#endregion

		#region Security methods

		/// <summary>Get Effective permissions for a user or group on this Model</summary>
		/// <param name='UserOrGroup'>The User or Group to get permission for</param>
		/// <param name='WhatIf'>Whether to get assigned permissions or effective permission</param>
		/// <returns>Effective permission either granted or assigned depending on what Whatif is set</returns>
		public Permissions GetEffectivePermissions(AuthorizationObject UserOrGroup, bool WhatIf)
		{
			if (UserOrGroup == null)
			{
				// A null user or group yields null, not an empty collection.
				return null;
			}
			
			string IDList = "";
			
			// The permissions collection is created with true as its read-only argument, whatever
			// this model's IsReadOnly is.
			Permissions iPermissions = Root().Factory.CreatePermissions(this, true);
			
			// Asks the data layer for the model-permission rows that apply to this model and this
			// user or group. WhatIf chooses assigned or effective permissions, and every ID is
			// passed as an upper-case string.
			System.Data.DataTable dt = Root().Data.GetModelPermissions(this.Identification().ToString().ToUpper(), PermissionTypeID.ModelPermission.ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper(), WhatIf);
			try
			{
				StringBuilder all = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					// Each returned ID becomes one equality term, joined with " or ". Two rows A
					// and B give "<prefix>ID='A' or <prefix>ID='B'".
					string qs = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (all.Length > 0)
					{
						all.Append(" or ");
					}
					all.Append(qs);
				}
				IDList = all.ToString();
			}
			
			finally
			{
				// Runs even when reading a row throws, so the DataTable is always disposed before
				// the filter is used.
				if (dt != null)
				{
					dt.Dispose();
				}
			}
			
			// "0=1" is a condition no row satisfies, so Init loads an empty collection.
			if (IDList.Length <= 0) 
			{
				//Null is not good - because all will load in that case
				IDList = "0=1";
			}

			iPermissions.Init(IDList);
		
			return iPermissions;
		}

		/// <summary>Get Effective permissions for this Model</summary>
		/// <param name='Role'>Role to check</param>
		/// <param name='WhatIf'>Whether to get assigned permissions or effective permission</param>
		/// <returns>Effective permission either granted or assigned depending on what Whatif is set</returns>
		public Permissions GetEffectivePermissions(ModelRole Role, bool WhatIf)
		{
			if (Role == null)
			{
				return null;
			}

			// A role from a different model is rejected with null, checked by comparing the model
			// identifications.
			if (Role.Model.Identification() != this.Identification())
			{
				return null;
			}

			string IDList = "";
			
			Permissions iPermissions = Root().Factory.CreatePermissions(this, true);
			
			// Unlike the user overload, this query is keyed by the role alone; this model's ID is
			// not passed.
			System.Data.DataTable dt = Root().Data.GetModelRolePermissions(Role.Identification().ToString().ToUpper(), PermissionTypeID.ModelPermission.ToString().ToUpper(), WhatIf);
			try
			{
				StringBuilder all = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					string qs = WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
					if (all.Length > 0)
					{
						all.Append(" or ");
					}
					all.Append(qs);
				}
				IDList = all.ToString();
			}
			
			finally
			{
				if (dt != null)
				{
					dt.Dispose();
				}
			}
			
			if (IDList.Length <= 0) 
			{
				//Null is not good - because all will load in that case
				IDList = "0=1";
			}

			iPermissions.Init(IDList);
		
			return iPermissions;
		}



		/// <summary>Get Effective roles for a user or group on this Model</summary>
		/// <param name='UserOrGroup'>The User or Group to get permission for</param>
		/// <returns>Roles where the user or group is in that roles for this Model.</returns>
		public ModelRoles GetEffectiveRoles(AuthorizationObject UserOrGroup)
		{
			if (UserOrGroup == null)
			{
				return null;
			}
			
			string strIDs = "";
			
			// Created with true as its read-only argument, whatever this model's IsReadOnly is.
			ModelRoles Roles = Root().Factory.CreateModelRoles(this, true);
			
			System.Data.DataTable dt = Root().Data.GetModelRoles(this.Identification().ToString().ToUpper(), UserOrGroup.Identification().ToString().ToUpper());
			System.Guid RoleID;
		
			try
			{
				StringBuilder all = new StringBuilder();
				foreach (DataRow dr in dt.Rows)
				{
					// Parsing through the Guid constructor throws FormatException for a value that
					// is not Guid text. Parsing normalises the text before it is upper-cased and
					// quoted.
					RoleID = new Guid(dr[MEMBER_ID].ToString());
					
					string qs = "'" + RoleID.ToString().ToUpper() + "'";
					if (all.Length > 0)
					{
						all.Append(",");
					}
					all.Append(qs);
				}
				strIDs = all.ToString();
				if (strIDs.Length > 0)
				{
					// The quoted IDs go into a single IN list. For example, IDs A and B give
					// "<prefix>ID in ('A','B')".
					strIDs = WC_PREFIX + "ID in (" + strIDs + ")";
				}
			}
			
			finally
			{
				if (dt != null)
				{
					dt.Dispose();
				}
			}
			
			if (strIDs.Length <= 0) 
			{
				//Null is not good - because all will load in that case
				strIDs = "0=1";
			}

			Roles.Init(strIDs);
		
			return Roles;
		}


		/// <summary>Get the permission object for a user on this Model.</summary>
		/// <param name='User'>The User to get information for</param>
		/// <returns>A ModelUserPermissions object describing the relation between a user and this model.</returns>
		public ModelUserPermissions GetUserPermissions(AuthorizationObject User)
		{
			if (User == null)
			{
				return null;
			}
		
			// Unlike the methods above, this collection takes this model's IsReadOnly.
			ModelUserPermissions iUsers = Root().Factory.CreateModelUserPermissions(this, IsReadOnly);
			// Both conditions must hold: the row belongs to this model (IDProjectOrModel) and to
			// the given user (IDAuthorizationObject).
			string WCUsers = "(" + WC_PREFIX + "IDProjectOrModel='" + Identification().ToString().ToUpper() + "') and (" + WC_PREFIX + "IDAuthorizationObject='" + User.Identification().ToString().ToUpper() + "')";
			iUsers.Init(WCUsers);
			return iUsers;


		}
		
		
		/// <summary>Get inherited setting accessible through this model<summary>
		/// <param name='Source'>The setting to get information about</param>
		/// <returns>Effective setting</returns>
		public string GetInheritedSetting(Setting Source)
		{
			if (Source == null)
			{
				return null;
			}

			// Passes the data layer's string straight through; null is returned only for a null
			// Source.
			return Root().Data.GetModelSetting(this.Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
		}

		/// <summary>Is Model permission for this Model</summary>
		/// <param name='Source'>The permission to get information about</param>
		/// <returns>Is permission granted for this model</returns>
		public bool GetInheritedPermission(Permission Source)
		{
			if (Source == null)
			{
				return false;
			}

			// A null Source answers false without any database call.
			return Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
		}
		/// <summary>Has Model permission for this Model</summary>
		/// <param name='PermissionID'>The permission ID to get information about</param>
		/// <returns>Is permission granted for this model</returns>
		public bool GetInheritedPermission(System.Guid PermissionID)
		{
			// No null check is needed: both IDs are always sent, upper-cased, to the data layer.
			return Root().Data.HasModelPermission(this.Identification().ToString().ToUpper(), PermissionID.ToString().ToUpper());
		}

		/// <summary>Get the effective setting on a ProjectDataSourceSetting to activate this model.</summary>
		/// <param name='Source'>The ProjectDataSourceSetting to ask for effect</param>
		/// <returns>The effective model setting if one exist.</returns>
		public ProjectDataSourceSetting GetInheritedDataSourceSetting(ProjectDataSource Source)
		{
			if (Source == null)
			{
				return null;
			}

			ProjectDataSourceSetting Setting = null;
		
			// The data layer must return Guid text here. The Guid constructor throws for null or
			// malformed input, and an all-zero Guid means no setting exists.
			string strID = Root().Data.GetProjectDataSourceSetting(this.Identification().ToString().ToUpper(), Source.Identification().ToString().ToUpper());
			System.Guid ID = new Guid(strID);
			
			if (ID != System.Guid.Empty)
			{
				// A cached setting is returned at once. Otherwise the setting is loaded by ID.
				ITreeBase iMemberWithID = Root().Cache.GetObject(ID);
				if(iMemberWithID is ProjectDataSourceSetting)
					return (ProjectDataSourceSetting)iMemberWithID;
				ProjectDataSourceSettings iCollection = Root().Factory.CreateProjectDataSourceSettings(this, IsReadOnly);
				iCollection.Init(WC_PREFIX + "ID='" + ID.ToString().ToUpper() + "'");
				
				// A setting is returned only when the query found exactly one row. No row leaves
				// Setting null.
				if (iCollection.Count == 1)
				{
					Setting = iCollection[0];
				}				
			}
			return Setting;
		}


		#endregion
		}
}
