/*
 * Holds one alias row as a tree data object. RefreshMember copies a DataRow into the private
 * fields, and UpdateMember writes them back into an object array laid out by the table's column
 * positions. Setters store a value and call SetChanged only when CanChange(true) allows it.
 * Project and ProjectDataSource are resolved by ID, first from the root cache and otherwise by
 * loading a collection filtered on that ID. The three child collections are built on first read,
 * and the refresh, unload and save hooks skip any that were never built.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Resource;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// This class is standard content file for class ProjectAlias.
	/// </summary>
	public class ProjectAlias : DataObjectBase
	{
		#region Member variables
		private Guid m_ID;
		private Guid m_IDProject;
		private Guid m_IDProjectDataSource;
		/// <summary>
		/// Starts as, and is reset by Clear to, an empty string, while the other string fields use
		/// null for "no value".
		/// </summary>
		private string m_Name = string.Empty;
		private string m_Description;
		private string m_DatabaseName;
		private string m_OldName;
		/// <summary>
		/// These three collections stay null until their getter first builds them, so null means
		/// "not loaded yet" rather than "empty".
		/// </summary>
		private ProjectCubeAttributes m_ProjectCubeAttributes;
		private ProjectDimensionAttributes m_ProjectDimensionAttributes;
		private ProjectCalculations m_ProjectCalculations;

		internal const string CLASSNAME = "ProjectAlias";
		internal const string OBJECT_TYPE = "ProjectAlias";
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// These names serve both as DataRow column names in RefreshMember and UpdateMember and as
		/// the public Property_ names, so renaming one changes the column lookups.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_IDPROJECTDATASOURCE = "IDProjectDataSource";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_DATABASENAME = "DatabaseName";
		internal const string MEMBER_OLDNAME = "OldName";

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDProject { get { return MEMBER_IDPROJECT; } }
		public static string Property_IDProjectDataSource { get { return MEMBER_IDPROJECTDATASOURCE; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_DatabaseName { get { return MEMBER_DATABASENAME; } }
		public static string Property_OldName { get { return MEMBER_OLDNAME; } }

		/// <summary>
		/// Builds a new list on each call, holding the same seven columns that RefreshMember reads
		/// and UpdateMember writes.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() {
				MEMBER_ID,
				MEMBER_IDPROJECT,
				MEMBER_IDPROJECTDATASOURCE,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_DATABASENAME,
				MEMBER_OLDNAME,
				};

		}
		#endregion

		#region Constructor
		protected internal ProjectAlias(DataCollectionBase Parent, bool ReadOnly) 
				: base(Parent, ReadOnly) {}
		#endregion
	
		#region Custom code

        public override Guid Identification()
        {
            return m_ID;
        }

		/// <summary>
		/// Only m_ID changes here; the ID property and Identification() both read this same field.
		/// </summary>
		internal override void Identification(Guid ID)
        {
			m_ID=ID;
		}

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember() 
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType() { return true;	}

		/// <summary>
		/// Calls OnAccess before reading the name, whereas Identification() returns m_ID directly
		/// without it.
		/// </summary>
		public override string IdentificationName()
		{
			this.OnAccess();
			return m_Name;
		}

		public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return OBJECT_TYPE; }

		protected override void RefreshCollections()
		{
			// An object whose ID is still Guid.Empty has nothing to refresh against, so it returns
			// before touching any collection.
			if(this.ID==Guid.Empty) return;
			if(m_ProjectCubeAttributes != null)
				m_ProjectCubeAttributes.ForceRefresh();
			if(m_ProjectDimensionAttributes != null)
				m_ProjectDimensionAttributes.ForceRefresh();
			if(m_ProjectCalculations != null)
				m_ProjectCalculations.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return true;
		}

		/// <summary>
		/// base.Clear runs first, then the fields are reset; m_ID is not touched here. Dropping the
		/// collection references makes the next property read rebuild them.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProject=Guid.Empty;
			m_IDProjectDataSource=Guid.Empty;
			m_Name=string.Empty;
			m_Description=null;
			m_DatabaseName=null;
			m_OldName=null;
			m_ProjectCubeAttributes=null;
			m_ProjectDimensionAttributes=null;
			m_ProjectCalculations=null;
		}


		internal override bool SupportLazyLoading() { return false;}

		internal override void RefreshMember(DataRow dr)
		{
			// The GUID columns go through ToString and DWConvertion.ToGuid, while Name is cast
			// directly, so a DBNull Name throws InvalidCastException; the three optional strings
			// map DBNull to null.
			m_ID =  DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject =  DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_IDProjectDataSource =  DWConvertion.ToGuid(dr[MEMBER_IDPROJECTDATASOURCE].ToString());
			m_Name=(string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description=(string)dr[MEMBER_DESCRIPTION];
			else
				m_Description=null;
			if(!(dr[MEMBER_DATABASENAME] is DBNull))
				m_DatabaseName=(string)dr[MEMBER_DATABASENAME];
			else
				m_DatabaseName=null;
			if(!(dr[MEMBER_OLDNAME] is DBNull))
				m_OldName=(string)dr[MEMBER_OLDNAME];
			else
				m_OldName=null;
        }

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{			
			// Each value is placed at the index that IndexOf finds for its column name, so the
			// array follows the table's layout rather than the order in DataMembers.
			arr[dt.Columns.IndexOf(MEMBER_ID)]= m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)]= m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTDATASOURCE)]= m_IDProjectDataSource;
			arr[dt.Columns.IndexOf(MEMBER_NAME)]= m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)]= m_Description;
			arr[dt.Columns.IndexOf(MEMBER_DATABASENAME)]= m_DatabaseName;
			arr[dt.Columns.IndexOf(MEMBER_OLDNAME)]= m_OldName;
		}

		protected override void UpdateMemberFinished()  { }
		#endregion

		#region lazy loading
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// SupportLazyLoading returns false, so nothing is loaded here and both paths end
			// without any change.
			if(!this.IsValid) return; // do nothing
		}

		/// <summary>
		/// Cleans collections
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only a recursive call reaches the child collections; this object has no lazy
			// properties of its own to free.
			if(recursive)
			{
				if(m_ProjectCubeAttributes != null)
					m_ProjectCubeAttributes.UnloadLazyProperties(true);
				if(m_ProjectDimensionAttributes != null)
					m_ProjectDimensionAttributes.UnloadLazyProperties(true);
				if(m_ProjectCalculations != null)
					m_ProjectCalculations.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// Updates with all collections and cleans collection content
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object returns true without saving. The object saves itself only when
			// checked out or new. The children are then saved in a fixed order, and the first
			// failure returns false, so later collections are not saved.
			if(this.IsValid)
			{
				if(this.IsCheckedout||this.IsNew){
					if(!Update(throwException)) return false;
				}
				if(recursive && m_ProjectCubeAttributes != null && !m_ProjectCubeAttributes.UpdateChilds(recursive, throwException)) return false;
				if(recursive && m_ProjectDimensionAttributes != null && !m_ProjectDimensionAttributes.UpdateChilds(recursive, throwException)) return false;
				if(recursive && m_ProjectCalculations != null && !m_ProjectCalculations.UpdateChilds(recursive, throwException)) return false;
			}
            return true;
		}
		#endregion

		#region Properties

		public Guid ID		{ get { return m_ID; } }
		public new ProjectAliass Parent { get { this.OnAccess(); return (ProjectAliass)base.m_Parent; } }
		/// <summary>
		/// Builds a new history collection from the factory on every read; the result is not kept.
		/// </summary>
		public ProjectAliasHistories History { get { ProjectAliasHistories h = this.Root().Factory.CreateProjectAliasHistories(this.Root(), this); return h; } }

		public Guid ProjectID
		{
			get { return  m_IDProject; }
			internal set {  m_IDProject = value; }
		}
		public Project Project
		{
			get { 
				this.OnAccess(); 
				// An empty project ID throws EmptyMemberPropertyException, unlike
				// ProjectDataSource, which returns null. A cached object that is not a Project
				// falls back to loading a Projects collection filtered as WC_PREFIX + "ID='" +
				// upper-case GUID + "'".
				if(m_IDProject != Guid.Empty)
				{
					ITreeBase t = this.Root().Cache.GetObject(m_IDProject);
					if(t is Project)
						return (Project)t;
					else
					{
						Projects projects = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
						projects.Init(WC_PREFIX + Project.Property_ID +"='" + m_IDProject.ToString().ToUpper() + "'");
						return projects[m_IDProject];
					}
				}
				else 
					throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "Project");				
			}
			// A null value throws, and a Project from a different Root throws
			// InconsistentMemberPropertyException; only a same-root project stores its ID and
			// reaches SetChanged. The internal ProjectID setter bypasses both CanChange and
			// SetChanged.
			set { 
				if(this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if(CanChange(true))
				{
					if(value != null){
						if(object.ReferenceEquals(this.Root(), value.Root()))
							m_IDProject = value.Identification();
						else
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
					}
					else
						throw new DWCoreEmptyArgumentException("Project");
					SetChanged();
				} 
			}
		}
		public Guid IDProjectDataSource
		{
			get { 
				this.OnAccess(); 
				return  m_IDProjectDataSource;
			}
			set { 
				if(this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if(CanChange(true))
				{
					m_IDProjectDataSource = value;
					SetChanged();
				} 
			}
		}
		public ProjectDataSource ProjectDataSource
		{
			get { 
				// Unlike the other getters, this one does not call OnAccess, so it resolves
				// whatever m_IDProjectDataSource currently holds.
				if(m_IDProjectDataSource != Guid.Empty)
				{
					ITreeBase t = this.Root().Cache.GetObject(m_IDProjectDataSource);
					if(t is ProjectDataSource)
						return (ProjectDataSource)t;
					else
					{
						ProjectDataSources projectdatasources = this.Root().Factory.CreateProjectDataSources(null, this.IsReadOnly);
						projectdatasources.Init(WC_PREFIX + ProjectDataSource.Property_ID +"='" + m_IDProjectDataSource.ToString().ToUpper() + "'");
						return projectdatasources[m_IDProjectDataSource];
					}
				}
				else return null;
			}
		}
		public string Name
		{
			get { 
				this.OnAccess(); 
				return  m_Name;
			}
			set { 
				if(this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if(CanChange(true))	
				{
					m_Name = value;
					SetChanged();
				} 
			}
		}
		public string Description
		{
			get { 
				this.OnAccess(); 
				return m_Description;
			}
			set { 
				if(this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				} 
			}
		}
		public string DatabaseName
		{
			get { 
				this.OnAccess(); 
				return m_DatabaseName;
			}
			set { 
				if(this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if(CanChange(true))
				{
					m_DatabaseName = value;
					SetChanged();
				} 
			}
		}
		public string OldName
		{
			get { 
				this.OnAccess(); 
				return m_OldName;
			}
			set { 
				if(this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if(CanChange(true))
				{
					m_OldName = value;
					SetChanged();
				} 
			}
		}

        public ProjectCubeAttributes ProjectCubeAttributes
		{ 
			get{
				// The collection is built once, filtered on IDProjectAlias equal to this object's
				// upper-case ID; while the ID is still Guid.Empty the getter returns null. The
				// second Init argument is !IsNew, so a new alias passes false.
				if( m_ProjectCubeAttributes == null && this.Identification() != Guid.Empty)
				{
					m_ProjectCubeAttributes = this.Root().Factory.CreateProjectCubeAttributes(this, this.IsReadOnly);
					m_ProjectCubeAttributes.Init(DataObjectBase.WC_PREFIX + ProjectCubeAttribute.Property_IDProjectAlias + "='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_ProjectCubeAttributes; 
			} 
		}
        public ProjectDimensionAttributes ProjectDimensionAttributes
		{ 
			get{
				// Follows the same build-once pattern as ProjectCubeAttributes, filtered on
				// ProjectDimensionAttribute.Property_IDProjectAlias.
				if( m_ProjectDimensionAttributes == null && this.Identification() != Guid.Empty)
				{
					m_ProjectDimensionAttributes = this.Root().Factory.CreateProjectDimensionAttributes(this, this.IsReadOnly);
					m_ProjectDimensionAttributes.Init(DataObjectBase.WC_PREFIX + ProjectDimensionAttribute.Property_IDProjectAlias + "='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_ProjectDimensionAttributes; 
			} 
		}
        public ProjectCalculations ProjectCalculations
		{ 
			get{
				// Follows the same build-once pattern, filtered on
				// ProjectCalculation.Property_IDProjectAlias; it returns null while the ID is
				// empty.
				if( m_ProjectCalculations == null && this.Identification() != Guid.Empty)
				{
					m_ProjectCalculations = this.Root().Factory.CreateProjectCalculations(this, this.IsReadOnly);
					m_ProjectCalculations.Init(DataObjectBase.WC_PREFIX + ProjectCalculation.Property_IDProjectAlias + "='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_ProjectCalculations; 
			} 
		}
		#endregion
	}
}
