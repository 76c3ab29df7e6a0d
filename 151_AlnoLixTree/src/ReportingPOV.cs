/*
 * Represents one ReportingPOV record: six column values kept in fields, read from a DataRow by
 * RefreshMember and written into a row array by UpdateMember under the column-name constants.
 * Editable properties call OnAccess before reading. Their setters store a value and call
 * SetChanged only when CanChange(true) allows it. Referenced objects are taken from the root's
 * Cache or loaded through a Factory collection filtered to one ID. The child ReportingPOVSettings
 * collection is built on first read and is the one child that refresh, unload and save pass down
 * to.
 */
using System;
using System.Data;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ReportingPOV : DataObjectBase
	{
		#region Constants
		/// <summary>
		/// These column names are used both to read and to write this object's row, and the
		/// Property_ statics expose them to callers.
		/// </summary>
		internal const string CLASSNAME = "ReportingPOV";

		internal const string OBJECT_TYPE = "ReportingPOV"; 

		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		 
		internal const string MEMBER_NAME = "Name";
		 
		internal const string MEMBER_DESCRIPTION = "Description";
		 
		internal const string MEMBER_IDPROJECTSHAREDSTRING = "IDProjectSharedString";
		 
		internal const string MEMBER_IDREPORTINGFOLDER = "IDReportingFolder";
		 
		internal const string MEMBER_CHILDORDER = "ChildOrder"; 


		#endregion

		#region Data Members

		private System.Guid m_ID;
		private System.String m_Name;
		private System.String m_Description;
		private System.Guid m_IDProjectSharedString;
		private System.Guid m_IDReportingFolder;
		private System.Double m_ChildOrder;

		private ReportingPOVSettings m_ReportingPOVSettings;

		#endregion

		#region Constructor
		/// <summary>
		/// This is the same list of six columns that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection ()
			{MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_IDPROJECTSHAREDSTRING, MEMBER_IDREPORTINGFOLDER,  MEMBER_CHILDORDER};
		}
				
		protected internal ReportingPOV (DataCollectionBase Parent, bool ReadOnly) : base (Parent, ReadOnly)
		{			
		}
		#endregion

		#region Common Public members

		public static string Property_ID
		{
			get
			{
				return ReportingPOV.MEMBER_ID;
			}
		}

		public static string Property_Name
		{
			get
			{
				return ReportingPOV.MEMBER_NAME;
			}
		}

		public static string Property_Description
		{
			get
			{
				return ReportingPOV.MEMBER_DESCRIPTION;
			}
		}

		public static string Property_IDProjectSharedString
		{
			get
			{
				return ReportingPOV.MEMBER_IDPROJECTSHAREDSTRING;
			}
		}

		public static string Property_IDReportingFolder
		{
			get
			{
				return ReportingPOV.MEMBER_IDREPORTINGFOLDER;
			}
		}

		public static string Property_ChildOrder
		{
			get
			{
				return ReportingPOV.MEMBER_CHILDORDER;
			}
		}
	
		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification (Guid ID)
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
		public override string IdentificationName ()
		{
			OnAccess ();
			return m_Name;
		}
	
		public override string ObjectType ()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName ()
		{
			return OBJECT_TYPE;
		}
		#endregion

		#region Public Properties
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		public new ReportingPOVs Parent
		{
			get
			{
				this.OnAccess ();
				return (ReportingPOVs)this.m_Parent;
			}
		}
		#region Navigation to ReportingPOVHistory

		/// <summary>
		/// Each read makes a new history collection through the Factory; none is kept on this
		/// object.
		/// </summary>
		public ReportingPOVHistories History
		{
			get
			{
				ReportingPOVHistories local = this.Root().Factory.CreateReportingPOVHistories (this.Root(), this);
				return local;
			}
		}
		#endregion
		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;				
			}
			set
			{
				// When the root allows it, OnAccess runs first so stored values are loaded before
				// this one replaces its field.
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess ();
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
				OnAccess();
				return m_Description;				
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess ();
				if (CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
		public System.Guid ProjectSharedStringID 
		{
			get
			{
				return m_IDProjectSharedString;
			}
			// This writes the Guid directly, with no CanChange check and no SetChanged call.
			internal set 
			{
				m_IDProjectSharedString = value;
			}
		}
		public ProjectSharedString ProjectSharedString
		{
			get
			{
				OnAccess();
				// A cached object with this Guid is returned first. Otherwise a
				// ProjectSharedStrings collection filtered to the upper-case Guid is indexed by
				// it, so that indexer's null-or-throw rule applies. An empty Guid throws
				// EmptyMemberPropertyException.
				if (m_IDProjectSharedString != System.Guid.Empty)
				{
					object temp = this.Root().Cache.GetObject(m_IDProjectSharedString);
					if (temp is ProjectSharedString)
						return (ProjectSharedString)temp;
					ProjectSharedStrings newMembers = this.Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					newMembers.Init(WC_PREFIX + "ID='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
					return newMembers[m_IDProjectSharedString];
	
				}					
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "ProjectSharedString");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess ();
				if (CanChange(true))
				{
					if (value != null)
					{
						// A value from another root is refused with
						// InconsistentMemberPropertyException, and null throws
						// DWCoreEmptyArgumentException. Only the Guid is stored.
						if (this.Root() == value.Root())
						{
							m_IDProjectSharedString = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ProjectSharedString");
					}
					SetChanged();
				}
			}
		}
		public System.Guid IDReportingFolder
		{
			get
			{
				OnAccess();
				return m_IDReportingFolder;				
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess ();
				if (CanChange(true))
				{
					m_IDReportingFolder = value;
					SetChanged();
				}
			}
		}
		public AlnoLix.Tree.ReportingFolder ReportingFolder
		{
			get
			{
				
				// This uses the same cache-then-load lookup as ProjectSharedString, but without
				// OnAccess, and it returns null for an empty Guid.
				if (m_IDReportingFolder != System.Guid.Empty)
				{
					object temp = this.Root().Cache.GetObject(m_IDReportingFolder);
					if (temp is AlnoLix.Tree.ReportingFolder)
						return (AlnoLix.Tree.ReportingFolder)temp;
					AlnoLix.Tree.ReportingFolders newMembers = this.Root().Factory.CreateReportingFolders (null, IsReadOnly);
					newMembers.Init (WC_PREFIX + "ID='" + m_IDReportingFolder.ToString().ToUpper() + "'");
					return newMembers[m_IDReportingFolder];
				}					
				return null;
			}
		}
		public double ChildOrder
		{
			get
			{
				OnAccess();
				return m_ChildOrder;				
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess ();
				if (CanChange(true))
				{
					m_ChildOrder = value;
					SetChanged();
				}
			}
		}
		#region Navigation to ReportingPOVSetting
		
		public AlnoLix.Tree.ReportingPOVSettings ReportingPOVSettings
		{
			get
			{				
				// The collection is built once and kept. An object with an empty Guid gets null.
				// The where clause matches IDReportingPOV to this Guid in upper case, and the
				// second Init argument is true only for an object that is not new.
				if (m_ReportingPOVSettings == null && this.Identification() != System.Guid.Empty) //Do not access if this object is a new one
				{
					m_ReportingPOVSettings = this.Root().Factory.CreateReportingPOVSettings (this, this.IsReadOnly);
					m_ReportingPOVSettings.Init (WC_PREFIX + "IDReportingPOV='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
				}
				return m_ReportingPOVSettings;
			}
		}
		#endregion
		#endregion
		#region Public functions

		protected override void RefreshCollections()
		{
			// An empty ID means a new object with nothing stored to refresh. Otherwise only a
			// settings collection that was already built is refreshed.
			if (ID == Guid.Empty)
			//This object is a new object
			return;

			if (m_ReportingPOVSettings != null)
			m_ReportingPOVSettings.ForceRefresh();
		  
		}
		protected override bool MakeNameUnique()
		{
			return true;
		}
		#endregion

		#region Intrenal and Protected functions
		protected internal override void Clear()
		{
			base.Clear();

			// m_ID and m_ChildOrder keep their values. Dropping m_ReportingPOVSettings makes the
			// next ReportingPOVSettings read build it again.
			m_Name = null;
			m_Description = null;
			m_IDProjectSharedString = System.Guid.Empty;
			m_IDReportingFolder = System.Guid.Empty;

			m_ReportingPOVSettings = null;
		
		}
			 
		internal override bool SupportLazyLoading ()
		{
				return false;
		}
		internal override void RefreshMember (System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			if (!(dr[MEMBER_NAME] is System.DBNull))
				this.m_Name = (System.String)dr[MEMBER_NAME];
			else
				this.m_Name = null;
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				this.m_Description = (System.String)dr[MEMBER_DESCRIPTION];
			else
				this.m_Description = null;
				m_IDProjectSharedString = DWConvertion.ToGuid (dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());
			m_IDReportingFolder = DWConvertion.ToGuid (dr[MEMBER_IDREPORTINGFOLDER].ToString());
			m_ChildOrder = System.Convert.ToDouble(dr[MEMBER_CHILDORDER]);
		}

		protected override void UpdateMember (DataTable dt, ref object[] arr)
		{
			// Each value goes to the index of its column in dt, so dt must contain all six columns
			// and arr must be as long as dt's column list.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID; 
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTINGFOLDER)] = m_IDReportingFolder;
			arr[dt.Columns.IndexOf(MEMBER_CHILDORDER)] = m_ChildOrder;
			
		}
		protected override void UpdateMemberFinished ()
		{
		}
		protected override void LoadLazy (System.Data.DataRow dr, bool refresh)
		{
			if (IsValid) { }
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Only a recursive call does anything, and then it only passes to the settings
			// collection if that collection was built.
			if (!recursive) return;
			if (this.m_ReportingPOVSettings != null)
				m_ReportingPOVSettings.UnloadLazyProperties(recursive);
			
		}

		internal override bool UpdateWithChildCollections (bool recursive, bool throwException)
		{
			// An invalid object is skipped and counts as success. A checked-out or new object is
			// saved first, and a failed save returns false before any child is touched. When
			// recursive, the settings collection is saved only if it was built.
			if (this.IsValid){
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException)) return false;
				}
				if (recursive && m_ReportingPOVSettings != null && !m_ReportingPOVSettings.UpdateChilds (recursive, throwException)) return false;
			}
			return true;
		}
				#endregion
	}
}
