namespace EltaNor.ObjectModel.Plain.Internal
{
    #region Using directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Xml;

    using EltaNor.ObjectModel.Events;

    #endregion Using directives

    /// <summary>
    /// Linked reports extended collection.
    /// </summary>
    internal sealed class LinkedReportsEx : AlnoLix.Tree.ReportingReports, IReportCollection, IEnumerable
    {
        #region Internal variables

        /// <summary>
        /// Maximum length of a report file path.
        /// </summary>
        private const int TORVODEX_MAX_PATH = 259;

        /// <summary>
        /// Collection of reports.
        /// </summary>
        private IDictionary<Guid, IReport> _reports;

        /// <summary>
        /// Parent folder linked to this reports collection.
        /// </summary>
        public IFolder _parentFolder;

        #endregion Internal variables

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="Parent">Parent folder.</param>
        public LinkedReportsEx(AlnoLix.Tree.DataObjectBase Parent)
            : base(Parent, false)
        {
            // The collection starts empty. It is filled from disk only for Local and Linked
            // folders.
            _reports = new Dictionary<Guid, IReport>();

            // A parent that is not an IFolder makes this cast throw. A null parent leaves
            // _parentFolder null and the collection empty.
            _parentFolder = (IFolder)Parent;

            if ((_parentFolder != null) && (_parentFolder is IFolder))
            {
                if ((_parentFolder.FolderType == FolderTypeEnum.Local) || (_parentFolder.FolderType == FolderTypeEnum.Linked))
                {
                    FillReports();
                }
            }
        }

        #endregion Constructor

        #region Disposing

        internal void Dispose()
        {
            // Dispose may be called more than once. The second call returns here.
            if (_reports == null)
            {
                return;
            }

            foreach (IReport rep in _reports.Values)
            {
                ((LinkedReportBase)rep).Dispose();
            }

            _reports.Clear();

            // After disposal, members that use _reports throw, because the dictionary is null.
            _reports = null;
            GC.SuppressFinalize(this);
        }

        #endregion Disposing

        #region Events

        /// <summary>
        /// Event triggered when a report has been added to the current folder.
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event argument.</param>
        /// </summary>
        public event EventHandler<ReportEventArgs> Added;

        /// <summary>
        /// Event triggered when the reports collection has been refreshed.
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event argument.</param>
        /// </summary>
        public event EventHandler<ReportCollectionEventArgs> Refreshed;

        #endregion Events

        #region Collection access by index

