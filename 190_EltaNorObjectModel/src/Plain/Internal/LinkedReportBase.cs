/*
 * Models a report stored as a single file on disk, with Windows ACL checks on that file deciding
 * what the caller may do. Renames and extension changes are only staged in a pending relative
 * path; Update applies them by saving, moving or rewriting the file, while Refresh reloads state
 * and Delete removes the file. The XML definition is cached and reloaded whenever the file's
 * last-write time changes. Whether the file is in use is found by trying to open it, and most
 * mutators consult that probe and Permission first. Subclasses supply the location and path
 * properties that every file operation goes through.
 */
#region Using Directives

using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml;

using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.Events;
using EltaNor.ObjectModel.Resources;
using EltaNor.ObjectModel.bridaLor;
using QuateTo.ObjectModel;

#endregion

namespace EltaNor.ObjectModel.Plain.Internal
{
	/// <summary>
	/// Identity is a per-instance GUID, so two objects for the same file are not equal.
	/// </summary>
	internal abstract class LinkedReportBase : ReportingReport, ILinkedReport
	{
		#region Fields

		/// <summary>
		/// Guid.Empty marks a disposed instance, which makes a second Dispose call do nothing.
		/// </summary>
		private Guid _guid = Guid.Empty;
		/// <summary>
		/// Null when the constructor's parent is not a LinkedReportsEx; Parent, Refresh and Delete
		/// then have no collection to work with.
		/// </summary>
		protected LinkedReportsEx _parentReports;
		protected string _sReportRelativePath;
		/// <summary>
		/// Pending name including extension, written by the UniqueName and Extension setters and
		/// committed and cleared by Update.
		/// </summary>
		protected string _sReportRelativePathNew;
		private ReportType _reportType;
		protected XmlDocument _xmlDoc;
		protected string _description;
		private WritebackMode writebackMode;
		/// <summary>
		/// Raw file bytes staged for Update to write over the report file.
		/// </summary>
		private byte[] _fileStream;
		/// <summary>
		/// UTC last-write time of the file when Definition was last loaded; MinValue means nothing
		/// has been loaded yet.
		/// </summary>
		protected DateTime _timeStamp = DateTime.MinValue;
		/// <summary>
		/// Recomputed on every IsOpened read, so it only holds the latest probe result.
		/// </summary>
		private bool _isOpened;

        #endregion

		#region Constructors

		public LinkedReportBase(DataCollectionBase Parent, string sPath, ReportType type)
            : base(Parent, false)
		{
            _parentReports = Parent as LinkedReportsEx;
			// A fresh GUID for every instance gives ID, Equals and GetHashCode their identity.
			_guid = System.Guid.NewGuid();
			_reportType = type;
			_isOpened = false;
		}

		#endregion

		#region Methods and properties

		#region Public

        public abstract string UniquePath
        {
            get;
        }

        public abstract ReportLocation ReportLocation
        {
            get;
        }

        public abstract string FilePath
        {
            get;
        }

        public abstract string FileFullPath
        {
            get;
        }

