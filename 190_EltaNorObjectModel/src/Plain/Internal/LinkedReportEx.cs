#region Using directives

using System;
using System.IO;
using AlnoLix.Tree;
using System.Xml;

#endregion

namespace EltaNor.ObjectModel.Plain.Internal
{
    /// <summary>
    /// This class describes a report whose container folder is a linked
    /// folder in a remote server. This class derives from LinkedReportBase
    /// which derives from IReportItem. Location of the report is the linked
    /// folder which is on the server this program is connected to.
    /// </summary>
    internal sealed class LinkedReportEx : LinkedReportBase
    {
        #region Constructors

        /// <summary>
        /// Allows construction of a linked report with an unknown type
        /// </summary>
        /// <param name="Parent">
        /// Parent of this report. This must be of FolderType.Linked.
        /// </param>
        /// <param name="sPath">
        /// Relative path of report to the specified folder. 
        /// </param>
        public LinkedReportEx(DataCollectionBase Parent, string sPath)
            : this(Parent, sPath, ReportType.Unknown)
        {
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Allows construction with a specific type
        /// </summary>
        /// <param name="Parent">
        /// Parent of this report. This must be of FolderType.Linked.
        /// </param>
        /// <param name="sPath">
        /// Relative path of report to the specified folder. 
        /// </param>
        /// <param name="type">
        /// Type of report to create.
        /// </param>
        public LinkedReportEx(DataCollectionBase Parent, string sPath, ReportType type)
            : base(Parent, sPath, type)
        {
            // The description starts as this fixed text and is replaced only for Excel and
            // AleaView reports that have a stored property entry.
            _description = "Linked report";

            // This must be set before FileFullPath is read below, because FileFullPath appends
            // this relative path to the parent folder path.
            _sReportRelativePath = sPath;

            // Get the last write time on the file
            FileInfo file = new FileInfo(FileFullPath);
            // If the file does not exist, FileInfo still returns a placeholder time instead of
            // throwing, so the time stamp is always set here.
            _timeStamp = file.LastWriteTimeUtc;

            // If the report is an ad hoc report, then we'll
            // want to load its xml document.
            // We go ahead and do this when we construct because it should
            // only need to happen when we update the stat of the report.

            switch (this.Type)
            {
                // Only these three ad hoc types load XML. Any failure in the block below leaves
                // _xmlDoc unchanged and does not stop construction.
                case ReportType.ExcelAdhocReport:
                case ReportType.BISAdHocReport:
                case ReportType.DataLinkAdHocReport:
                    // Read in the XML of the report.
                    try
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // With a null resolver, external DTDs and entities referenced by the
                        // report file are never fetched while it loads.
                        xmlDoc.XmlResolver = null;
                        /* Open the file for read access.  Allow writers. */
                        FileStream fs = null;
                        // An IOException on open, such as a missing or locked file, leaves fs
                        // null, so the load is skipped without raising an error.
                        try
                        {
                            // FileShare.ReadWrite lets the report be read while another process
                            // holds it open for writing.
                            fs = System.IO.File.Open(FileFullPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        }
                        catch (IOException)
                        {
                        }

                        /* If the file could be opened, then read the file */
                        if (fs != null)
                        {
                            // Malformed XML throws here and is swallowed by the outer catch. In
                            // that case fs is not closed in this method.
                            xmlDoc.Load(fs);
                            fs.Close();
                            fs = null;
                        }
                        // xmlDoc was created above and cannot be null, so _xmlDoc is set whenever
                        // this point is reached, even if the file could not be opened.
                        if (null != xmlDoc)
                        {
                            _xmlDoc = xmlDoc;
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    catch (Exception)
                    {
                    }

                    break;

                case ReportType.ExcelReport:
                case ReportType.AleaViewReport:
                    // The description and writeback mode come from stored properties keyed by the
                    // full file path. With no entry, both keep their defaults.
                    ReportsProperties props = ReportsProperties.GetReportsProperties;
                    ReportProperty reportProp = props.GetReportProperty(FileFullPath);
                    
                    if (reportProp != null)
                    {
                        _description = reportProp.Description;
                        this.WritebackMode = reportProp.WritebackMode;
                    }
                    break;

                default:
                    break;
            }
        }


        #endregion

        #region IReportItem interface
        /// <summary>
        /// Returns path of report which can be used by the application
        /// to uniquely identify a report. Even if reports have the same
        /// name as long as they don't have the same path we are able to
        /// handle this properly.
        /// This path has the form:
        /// \\name of local folder\name of linked folder\name of report
        /// This is guarenteed to be unique on the client, but not guarenteed
        /// to be unique across the network, since different Nimbus application
        /// servers may end up with reports with the same path. Developers are
        /// warned against using this as a unique identifier to identify reports
        /// on the network.
        /// </summary>
        public override string UniquePath
        {
            get
            {
                /* Create the local path based on the user's preferences.  First
                 * check the parent is non-null.  Then get its path.  Append the 
                 * filename with a path separator*/
                string path = "";
                // A report with no parent has no unique path and returns an empty string rather
                // than throwing.
                if (null == Parent) return "";

                path += Parent.UniquePath;

                // A separator is added only when the parent path lacks one. For example,
                // "\\Local\\Sales" becomes "\\Local\\Sales\\Q1".
                path += path.EndsWith("\\")?"" : "\\";
                path += UniqueName;

                return path;
            }
        }

        /// <summary>
        /// Location of report, can be local, client, or network
        /// </summary>
        /// <value></value>
        public override global::EltaNor.ObjectModel.ReportLocation ReportLocation
        {
            // Linked reports always report Local, whatever their parent folder type is.
            get { return global::EltaNor.ObjectModel.ReportLocation.Local; }
        }

        /// <summary>
        /// The directory where the report resides
        /// </summary>
        public override string FilePath
        {
            get
            {
                if (null == Parent)
                {
                    return "";
                }

                // A local parent uses the user's local folder path, and a linked parent uses its
                // own linked path. Any other folder type gives an empty directory.
                if (Parent.FolderType == FolderTypeEnum.Local)
                {
                    return ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
                }
                else if (Parent.FolderType == FolderTypeEnum.Linked)
                {
                    return (Parent as LinkedFolderEx).GetLinkedFolderPath;
                }
                else
                {
                    return string.Empty;
                }
            }

        }

        /// <summary>
        /// Property to get the full path and file name
        /// </summary>
        public override string FileFullPath
        {
            get
            {
                string path = "";
                /* Create the local path based on the user's preferences.  First
                 * check the parent is non-null.  Then get its path.  Append the 
                 * filename with a path separator */
                
                if (null == Parent)
                {
                    return "";
                }

                // Calculate object's parent's path
                if (Parent.FolderType == FolderTypeEnum.Local)
                {
                    // For folder types other than Local or Linked, path stays empty, so the result
                    // is "\\" followed by the relative path.
                    path = ReportsProperties.GetReportsProperties.GetLocalFolderPath(false);
                }
                else if (Parent.FolderType == FolderTypeEnum.Linked)
                {
                    path = (Parent as LinkedFolderEx).GetLinkedFolderPath;
                }

                // Append object's path
                path += path.EndsWith("\\") ? "" : "\\";
                path += _sReportRelativePath;

                return path;
            }
        }
        #endregion
    }
}