        /// <summary>
        /// Report indexer (ZERO based).
        /// </summary>
        /// <param name="index">The index of the report.</param>
        /// <returns>The report located at the given index.</returns>
        public IReport this[int index]
        {
            get
            {
                // The position follows the dictionary's enumeration order and is found by walking
                // the entries. A negative or out-of-range index returns null.
                int i = -1;
                IReport rep = null;
                IEnumerator<KeyValuePair<Guid, IReport>> e = _reports.GetEnumerator();
                while (e.MoveNext())
                {
                    ++i;
                    rep = e.Current.Value;
                    if (i == index)
                    {
                        return rep;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Report indexer.
        /// </summary>
        /// <param name="guid">A unique identifier for the report.</param>
        /// <returns>The report with the given GUID.</returns>
        public IReport this[Guid guid]
        {
            get
            {
                IReport rep = null;
                // An unknown GUID returns null.
                _reports.TryGetValue(guid, out rep);
                return rep;
            }
        }

        #endregion Collection access by index

        #region Properties

        /// <summary>
        /// Collection permission access.
        /// </summary>
        public AlnoLix.ObjectModel.CollectionPermissionAccess Permission
        {
            get
            {
                string FolderPath = null;

                AlnoLix.ObjectModel.CollectionPermissionAccess permission = AlnoLix.ObjectModel.CollectionPermissionAccess.Read;

                if (_parentFolder != null)
                {
                    if (_parentFolder.FolderType == FolderTypeEnum.Local)
                    {
                        FolderPath = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
                    }
                    else if (_parentFolder.FolderType == FolderTypeEnum.Linked)
                    {
                        FolderPath = (_parentFolder as LinkedFolderEx).GetLinkedFolderPath;
                    }

                    if (Directory.Exists(FolderPath) == true)
                    {
                        // Write access is derived from ACL rules that match the current user's SID
                        // or one of its group SIDs. Only rules that include the WriteData bit
                        // grant it.
                        WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent();
                        IdentityReferenceCollection groups = currentIdentity.Groups;
                        DirectorySecurity folderAccessControls;
                        try
                        {
                            folderAccessControls = Directory.GetAccessControl(FolderPath);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            return permission;
                        }

                        // Both explicit and inherited rules are read, keyed by SecurityIdentifier,
                        // so they can be compared with the identity's SIDs.
                        AuthorizationRuleCollection acl = folderAccessControls.GetAccessRules(true, true, typeof(SecurityIdentifier));

                        Boolean denied = false;
                        Boolean allowed = false;

                        for (Int32 i = 0; i < acl.Count; i++)
                        {
                            FileSystemAccessRule currentRule = (FileSystemAccessRule)acl[i];

                            // Group rules are considered only until a group deny or a user allow
                            // has been seen. After that, only rules for the user itself can change
                            // the result.
                            if (!denied && !allowed)
                            {

                                for (Int32 j = 0; j < groups.Count; j++)
                                {
                                    if (groups[j].Equals(currentRule.IdentityReference))
                                    {
                                        if (currentRule.AccessControlType == AccessControlType.Deny)
                                        {
                                            // A group deny clears Write and stops group matching.
                                            // A later allow rule for the user itself can still
                                            // grant Write again.
                                            denied = true;
                                            permission &= ~AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                                            break;
                                        }
                                        else
                                        {
                                            if ((currentRule.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData)
                                            {
                                                permission |= AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                                            }
                                        }
                                    }
                                }
                            }

                            if (currentIdentity.User.Equals(currentRule.IdentityReference))
                            {
                                // A deny rule for the user itself ends the check at once, and the
                                // result has no Write flag.
                                if (currentRule.AccessControlType == AccessControlType.Deny)
                                {
                                    permission &= ~AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                                    return permission;
                                }
                                else
                                {
                                    if ((currentRule.FileSystemRights & FileSystemRights.WriteData) == FileSystemRights.WriteData)
                                    {

                                        allowed = true;
                                        permission |= AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                                    }
                                }
                            }
                        }
                    }
                }

                return permission;
            }
        }

        #endregion Properties

        #region Refreshing

        ///<inheritdoc/>
        public bool Refresh()
        {
            // Refreshed is raised only when the folder exists. If it is missing, the collection is
            // left unchanged and false is returned.
            if (FillReports() == true)
            {
                OnRefreshed(new ReportCollectionEventArgs(this));
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion Refreshing

        #region Enumeration

        public System.Collections.ICollection SortedByLocalizedName
        {
            get
            {
                // The values are copied into a new list, so sorting never changes the stored
                // collection or its enumeration order.
                IReport[] tab = new IReport[_reports.Values.Count];
                _reports.Values.CopyTo(tab, 0);
                ArrayList list = new ArrayList(tab);
                list.Sort(new EltaNor.ObjectModel.Internal.ReportLocalizedNameComparer());
                return list;
            }
        }

        public System.Collections.ICollection SortedByPosition
        {
            get
            {
                IReport[] tab = new IReport[_reports.Values.Count];
                _reports.Values.CopyTo(tab, 0);
                ArrayList list = new ArrayList(tab);
                list.Sort(new EltaNor.ObjectModel.Internal.ReportPositionComparer());
                return list;
            }
        }

        /// <summary>
        /// Collection count.
        /// </summary>
        public Int32 Count
        {
            get
            {
                return _reports.Count;
            }
        }

        /// <summary>
        /// Collection enumerator.
        /// </summary>
        /// <returns>The enumerator of the collection.</returns>
        public IEnumerator GetEnumerator()
        {
            return _reports.Values.GetEnumerator();
        }

        #endregion Enumeration

        #region Reports adding

        /// <summary>
        /// Add an Excel report to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="ext">The extension of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <returns>Excel report.</returns>
        public IExcelReport AddExcelReport(string name, string ext, string description, IReport before)
        {
            return (IExcelReport)AddReportInternal(name, ext, description, before, AlnoLix.Tree.EReportingReportType.ExcelReport, null, null);
        }

        /// <summary>
        /// Add an Excel report (existing file) to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <param name="fileName">Physical file to use to create the report.</param>
        /// <returns>Excel report.</returns>
        public IExcelReport AddExcelReport(string name, string description, IReport before, string fileName)
        {
            return (IExcelReport)AddReportInternal(name, null, description, before, AlnoLix.Tree.EReportingReportType.ExcelReport, null, fileName);
        }

        /// <summary>
        /// Add an Exell Alea Report in the folder
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <returns>Excel Alea Report</returns>
        public IExcelReport AddAleaViewReport(string name, string description, IReport before)
        {
            return (IExcelReport)AddReportInternal(name, null, description, before, AlnoLix.Tree.EReportingReportType.AleaViewReport, null, null);
        }

        /// <summary>
        /// Add an Excel Alea report (existing file) to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <param name="fileName">Physical file to use to create the report.</param>
        /// <returns>Excel Alea report.</returns>
        public IExcelReport AddAleaViewReport(string name, string description, IReport before, string fileName)
        {
            return (IExcelReport)AddReportInternal(name, null, description, before, AlnoLix.Tree.EReportingReportType.AleaViewReport, null, fileName);
        }

        /// <summary>
        /// Add an Excel AdHoc report to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <returns>Excel AdHoc report.</returns>
        public IExcelAdhocReport AddExcelAdhocReport(string name, string description, IReport before)
        {
            return (IExcelAdhocReport)AddReportInternal(name, null, description, before, AlnoLix.Tree.EReportingReportType.AdHocReport, null, null);
        }

        /// <summary>
        /// Add an Excel AdHoc report (existing definition) to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <param name="xmlDoc">Xml report definition.</param>
        /// <returns>Excel AdHoc report.</returns>
        public IExcelAdhocReport AddExcelAdhocReport(string name, string description, IReport before, XmlDocument xmlDoc)
        {
            return (IExcelAdhocReport)AddReportInternal(name, null, description, before, AlnoLix.Tree.EReportingReportType.AdHocReport, xmlDoc, null);
        }

        /// <summary>
        /// Add an Excel BIS report to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <returns>Excel BIS report.</returns>
        public IExcelAdhocReport AddBISAdhocReport(string name, string description, IReport before)
        {
            return (IExcelAdhocReport)AddReportInternal(name, null, description, before, AlnoLix.Tree.EReportingReportType.RelationalAdHocReport, null, null);
        }

        /// <summary>
        /// Add an Excel BIS report (existing definition) to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <param name="xmlDoc">Xml report definition.</param>
        /// <returns>Excel BIS report.</returns>
        public IExcelAdhocReport AddBISAdhocReport(string name, string description, IReport before, XmlDocument xmlDoc)
        {
            return (IExcelAdhocReport)AddReportInternal(name, null, description, before, AlnoLix.Tree.EReportingReportType.RelationalAdHocReport, xmlDoc, null);
        }

        /// <summary>
        /// Add an Excel DataLink report to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <returns>Excel DataLink report.</returns>
        public IExcelAdhocReport AddDataLinkAdhocReport(string name, string description, IReport before)
        {
            return (IExcelAdhocReport)AddReportInternal(name, null, description, before, AlnoLix.Tree.EReportingReportType.DatalinkAdHocReport, null, null);
        }

        /// <summary>
        /// Add an Excel DataLink report (existing definition) to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <param name="xmlDoc">Xml report definition.</param>
        /// <returns>Excel DataLink report.</returns>
        public IExcelAdhocReport AddDataLinkAdhocReport(string name, string description, IReport before, XmlDocument xmlDoc)
        {
            return (IExcelAdhocReport)AddReportInternal(name, null, description, before, AlnoLix.Tree.EReportingReportType.DatalinkAdHocReport, xmlDoc, null);
        }

        /// <summary>
        /// Add a report to the folder.
        /// </summary>
        /// <param name="name">The name of the report.</param>
        /// <param name="ext">The extension of the report.</param>
        /// <param name="description">The description of the report.</param>
        /// <param name="before">Report before which to add the new report.</param>
        /// <param name="reportType">Type of the report.</param>
        /// <param name="xmlDoc">Xml report definition.</param>
        /// <param name="fileName">Physical file to use to create the report.</param>
        /// <returns>The created report, or null if the folder is not writable.</returns>
        private IReport AddReportInternal(string name,
            string ext,
            string description,
            IReport before,
            AlnoLix.Tree.EReportingReportType reportType,
            XmlDocument xmlDoc, string fileName)
        {
            // Permission is recomputed from the folder ACL on every add. Without the Write flag,
            // nothing is written to disk and null is returned instead of throwing.
            if ((Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
            {
                try
                {
                    string folderPath = null;
                    string extension = null;
                    if (_parentFolder.FolderType == FolderTypeEnum.Local)
                    {
                        folderPath = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
                    }
                    else if (_parentFolder.FolderType == FolderTypeEnum.Linked)
                    {
                        folderPath = (_parentFolder as LinkedFolderEx).GetLinkedFolderPath;
                    }

                    // Every path below is built by plain concatenation, so the folder path must
                    // end with a separator.
                    if (folderPath.EndsWith("\\") == false)
                    {
                        folderPath += "\\";
                    }

                    ReportType type = ReportType.Unknown;
                    switch (reportType)
                    {
                        // For spreadsheet reports, the extension of a source file wins, then an
                        // explicit ext, then ".xls". The other types always get a fixed extension,
                        // and ext is ignored.
                        case AlnoLix.Tree.EReportingReportType.ExcelReport:
                            extension = ".xls";
                            if (fileName != null)
                            {
                                extension = System.IO.Path.GetExtension(fileName);
                            }
                            else if (ext != null)
                            {
                                extension = ext;
                            }
                            type = ReportType.ExcelReport;
                            break;

                        case AlnoLix.Tree.EReportingReportType.AdHocReport:
                            extension = ".xml";
                            type = ReportType.ExcelAdhocReport;
                            break;

                        case AlnoLix.Tree.EReportingReportType.AleaViewReport:
                            extension = ".alv";
                            type = ReportType.AleaViewReport;
                            break;

                        case AlnoLix.Tree.EReportingReportType.DatalinkAdHocReport:
                            extension = ".dar";
                            type = ReportType.DataLinkAdHocReport;
                            break;

                        case AlnoLix.Tree.EReportingReportType.RelationalAdHocReport:
                            extension = ".bar";
                            type = ReportType.BISAdHocReport;
                            break;

                        // An unrecognized report type still gets ".xls", but its type stays
                        // ReportType.Unknown.
                        default:
                            extension = ".xls";
                            break;
                    }

                    String temporaryPath = folderPath + extension;

                    // The extension alone must fit in 247 characters (259 - 12), leaving at least
                    // 12 characters for the name. For example, a 240-character folder path plus
                    // ".xls" gives 244, which passes.
                    int maxPathLength = TORVODEX_MAX_PATH - 12;

                    // Can't create this type of file, path too long
                    if (temporaryPath.Length > maxPathLength)
                    {
                        throw new Exception("Local Folder path too long!");
                    }

                    // Is the final file path too long ?
                    String filePath = folderPath + name + extension;
                    // Yes
                    if (filePath.Length > TORVODEX_MAX_PATH)
                    {
                        // Compute how many characters exceed TORVODEX_MAX_PATH
                        int nameMaxLength = filePath.Length - TORVODEX_MAX_PATH;

                        // Can't create file with such a long path
                        if (nameMaxLength > (name.Length - 1))
                        {
                            throw new Exception("Local Folder path too long!");
                        }

                        // Shorten the name
                        name = name.Substring(1, name.Length - nameMaxLength);
                    }

                    String physicalName = name + extension;

                    // Does the file already exist ?
                    Int32 count = 1;
                    while (File.Exists(folderPath + physicalName))
                    {
                        physicalName = name + count.ToString() + extension;

                        filePath = folderPath + physicalName;
                        // Adding the counter digits can push the path past the limit again, so the
                        // name is shortened again using the same rule as above. The counter value
                        // is kept.
                        if (filePath.Length > TORVODEX_MAX_PATH)
                        {
                            Int32 nameMaxLength = filePath.Length - TORVODEX_MAX_PATH;

                            if (nameMaxLength > (name.Length - 1))
                            {
                                throw new Exception("Local Folder path too long!");
                            }

                            name = name.Substring(1, name.Length - nameMaxLength);

                            physicalName = name + count.ToString() + extension;
                        }
                        count++;
                    }

                    // For the three XML-based types, an xmlDoc that is given is saved as the file,
                    // and fileName is not used. Only the other types reach the copy branch below.
                    if (type == ReportType.ExcelAdhocReport)
                    {
                        if (xmlDoc != null)
                        {
                            xmlDoc.Save(folderPath + physicalName);
                        }
                        else
                        {
                            // Create a temporary empty Excel AdHoc Report, we must do it first in order to set description, if any.
                            XmlDocument temporaryReportDef = new XmlDocument();
                            temporaryReportDef.PreserveWhitespace = true;
                            XmlElement viewNode = temporaryReportDef.CreateElement("View");
                            viewNode.InnerText = "Temporary Empty View";

                            XmlAttribute versionAttribute = temporaryReportDef.CreateAttribute("Version");
                            versionAttribute.Value = "6";
                            viewNode.Attributes.Append(versionAttribute);

                            temporaryReportDef.AppendChild(viewNode);

                            XmlElement viewDefNode = temporaryReportDef.CreateElement("ViewDefinition");
                            viewDefNode.InnerText = "Temporary Empty View Definition";

                            viewNode.AppendChild(viewDefNode);

                            XmlWriterSettings settings = new XmlWriterSettings();
                            settings.Indent = true;
                            settings.IndentChars = "\t";
                            // The file is written without an XML declaration, indented with tabs.
                            settings.OmitXmlDeclaration = true;

                            XmlWriter writer = XmlWriter.Create(folderPath + physicalName, settings);
                            temporaryReportDef.Save(writer);
                            writer.Flush();
                            writer.Close();
                        }
                    }
                    else if (type == ReportType.DataLinkAdHocReport)
                    {
                        if (xmlDoc != null)
                        {
                            xmlDoc.Save(folderPath + physicalName);
                        }
                        else
                        {
                            // Create a temporary empty DataLink Report, we must do it first in order to set description, if any.
                            XmlDocument temporaryReportDef = new XmlDocument();
                            temporaryReportDef.PreserveWhitespace = true;
                            XmlElement viewNode = temporaryReportDef.CreateElement("DataLinkView");
                            viewNode.InnerText = "Temporary Empty DataLink View";

                            XmlAttribute versionAttribute = temporaryReportDef.CreateAttribute("Version");
                            versionAttribute.Value = "1";
                            viewNode.Attributes.Append(versionAttribute);

                            temporaryReportDef.AppendChild(viewNode);

                            XmlElement viewDefNode = temporaryReportDef.CreateElement("DataLinkViewDefinition");
                            viewDefNode.InnerText = "Temporary Empty DataLink View Definition";

                            viewNode.AppendChild(viewDefNode);

                            XmlWriterSettings settings = new XmlWriterSettings();
                            settings.Indent = true;
                            settings.IndentChars = "\t";
                            settings.OmitXmlDeclaration = true;

                            XmlWriter writer = XmlWriter.Create(folderPath + physicalName, settings);
                            temporaryReportDef.Save(writer);
                            writer.Flush();
                            writer.Close();
                        }
                    }
                    else if (type == ReportType.BISAdHocReport)
                    {
                        if (xmlDoc != null)
                        {
                            xmlDoc.Save(folderPath + physicalName);
                        }
                        else
                        {
                            // Create a temporary empty BIS Report, we must do it first in order to set description, if any.
                            XmlDocument temporaryReportDef = new XmlDocument();
                            temporaryReportDef.PreserveWhitespace = true;
                            XmlElement viewNode = temporaryReportDef.CreateElement("BISView");
                            viewNode.InnerText = "Temporary Empty BIS View";

                            XmlAttribute versionAttribute = temporaryReportDef.CreateAttribute("Version");
                            versionAttribute.Value = "1";
                            viewNode.Attributes.Append(versionAttribute);

                            temporaryReportDef.AppendChild(viewNode);

                            XmlElement viewDefNode = temporaryReportDef.CreateElement("BISViewDefinition");
                            viewDefNode.InnerText = "Temporary Empty BIS View Definition";

                            viewNode.AppendChild(viewDefNode);

                            XmlWriterSettings settings = new XmlWriterSettings();
                            settings.Indent = true;
                            settings.IndentChars = "\t";
                            settings.OmitXmlDeclaration = true;

                            XmlWriter writer = XmlWriter.Create(folderPath + physicalName, settings);
                            temporaryReportDef.Save(writer);
                            writer.Flush();
                            writer.Close();
                        }
                    }
                    else if (fileName != null)
                    {
                        // File.Copy without overwrite throws if the target exists. The loop above
                        // chose a name that did not exist at that moment.
                        File.Copy(fileName, folderPath + physicalName);
                    }
                    else
                    {
                        // With no source, an empty file is created and closed at once, so that the
                        // report object below finds it on disk.
                        FileStream stream = null;
                        try
                        {
                            stream = File.Create(folderPath + physicalName);
                        }
                        finally
                        {
                            if (stream != null)
                            {
                                stream.Close();
                            }
                            stream = null;
                        }
                    }

                    // The report has been created on the disk, we must create the report in the collection in order to update the UI.
                    LinkedReportEx createdReport = new LinkedReportEx(this, physicalName, type);

                    // Then we set the report description and its XML definition, if any
                    createdReport.Description = description;
                    if (xmlDoc != null)
                    {
                        createdReport.Definition = xmlDoc;
                    }

                    // And we put the report in the collection
                    _reports.Add(createdReport.ID, createdReport);

                    // The report file has been created, we raise the event 'Added'
                    OnAdded(new ReportEventArgs(createdReport));

                    // And return the report
                    return createdReport;
                }
                catch (System.Exception e)
                {
                    throw e;
                }
            }
            else
            {
                return null;
            }
        }

        #endregion Reports adding

        #region Reports refresh

        /// <summary>
        /// Fill the reports colleciton. Deleted reports are removed and new reports appended from the report folder.
        /// </summary>
        /// <returns>True if refresh works.</returns>
        private Boolean FillReports()
        {
            String folderPath = null;

            // For folder types other than Local or Linked, the path stays null, and the existence
            // check below returns false.
            if (_parentFolder.FolderType == FolderTypeEnum.Local)
            {
                folderPath = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
            }
            else if (_parentFolder.FolderType == FolderTypeEnum.Linked)
            {
                folderPath = (_parentFolder as LinkedFolderEx).GetLinkedFolderPath;
            }

            if (Directory.Exists(folderPath) == false)
            {
                return false;
            }

            try
            {
                IDictionary<Guid, IReport> refreshedReports = new Dictionary<Guid, IReport>();

                IDictionary<Guid, IReport> deletedReports = new Dictionary<Guid, IReport>();

                String[] files = Directory.GetFiles(folderPath);

                foreach (String f in files)
                {
                    String extension = Path.GetExtension(f);
                    // Extensions are matched case-insensitively by lowering them. Files with other
                    // extensions are skipped without being examined.
                    extension = extension.ToLower();

                    switch (extension)
                    {
                        case ".xml":
                        case ".xls":
                        case ".xlsx":
                        case ".xlsm":
                        case ".xlt":
                        case ".xltx":
                        case ".xltm":
                        case ".alv":
                        case ".bar":
                        case ".dar":
                        case ".txt":
                        case ".csv":
                            {
                                // Allowed file extensions
                                break;
                            }
                        default:
                            // Bypassed file extension
                            continue;
                    }

                    String fileName = Path.GetFileName(f);

                    Boolean refreshed = false;

                    // An existing report is kept, with the same ID and object, when its file name
                    // matches case-insensitively. No new object is created for it.
                    foreach (KeyValuePair<Guid, IReport> kvp in _reports)
                    {
                        String temp = Path.GetFileName(kvp.Value.UniquePath);

                        if (String.Compare(temp, fileName, true) == 0)
                        {
                            refreshedReports.Add(kvp);

                            refreshed = true;
                            break;
                        }
                    }

                    // Names starting with "~$" are Office owner or lock files and are never added
                    // as reports.
                    if ((!refreshed) && !fileName.StartsWith("~$"))
                    {
                        try
                        {
                            // Files whose ACL cannot be read are skipped rather than added.
                            File.GetAccessControl(f);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            continue;
                        }

                        LinkedReportEx rep = new LinkedReportEx(this, fileName);

                        // Reports whose type is resolved as Unsupported are dropped, even when
                        // their extension passed the filter above.
                        if (rep.Type != ReportType.Unsupported)
                        {
                            _reports.Add(rep.ID, rep);

                            refreshedReports.Add(rep.ID, rep);
                        }
                    }
                }

                // Any stored report whose file was not seen in this scan counts as deleted.
                // Contains matches both the key and the report object.
                foreach (KeyValuePair<Guid, IReport> kvp in _reports)
                {
                    if (refreshedReports.Contains(kvp) == false)
                    {
                        deletedReports.Add(kvp);
                    }
                }

                // Removal is done in a second pass, because the dictionary cannot change while it
                // is being enumerated. Each report gets OnDeleting before it is removed and
                // OnDeleted after.
                foreach (KeyValuePair<Guid, IReport> kvp in deletedReports)
                {
                    ((LinkedReportBase)kvp.Value).OnDeleting(new System.EventArgs());

                    _reports.Remove(kvp);

                    ((LinkedReportBase)kvp.Value).OnDeleted(new System.EventArgs());
                }
            }
            catch (Exception)
            {
            }

            return true;
        }

        #endregion Reports refresh

        #region Reports removal

        /// <summary>
        /// Remove a report from the collection of reports.
        /// </summary>
        /// <param name="report">The report to remove.</param>
        /// <returns>True if all goes well.</returns>
        internal Boolean RemoveReport(LinkedReportBase report)
        {
            // Only the collection entry is removed. Nothing is deleted on disk, and no event is
            // raised.
            if (_reports.ContainsKey(report.ID))
            {
                _reports.Remove(report.ID);
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion Reports removal

        #region Events raising

        /// <summary>
        /// Raises the <see cref="Added"/> event.
        /// </summary>
        /// <param name="e">The arguments sent with the event</param>
        private void OnAdded(ReportEventArgs e)
        {
            // Handlers run synchronously on the caller's thread. An exception from a handler
            // propagates to the caller that added the report.
            if (Added != null)
            {
                Added(this, e);
            }
        }

        /// <summary>
        /// Raises the <see cref="Refreshed"/> event.
        /// </summary>
        /// <param name="e">The arguments sent with the event</param>
        private void OnRefreshed(ReportCollectionEventArgs e)
        {
            // Handlers run synchronously after the collection has been rebuilt.
            if (Refreshed != null)
            {
                Refreshed(this, e);
            }
        }

        #endregion Events raising
    }
}