        public void Dispose()
		{
			// Already disposed, so the cleanup below must not run twice.
			if (_guid == System.Guid.Empty)
				return;

			// A local report whose file is gone keeps no entry in the shared properties store
			// keyed by its full path.
			if ((this.ReportLocation == ReportLocation.Local) && (!File.Exists(this.FileFullPath)))
				ReportsProperties.GetReportsProperties.RemoveReportProperty(FileFullPath);
			
			_parentReports = null;
			_guid = System.Guid.Empty;
			_sReportRelativePath = null;
			_xmlDoc = null;
			_description = null;
			_fileStream = null;
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Implementation of IReport

		public event EventHandler<EventArgs> Refreshed;

		public event EventHandler<EventArgs> Updated;

		public event EventHandler<EventArgs> Deleting;

		public event EventHandler<EventArgs> Deleted;

		#endregion

		#region Implementation of IRepositoryObject

		public Guid ID { get { return _guid; } }

		#endregion

		#region Implementation of INamedRepositoryObject

		/// <summary>
		/// Name is always null here; UniqueName and LocalizedName carry the report's name.
		/// </summary>
		public IString Name { get { return null; } }

		public string UniqueName
		{
			get
			{
				return _sReportRelativePath;
			}
			set
			{
				// Without Modify the assignment is silently ignored.
				if ((Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
				{
					bool bOpened = IsOpened;
					if (!bOpened)
					{
						if (value == _sReportRelativePath)
							return;					// Nothing to do

						// The current extension is appended, so value "Sales" with current path
						// "Q1.xml" stages "Sales.xml".
						_sReportRelativePathNew = value;
						_sReportRelativePathNew += this.Extension;

						// Joins with exactly one backslash, whether or not FilePath already ends
						// with one.
						string sNewFilePath = FilePath + (FilePath.EndsWith("\\") ? "" : "\\") + _sReportRelativePathNew;
						if (File.Exists(sNewFilePath))
						{
							if (Parent != null)
							{
								// A file with the target name already exists, so the pending
								// rename is dropped and Update will not overwrite it.
								Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Add(QuateTo.Tools.MessageLevel.Warning, Strings.ERROR_CannotRename_Report2);
								_sReportRelativePathNew = null;
							}
							return;
						}
					}
					else
					{
						// An open file cannot be renamed, so only a warning is pushed and nothing
						// is staged.
						Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Add(QuateTo.Tools.MessageLevel.Warning, Strings.ERROR_CannotRename_Report);
					}
				}
			}
		}

        public string LocalizedName
        {
            get
            {
                // Setting goes through UniqueName, so the extension is re-added and the same
                // permission and lock checks apply.
                return Path.GetFileNameWithoutExtension(UniqueName);
            }
            set
            {
                UniqueName = value;
            }
        }

		public string Extension
		{
			get
			{
				// Reads the committed path, not a staged rename.
				return Path.GetExtension(_sReportRelativePath);
			}
			set
			{
				if ((Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
				{
                    bool bOpened = IsOpened;
					if (!bOpened)
					{
						// Comparison ignores case, so ".XML" over ".xml" stages nothing.
						if (string.Compare(this.Extension, value, StringComparison.InvariantCultureIgnoreCase) != 0)
						{
							// With no rename pending, the extension change starts from the current
							// path; otherwise it is applied on top of the staged name, so
							// "Sales.xml" with ".xlsx" becomes "Sales.xlsx".
							if ((_sReportRelativePathNew == null) || (_sReportRelativePathNew == string.Empty))
								_sReportRelativePathNew = _sReportRelativePath;
							_sReportRelativePathNew = Path.ChangeExtension(_sReportRelativePathNew, value);	
							
						}
					}
				}		
			}
		}

		#endregion

		#region Implementation of ILocalizableRepositoryObject

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public IString LocalizedDescription
		{
			get { return null; }
		}

		public WritebackMode WritebackMode
		{
			get
			{
				return this.writebackMode;
			}
			set
			{
				this.writebackMode = value;
			}
		}

		#endregion

		#region Implementation of ILocalizableObject

		/// <summary>
		/// Holds bytes, not a stream; Update writes them to disk. The setter needs Modify and an
		/// unopened file.
		/// </summary>
		public byte[] FileStream
		{
			get
			{
				return _fileStream;
			}
			set
			{
				if ((Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
				{
					bool bOpened = IsOpened;
					if (!bOpened)
						_fileStream = value;
				}
			}
		}

		#endregion

		#region Implementation of ICheckable

		public virtual ObjectPermissionAccess Permission
		{
			get
			{
				// Starts with no rights; a missing file can gain only Modify, never Delete.
				ObjectPermissionAccess Access = 0;
				string sFileName = this.FileFullPath;
				if (File.Exists(sFileName))
				{
					bool bDelete_Allowed = false;
					bool bWrite_Allowed = false;
					bool bDelete_Allowed_User = false;
					bool bDelete_Denied_User = false;
					bool bWrite_Allowed_User = false;
					bool bWrite_Denied_User = false;
					bool bDelete_Denied = false;
					bool bWrite_Denied = false;

					// Rules are matched against both the user's own SID and every group SID of the
					// current Windows identity.
					WindowsIdentity currentUser = WindowsIdentity.GetCurrent();

					IdentityReferenceCollection userGroupNameCollection = currentUser.Groups;

					FileSecurity fileSecurity = File.GetAccessControl(sFileName);
					// Includes explicit and inherited rules, with identities as SIDs so they
					// compare directly with the token's SIDs.
					AuthorizationRuleCollection collRules = fileSecurity.GetAccessRules(true, true, typeof(SecurityIdentifier));
					for (int i = 0; i < collRules.Count; i++)
					{
						FileSystemAccessRule fileAccRule = (FileSystemAccessRule)collRules[i];
						for (int j = 0; j < userGroupNameCollection.Count; j++)
						{
							// Rules for one of the user's groups set the group-level flags.
							if (userGroupNameCollection[j].Equals(fileAccRule.IdentityReference))
							{
								if (fileAccRule.AccessControlType == AccessControlType.Deny)
								{
									if ((fileAccRule.FileSystemRights & FileSystemRights.Delete) == FileSystemRights.Delete)
										bDelete_Denied = true;
									// Only a rule holding every bit of the composite Modify right
									// counts; a rule granting just Write does not.
									if ((!bWrite_Allowed_User) && (fileAccRule.FileSystemRights & FileSystemRights.Modify) == FileSystemRights.Modify)
										bWrite_Denied = true;
								}
								else
								{
									if ((fileAccRule.FileSystemRights & FileSystemRights.Delete) == FileSystemRights.Delete)
										bDelete_Allowed = true;
									if ((fileAccRule.FileSystemRights & FileSystemRights.Modify) == FileSystemRights.Modify)
										bWrite_Allowed = true;
								}
							}
						}

						// Rules naming the user's own SID set the user-level flags, which take
						// precedence below.
						if (currentUser.User.Equals(fileAccRule.IdentityReference))
						{

							if (fileAccRule.AccessControlType == AccessControlType.Deny)
							{
								if ((fileAccRule.FileSystemRights & FileSystemRights.Delete) == FileSystemRights.Delete)
									bDelete_Denied_User = true;
								if ((fileAccRule.FileSystemRights & FileSystemRights.Modify) == FileSystemRights.Modify)
									bWrite_Denied_User = true;
							}
							else
							{
								if ((fileAccRule.FileSystemRights & FileSystemRights.Delete) == FileSystemRights.Delete)
									bDelete_Allowed_User = true;
								if ((!bWrite_Denied_User) && (fileAccRule.FileSystemRights & FileSystemRights.Modify) == FileSystemRights.Modify)
									bWrite_Allowed_User = true;
							}
						}
					}

					// User deny beats everything, user allow beats group deny, and a group allow
					// counts only with no group deny; group allow plus group deny of Modify and no
					// user rule gives no Modify.
					if (bDelete_Denied_User == false)
					{
						if ((bDelete_Allowed_User == true) || (bDelete_Allowed == true && bDelete_Denied == false))
							Access |= ObjectPermissionAccess.Delete;
					}

					if (bWrite_Denied_User == false)
					{
						if ((bWrite_Allowed_User == true) || (bWrite_Allowed == true && bWrite_Denied == false))
							Access |= ObjectPermissionAccess.Modify;
					}
					// The read-only attribute removes Modify even when the ACL grants it.
					FileInfo fi = new FileInfo(sFileName);
					if (fi.IsReadOnly)
						Access = Access & ~ObjectPermissionAccess.Modify;

				}
				else if ((_parentReports != null) && ((_parentReports.Permission & CollectionPermissionAccess.Insert) == CollectionPermissionAccess.Insert))
				{
					// A not-yet-created file is writable if the parent collection allows inserts,
					// so a new report can be saved.
					Access |= ObjectPermissionAccess.Modify;
				}

				return Access;
			}
		}

		public CheckStatus CheckStatus
		{
			get
			{
				return CheckStatus.CheckedIn;
			}
		}

		public bool HasNewParent
		{
			get
			{
				return false;
			}
		}

		public string CheckedOutBy
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region Implementation of IReport

		public IFolder Parent
		{
			get
			{
				if (_parentReports == null)
					return null;
				return _parentReports._parentFolder;
			}
		}

		public IReport Before
		{
			get
			{
				return null;
			}
			set
			{

			}
		}

		public ReportType Type
		{
			get
			{
				// The type is derived once from the extension and cached; Unknown means it is
				// derived again.
				if (_reportType == ReportType.Unknown)
				{
					string ext = Path.GetExtension(_sReportRelativePath);
					ext = ext.ToUpper();
					switch (ext)
					{
						// Leaves the type Unknown, so this check repeats on every read.
						case ".ORP":
							break;
						case ".DAR":
							_reportType = ReportType.DataLinkAdHocReport;
							break;
						case ".BAR":
							_reportType = ReportType.BISAdHocReport;
							break;
                        case ".ALV":
                            _reportType = ReportType.AleaViewReport;
                            break;
						// XML content decides between the two Excel kinds; if the file is missing
						// or anything throws, the type stays Unknown and is retried later.
						case ".XML":
                            try
                            {
                                if (File.Exists(this.FileFullPath))
                                {
                                    XmlDocument xmlDoc = new XmlDocument();
                                    FileStream fs = null;
                                    try
                                    {
                                        // Shares read-write so a file another process holds can
                                        // still be read.
                                        fs = File.Open(this.FileFullPath, FileMode.Open,
                                                FileAccess.Read, FileShare.ReadWrite);
                                    }
                                    catch (IOException)
                                    {
                                        //Nothing to do, file stream remains null
                                    }
                                    // If the open failed, the empty document has no ViewDefinition
                                    // elements and the report becomes ExcelReport.
                                    if (fs != null)
                                    {
                                        xmlDoc.Load(fs);
                                        fs.Close();
                                        fs = null;
                                    }
                                    XmlNodeList xnList = xmlDoc.GetElementsByTagName("ViewDefinition");
                                    // Exactly one ViewDefinition directly under a View element
                                    // means an ad hoc report; zero, two or a different parent
                                    // means ExcelReport.
                                    if (xnList.Count == 1 && xnList.Item(0).ParentNode.Name == "View")
                                    {
                                        // Only one View, it is an ExcelAdhocReport
                                        _reportType = ReportType.ExcelAdhocReport;
                                    }
                                    else
                                    {
                                        // Otherwise it is an ExcelReport
                                        _reportType = ReportType.ExcelReport;
                                    }
                                }
                            }
                            catch (Exception) { }
							break;
						case ".XLS":
						case ".XLSX":
						case ".XLSM":
						case ".XLT":
						case ".XLTX":
						case ".CSV":
						case ".TXT":
						case ".XLK":
							_reportType = ReportType.ExcelReport;
							break;
						// No extension or any unlisted extension falls back to ExcelReport.
						case "":
							_reportType = ReportType.ExcelReport;
							break;
						default:
							_reportType = ReportType.ExcelReport;
							break;
					}

				}

				return _reportType;
			}
		}

		public bool IsOfficePlusReport
		{
			get { return true; }
		}

		public bool IsApplicationStudioReport
		{
			get { return false; }
		}

		public XmlDocument Definition
		{
			get
			{
				if (File.Exists(this.FileFullPath))
				{
					FileInfo fi = new FileInfo(this.FileFullPath);
					DateTime dateTime = fi.LastWriteTimeUtc;
					// Reloads when the file's write time differs from the cached one or nothing is
					// cached; otherwise the cached document is returned unchanged.
					if ((_timeStamp.CompareTo(dateTime) != 0) || (_xmlDoc == null))
					{
						_timeStamp = dateTime;

						XmlDocument xmlDef = new XmlDocument();
						xmlDef.Load(this.FileFullPath);
						if (xmlDef != null)
							this.Definition = xmlDef;
					}
				}

				return _xmlDoc;
			}
			set
			{
				// Null is rejected; a malformed file fails earlier, inside XmlDocument.Load in the
				// getter.
				if ((value == null) ||
					(value.InnerXml == null))
					throw new ArgumentException("Xml definition of the report is not valid.");
				_xmlDoc = value;
			}
		}

		public bool IsOpened
		{
			get
			{
				// Missing files and access-denied errors both report not opened.
				_isOpened = false;
				FileStream fs = null;
				try
				{
					if (!File.Exists(this.FileFullPath))
						return false;

					// Opening with the default read-write access fails with an IOException while
					// another process holds the file; the probe closes its own handle in the
					// finally block.
					fs = new FileStream(FileFullPath, FileMode.OpenOrCreate); //open the file       
				}
				catch (UnauthorizedAccessException)
				{
					// No right assign on file or directory
				}
				catch (IOException)
				{
					// Any IOException, not just a sharing violation, counts as opened.
					_isOpened = true;
				}
				finally
				{
					if (fs != null)
						fs.Close();
				}

				return _isOpened;
			}
		}

		public DateTime TimeStamp
		{
			get { return _timeStamp; }
			set { _timeStamp = value; }
		}

		internal IProperties Properties
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region Implementation of ILinkedReport

		public IReportBase RealReport
		{
			get
			{
				return null;
			}
		}

		#endregion

		#region NewInterface

		public bool Refresh()
		{
			if (System.IO.File.Exists(this.FileFullPath))
			{
				// Ad hoc reports reload their XML into the existing document; load errors are
				// swallowed and the old content remains.
				if ((this.Type == ReportType.ExcelAdhocReport) || (this.Type == ReportType.BISAdHocReport) || (this.Type == ReportType.DataLinkAdHocReport))
				{
					try
					{
						_xmlDoc.Load(this.FileFullPath);
					}
					catch (Exception)
					{
					}
				}
                else if (ReportLocation == ReportLocation.Local)
				{
					// Other local reports take description and writeback mode from the properties
					// store, if it has an entry for this path.
					ReportsProperties reportsPropertiesHandler = ReportsProperties.GetReportsProperties;
					ReportProperty reportProperty = reportsPropertiesHandler.GetReportProperty(FileFullPath);
					if (reportProperty != null)
					{
						_description = reportProperty.Description;
						WritebackMode = reportProperty.WritebackMode;
					}
				}

				this.OnRefreshed(EventArgs.Empty);
				return true;
			}
			else
			{
				// The file is gone, so the report leaves its collection and OnDeleted disposes it;
				// the caller gets false.
				_parentReports.RemoveReport(this);
				OnDeleted(EventArgs.Empty);
				return false;
			}
		}

		private void OnRefreshed(EventArgs e)
		{
			if (Refreshed != null)
				Refreshed(this, e);
		}

		public bool Update()
		{
			if ((Permission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
			{

			    // Lock state is sampled once here; the byte write below checks again just before
			    // writing.
			    bool bOpened = IsOpened;

			    if ((Type == ReportType.ExcelAdhocReport) || (Type == ReportType.BISAdHocReport) || (Type == ReportType.DataLinkAdHocReport))
			    {
			        if(_xmlDoc != null)
			        {
			            try
			            {
			                string sOldfilename = null;
			                // A staged rename is committed only when the file is not open; the XML
			                // is still saved under the current name otherwise.
			                if (!bOpened)
			                {
			                    if (!string.IsNullOrEmpty(_sReportRelativePathNew))
			                    {
			                        // The full path is read before the swap so the old file can be
			                        // deleted once the save has happened.
			                        sOldfilename = FileFullPath;
			                        _sReportRelativePath = _sReportRelativePathNew;
			                        _sReportRelativePathNew = null;
			                    }
			                }

			                _xmlDoc.Save(this.FileFullPath);

			                if (!string.IsNullOrEmpty(sOldfilename))
			                    File.Delete(sOldfilename);
			            }
			            catch (Exception ex)
			            {
			                // Any save or delete failure is rethrown wrapped, with the original as
			                // inner exception.
			                throw new Exception("Cannot write file!", ex);
			            }
			        }
			    }
			    else
			    {
			        if (!string.IsNullOrEmpty(_sReportRelativePathNew))
			        {
			            if (!bOpened)
			            {
			                // The old full path is captured before the swap, and FileFullPath is
			                // read again afterwards as the move destination.
			                string sOldfilename = FileFullPath;
			                _sReportRelativePath = _sReportRelativePathNew;
			                _sReportRelativePathNew = null;
			                File.Move(sOldfilename, FileFullPath);
			            }
			            else
			            {
			                Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Add(QuateTo.Tools.MessageLevel.Warning, Strings.ERROR_CannotRename_Report);
			            }
			        }

			        // Only LinkedReportEx persists description, writeback mode and the file's
			        // current write time to the properties store, keyed by full path.
			        if (this is LinkedReportEx)
			        {
			            ReportsProperties reportsPropertiesHandler = ReportsProperties.GetReportsProperties;
			            FileInfo fi = new FileInfo(this.FileFullPath);
			            _timeStamp = fi.LastWriteTimeUtc;
			            reportsPropertiesHandler.SetReportProperty(FileFullPath, _description, this.writebackMode,
			                                                       _timeStamp);
			        }

			        if (FileStream != null)
			        {
			            // FileMode.Create truncates an existing file, so the staged bytes replace
			            // the whole content.
			            if (!IsOpened)
			            {
			                FileStream fs = null;
			                try
			                {
			                    fs = new FileStream(FileFullPath, FileMode.Create, System.IO.FileAccess.Write);
			                    fs.Write(FileStream, 0, FileStream.Length);
			                    fs.Flush();
			                }
			                finally
			                {
			                    if (fs != null)
			                        fs.Close();
			                    fs = null;
			                }
			            }
			            else
			            {
			                Parent.ReportCatalog.Parent.Parent.Parent.Parent.MessageStack.Add(QuateTo.Tools.MessageLevel.Warning, Strings.ERROR_ReportLockedOrInUse);
			            }
			            // Cleared through its own setter, so the same Modify and lock checks
			            // decide whether the bytes are dropped.
			            FileStream = null;
			        }
			    }

			    OnUpdated(EventArgs.Empty);
			}
		    // Returns true even when Modify was missing and nothing was written.
		    return true;
		}

		private void OnUpdated(EventArgs e)
		{
			if (Updated != null)
				Updated(this, e);
		}

		public bool Delete()
		{
			// Without Delete the call does nothing and still returns true.
			if ((Permission & ObjectPermissionAccess.Delete) == ObjectPermissionAccess.Delete)
			{
				try
				{
					// Order matters: handlers see the report before the file is deleted, then it
					// leaves the collection, then Deleted fires and disposes it.
					OnDeleting(new Events.ReportEventArgs(this));
					File.Delete(this.FileFullPath);
					_parentReports.RemoveReport(this);
					OnDeleted(EventArgs.Empty);
				}
				catch (Exception)
				{
					// Steps already done before the failure, such as the file deletion, are not
					// undone.
					return false;
				}
			}
			return true;
		}

		internal void OnDeleting(EventArgs e)
		{
			if (Deleting != null)
				Deleting(this, e);
		}

		internal void OnDeleted(EventArgs e)
		{
			if (Deleted != null)
				Deleted(this, e);
			// Deleted handlers run before Dispose, so they can still read ID and paths.
			this.Dispose();
		}

		/// <summary>
		/// No check-out support: CanCheckOut says no, while the check-in and check-out calls below
		/// just report success.
		/// </summary>
		public bool CanCheckOut(CheckOutFlag flag)
		{
			return false;
		}

		public bool CheckOut()
		{
			return true;
		}

		public bool CheckIn()
		{
			return true;
		}

		public bool CheckIn(string comment)
		{
			return true;
		}

		public bool UndoCheckOut()
		{
			return true;
		}

		public T Service<T>() where T : class
		{
			return null;
		}

		#endregion //NewInterface

		#region Implementation of object
		
		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// Only objects of the exact same runtime type with the same GUID are equal.
			if(obj==null || GetType() != obj.GetType())
				return false;
			return ID==((LinkedReportBase)obj).ID;
		}

		public override string ToString()
		{
			return LocalizedName;
		}

		#endregion

		#endregion

        #region IRepositoryObject explicit implementation

        /// <summary>
        /// Forwards to the base class state; the same forwarding applies to IsNew below.
        /// </summary>
        bool IRepositoryObject.IsDeleted
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return base.IsDeleted;
            }
        }

        #endregion

        #region ICheckable explicit implementation

        bool ICheckable.IsNew
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return base.IsNew;
            }
        }

		#endregion
	}
}
