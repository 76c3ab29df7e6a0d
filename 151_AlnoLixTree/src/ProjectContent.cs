using System;
using System.Collections.Specialized;
using System.Data;
using System.Collections.Generic;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Provides access to the EvR ProjectContent object class. 
	/// </summary>
	public class ProjectContent : DataObjectBase
	{
		#region Static Constants

		internal const string CLASSNAME = "ProjectContent";
		internal const string OBJECT_TYPE = "ProjectContent";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECT = "IDProject";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_CAPTION = "Caption";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_CONTENTVERSION = "ContentVersion";
		#endregion

		#region Static Property Access to Data Member Names
		public static string Property_ID
		{
			get
			{
				return ProjectContent.MEMBER_ID;
			}
		}
		public static string Property_IDProject
		{
			get
			{
				return ProjectContent.MEMBER_IDPROJECT;
			}
		}
		public static string Property_Name
		{
			get
			{
				return ProjectContent.MEMBER_NAME;
			}
		}
		public static string Property_Caption
		{
			get
			{
				return ProjectContent.MEMBER_CAPTION;
			}
		}
		public static string Property_Description
		{
			get
			{
				return ProjectContent.MEMBER_DESCRIPTION;
			}
		}
		public static string Property_ContentVersion
		{
			get
			{
				return ProjectContent.MEMBER_CONTENTVERSION;
			}
		}
		#endregion

		#region Private List of Data Member Names
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			System.Collections.Specialized.StringCollection lst = new System.Collections.Specialized.StringCollection();
			lst.Add(MEMBER_ID);
			lst.Add(MEMBER_IDPROJECT);
			lst.Add(MEMBER_NAME);
			lst.Add(MEMBER_CAPTION);
			lst.Add(MEMBER_DESCRIPTION);
			lst.Add(MEMBER_CONTENTVERSION);
			return lst;
		}
		#endregion

		#region Member Variables

		private System.Guid m_ID;
		private System.Guid m_IDProject;
		private string m_Name = string.Empty;
		private string m_Caption = string.Empty;
		private string m_Description;
		private string m_ContentVersion = string.Empty;
		private ProjectContentUpdates m_ProjectContentUpdates;
		#endregion

		#region Constructor

		protected internal ProjectContent(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion

		#region Basic Member Methods
		/// <summary>Returns the unique identificator of this object.</summary>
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
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>Returns the name (or value) of the object identification.</summary>
		public override string IdentificationName()
		{
			this.OnAccess();
			return m_Name;
		}

		/// <summary>
		/// Returns the object type of this object.
		/// The object type is the class name.
		/// The object type is the string "ProjectContent".
		/// </summary>
		public override string ObjectType()
		{
			return "ProjectContent";
		}

		/// <summary>
		/// Returns the object type of this object.
		/// The object type is the class name.
		/// The object type is the string "ProjectContent".
		/// </summary>
		public static string ObjectName()
		{
			return "ProjectContent";
		}

		/// <summary>
		/// A new object with no ID has no stored children, so there is nothing to reload.
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
				return;
			// invoke reload for all collection properties (if refresh=true parameter is set)
			if (this.m_ProjectContentUpdates != null)
				this.m_ProjectContentUpdates.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return true;
		}

		/// <summary>
		/// Resets every member but m_ID. Dropping the updates collection makes the next
		/// ProjectContentUpdates access build and load it again.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_IDProject = Guid.Empty;
			m_Name = string.Empty;
			m_Caption = string.Empty;
			m_Description = null;
			m_ContentVersion = string.Empty;
			m_ProjectContentUpdates = null;
		}

		internal override bool SupportLazyLoading()
		{
			// do not support lazy loading
			return false;
		}

		/// <summary>
		/// Name, Caption and ContentVersion are cast directly and throw on DBNull; only Description
		/// may be null in the row.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			m_Caption = (string)dr[MEMBER_CAPTION];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			m_ContentVersion = (string)dr[MEMBER_CONTENTVERSION];
		}

		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Values are placed by column name, so the order of columns in the table does not
			// matter; a missing column gives IndexOf -1 and the write throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = m_IDProject;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_CAPTION)] = m_Caption;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_CONTENTVERSION)] = m_ContentVersion;
		}

		protected override void UpdateMemberFinished()
		{
		}

		/// <summary>
		/// Lazy loading is off, so this only reads IsValid for its side effects.
		/// </summary>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			//don't support lazy loading
			bool bb = this.IsValid;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive && this.m_ProjectContentUpdates != null)
				this.m_ProjectContentUpdates.UnloadLazyProperties(true);
		}

		/// <summary>
		/// Saves this object only when it is checked out or new, then its updates when recursive.
		/// The first failure returns false and the remaining saves are skipped.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				// not automatic
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException))
						return false;
				}

				if (recursive && this.m_ProjectContentUpdates != null)
				{
					if (!this.m_ProjectContentUpdates.UpdateChilds(recursive, throwException))
						return false;
				}
			}
			return true;
		}
		#endregion

		#region Properties and methods
		/// <summary>
		/// the identification of the project content.
		/// </summary>
		public System.Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}

		/// <summary>
		/// Parent access.
		/// </summary>
		public ProjectContents Parent
		{
			get
			{
				this.OnAccess();
				return (ProjectContents)this.m_Parent;
			}
		}

		/// <summary>
		/// History access.
		/// </summary>
		public ProjectContentHistories History
		{
			// Every access builds a new history collection, so callers should keep the result
			// rather than read this property again.
			get
			{
				ProjectContentHistories list = this.Root().Factory.CreateProjectContentHistories(this.Root(), this);
				return list;
			}
		}

		/// <summary>
		/// the identification of the project.
		/// </summary>
		public System.Guid IDProject
		{
			get
			{
				this.OnAccess();
				return this.m_IDProject;
			}
			set
			{
				// Under the root setting, a setter first loads the current members so the new
				// value is not overwritten by a later load.
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					this.m_IDProject = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// the project this project content belongs to.
		/// </summary>
		public Project Project
		{
			get
			{
				// An empty project ID means no project is linked, so this returns null.
				if (this.m_IDProject != Guid.Empty)
				{
					// Uses the cached object when it exists and queries a read by ID only on a
					// cache miss.
					ITreeBase tmp = this.Root().Cache.GetObject(this.m_IDProject);
					if (tmp is Project)
						return (Project)tmp;
					Projects list = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
					list.Init(WC_PREFIX + "ID='" + this.m_IDProject.ToString().ToUpper() + "'");
					return list[this.m_IDProject];
				}
				return null;
			}
		}

		/// <summary>
		/// the name of the project content.
		/// </summary>
		public string Name
		{
			get
			{
				this.OnAccess();
				return this.m_Name;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					this.m_Name = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// the caption of the project content.
		/// </summary>
		public string Caption
		{
			get
			{
				this.OnAccess();
				return this.m_Caption;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					this.m_Caption = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// the description of the project content.
		/// </summary>
		public string Description
		{
			get
			{
				this.OnAccess();
				return this.m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					this.m_Description = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// the content version of the project content.
		/// </summary>
		public string ContentVersion
		{
			get
			{
				this.OnAccess();
				return this.m_ContentVersion;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					this.m_ContentVersion = value;
					this.SetChanged();
				}
			}
		}

		/// <summary>
		/// the collection of objects ProjectContentUpdates in the lazy load mode.
		/// </summary>
		public ProjectContentUpdates ProjectContentUpdates
		{
			get
			{
				// Built on first access and only once the object has an ID; returns null for an
				// object without an ID.
				if (this.m_ProjectContentUpdates == null && this.Identification() != Guid.Empty)
				{
					this.m_ProjectContentUpdates = this.Root().Factory.CreateProjectContentUpdates(this, this.IsReadOnly);
					// A new object has nothing stored yet, so the load is requested only when
					// IsNew is false.
					this.m_ProjectContentUpdates.Init(
						WC_PREFIX + "IDProjectContent='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return this.m_ProjectContentUpdates;
			}
		}

		#endregion
	} // public class ProjectContent
}
