/*
 * Adapts a tree Reporting node to the report catalog interfaces. Most state queries and every edit
 * go through DWCoreObjectUpdater, and property setters check the node out before changing it. The
 * catalog version is found by comparing UpgradeVersion with a version service reached four Parent
 * levels up; an older catalog may be upgraded on the spot. A ReportCatalog wrapper and a
 * user-settings object are created on first use and cached. The wrapper is refreshed and told
 * about permission changes whenever it exists. Refresh, Update and Delete raise their matching
 * event after the underlying operation.
 */
using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using PermissionID=AlnoLix.Tree.PermissionID;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectModel.Internal
{
	internal sealed class ReportingEx : AlnoLix.Tree.Reporting, IReportCatalog
	{
		/// <summary>
		/// Set from the constructor argument; the Parent property reads its parentProject.
		/// </summary>
		public ReportingsEx parentReportings;
		/// <summary>
		/// Stays null until RealReporting is first read, so Refresh and PermissionsChanged skip it
		/// until then.
		/// </summary>
		ReportCatalog realReporting;
		private ReportingCatalogUserSettingsEx _reportCatalogUserSettings;
		#region IReportCatalog Members
		
		public event EventHandler<EventArgs> Refreshed;
		public event EventHandler<EventArgs> Updated;
		public event EventHandler<EventArgs> Deleted;
		
		public ReportingEx(DataCollectionBase Parent):base(Parent, false)
		{
			// The cast throws InvalidCastException if the parent collection is not a ReportingsEx.
			parentReportings = (ReportingsEx)Parent;
		}
		public string UniqueName
		{
			get{return this.Name;}
			// The node is checked out before the rename; Description uses the same order.
			set
			{
				this.CheckOut();
				this.Name = value;
			}
		}
		public string Description
		{
			get { return base.Description; }
			set
			{
				this.CheckOut();
				base.Description = value;
			}
		}
		public ReportingVersion Version
		{
			get
			{
				// Example: UpgradeVersion 3 with a supported version of 4 gives Supported only if
				// auto-upgrade is allowed and Upgrade succeeds, and Older otherwise;
				// UpgradeVersion 5 gives Newer.
				IVersionService vs = Parent.Parent.Parent.Parent.VersionService;
				if(UpgradeVersion < vs.SupportedCatalogVersion)
				{
					if(vs.CanAutoUpgrade(Parent, ID) && Upgrade())
						return ReportingVersion.Supported;
					else
						return ReportingVersion.Older;
				}
				else if (UpgradeVersion > vs.SupportedCatalogVersion)
					
					return ReportingVersion.Newer;
				else
					return ReportingVersion.Supported;
			}
		}
		public ObjectPermissionAccess Permission
		{
			get
			{
				// Read is always granted. Other rights are added one by one, so Edit plus Delete
				// gives Read|Modify|Delete.
				ObjectPermissionAccess access = ObjectPermissionAccess.Read;
				if (GetInheritedPermission(PermissionID.ObjectPermission.Edit))
					access |= ObjectPermissionAccess.Modify;
				if (GetInheritedPermission(PermissionID.ObjectPermission.Delete))
					access |= ObjectPermissionAccess.Delete;
				if (GetInheritedPermission(PermissionID.ObjectPermission.Administer))
					access |= ObjectPermissionAccess.Administer;
				return access;
			}
		}
			
		#endregion
		#region ICheckable Members

		public CheckStatus CheckStatus
		{
			get { return DWCoreObjectUpdater.GetCheckStatus(this); }
		}

		public string CheckedOutBy
		{
			get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
		}

		#endregion
		#region IRepositoryObject Members

		public bool HasNewParent
		{
			get { return false; }
		}

		#endregion
		#region IBaseObject Members

		public bool IsDeleted
		{
			get { return DWCoreObjectUpdater.IsDeleted(this); }
		}

		public bool IsNew
		{
			get { return DWCoreObjectUpdater.IsNew(this, false); }
		}

		#endregion
		#region INamedObject Members

		public IProject Parent
		{
			get { return parentReportings.parentProject as IProject; }
		}
		
		#endregion

		#region IReportCatalog Members


		public ReportCatalogType Type
		{
			get 
			{
				// Any TypeEnum other than the two listed maps to Unknown.
				if(this.TypeEnum == EReportingType.ApplicationStudio)
					return ReportCatalogType.EvroLix;
				else if(this.TypeEnum == EReportingType.TORVODEX_AG_REPORT_CATALOG)
					return ReportCatalogType.TorvodexPlain;
				else
					return ReportCatalogType.Unknown;
			}
		}

		public IFolderCollection Folders
		{
			get { return (IFolderCollection)ReportingFolders; }
		}

		public IReportCatalogUserSettings UserSettings
		{
			get 
			{
				// Created once per instance, on first read.
				if (this._reportCatalogUserSettings == null)
				{
					this._reportCatalogUserSettings = new ReportingCatalogUserSettingsEx(this);
				}
				return _reportCatalogUserSettings;
			}
		}

		public bridaLor.IReportCatalog RealReporting
		{
            get
            {
                if (realReporting == null)
                    realReporting = new ReportCatalog(this);
                return realReporting;
            }
		}
		#endregion
		
		#region DWCore.IUpdatable Members

		public bool Refresh()
		{
			try
			{
				// Exceptions from the base refresh are discarded. The cached catalog is still
				// refreshed, Refreshed still fires, and the method returns true either way.
				base.Refresh(true);
			}
			catch(System.Exception)
			{}
			if (this.realReporting != null)
			{
				this.realReporting.RefreshInternal();
			}
			if (Refreshed != null)
				Refreshed(this, EventArgs.Empty);
			return true;
		}

		public bool Update()
		{
			DWCoreObjectUpdater.Update(this);
			if (Updated != null)
				Updated(this, EventArgs.Empty);
			return true;
		}

		public bool Delete()
		{
			DWCoreObjectUpdater.Delete(this, new string[] { AlnoLix.Tree.Reporting.ObjectName() });
			if (Deleted != null)
				Deleted(this, EventArgs.Empty);
			return true;
		}

		public bool CanCheckOut(CheckOutFlag flag)
		{
			// Parent checks only the project. SelfAndParent needs both this node and the project
			// to be free. Every other flag checks only that no other person holds this node.
			switch (flag)
			{
				case CheckOutFlag.Parent:
					return Parent.CanCheckOut(CheckOutFlag.Self);
				case CheckOutFlag.SelfAndParent:
					return !IsCheckedOutByOtherPerson && Parent.CanCheckOut(CheckOutFlag.Self);
				default:
					return !IsCheckedOutByOtherPerson;
			}
		}

		public bool CheckOut()
		{
			DWCoreObjectUpdater.CheckOut(this);
			return true;
		}

		public bool CheckIn()
		{
			return CheckIn(null);
		}

		public bool CheckIn(string comment)
		{
			DWCoreObjectUpdater.CheckIn(this);
			return true;
		}

		public bool UndoCheckOut()
		{
			DWCoreObjectUpdater.UndoCheckOut(this);
			return true;
		}
		
		#endregion

		public bool Upgrade()
		{
			// The upgrade succeeds at once if the versions already match. It refuses a newer
			// catalog and refuses without Administer. Otherwise it stores the supported version
			// and saves through Update, which also raises Updated.
			IVersionService vs = Parent.Parent.Parent.Parent.VersionService;
			if (this.UpgradeVersion == vs.SupportedCatalogVersion)
				return true;
			else if (this.UpgradeVersion > vs.SupportedCatalogVersion)
				return false; // can't downgrade
			
			if ((this.Permission & ObjectPermissionAccess.Administer) != ObjectPermissionAccess.Administer)
				return false; //user does not have administer rights
						
			this.Checkout();
			this.UpgradeVersion = vs.SupportedCatalogVersion;
			this.Update();
			return true;
		}
		
		public bool AnyReportsAvailable()
		{
			return ReportsAvailable();
		}
		
		public bool HasBuiltInFolders()
		{
			// Only ApplicationStudio catalogs are checked; every other type counts as having its
			// built-in folders.
			if(this.TypeEnum == EReportingType.ApplicationStudio)
			{
				ReportingFolders rptfs = ReportingFolders;
				ReportingBookFolders rptbfs = ReportingBookFolders;
                // The counts must be exactly 3 folders and 2 book folders, so an extra folder
                // fails the check even if all the required types are present.
                if (rptfs.Count != 3)
				{
					return false;
				}
				if (rptbfs.Count != 2)
				{
					return false;
				}
				bool containsAllUser = false;
				bool containsAllCorporate = false;
				bool containsMyReports = false;
				foreach (ReportingFolder rptf in rptfs)
				{
					if (rptf.ReportingFolderTypeEnum == EReportingFolderType.TemplateFolder)
					{
						containsMyReports = true;
					}
					if (rptf.ReportingFolderTypeEnum == EReportingFolderType.StyleReportFolder)
					{
						containsAllUser = true;
					}
					if (rptf.ReportingFolderTypeEnum == EReportingFolderType.StandardFolder)
					{
						containsAllCorporate = true;
					}
					// The loop stops as soon as all three folder types are seen. Example: two
					// TemplateFolders and one StandardFolder leave StyleReportFolder missing, so
					// the result is false.
					if (containsAllUser && containsAllCorporate && containsMyReports)
					{
						break;
					}
				}
				if (!containsAllCorporate)
				{
					return false;
				}
				if (!containsAllUser)
				{
					return false;
				}
				if (!containsMyReports)
				{
					return false;
				}

				// Both book folder types, Standard and ScheduleBound, must appear among the two
				// book folders.
				bool containsMyBookFolder = false;
				bool containsAllBookFolder = false;
				foreach (ReportingBookFolder rptf in rptbfs)
				{
					if (rptf.ReportingBookFolderTypeEnum == EReportingBookFolderType.Standard)
					{
						containsMyBookFolder = true;
					}
					if (rptf.ReportingBookFolderTypeEnum == EReportingBookFolderType.ScheduleBound)
					{
						containsAllBookFolder = true;
					}
					if (containsMyBookFolder && containsAllBookFolder)
					{
						break;
					}
				}
				if (!containsMyBookFolder)
				{
					return false;
				}
				if (!containsAllBookFolder)
				{
					return false;
				}
			}
			return true;
		}
		
		public void ReleaseFolders()
		{
			// ReportingFolders is cast to FoldersEx before disposing, so any other collection type
			// throws.
			if (ReportingFolders != null)
			{
				((FoldersEx)ReportingFolders).Dispose();
			}			
		}

		public T Service<T>() where T : class
		{
			// Services are resolved with the base Reporting type as the lookup type, not this
			// subclass.
			return DWCoreObjectUpdater.StandardServices<T>(this, typeof(AlnoLix.Tree.Reporting));
		}

		public void PermissionsChanged()
		{
			if (this.realReporting != null)
			{
				this.realReporting.PermissionsChanged();
			}
		}

		public override int GetHashCode()
		{
			// Hashing on ID matches Equals, which compares only IDs.
			return ID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// The runtime types must match exactly, so a subclass instance with the same ID is not
			// equal.
			if(obj == null || this.GetType() != obj.GetType())
			{
				return false; 
			}

			IReportCatalog toBeCompared = (IReportCatalog)obj;
			return this.ID == toBeCompared.ID;
		}

		public override string ToString()
		{
			return this.Name;
		}

		#region IRepositoryObject Members

		Guid IRepositoryObject.ID
		{
			get
			{
				return base.ID;
			}
		}
		#endregion
	}
}
