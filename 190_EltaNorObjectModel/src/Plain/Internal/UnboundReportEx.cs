#region Using directives

using System;
using System.IO;
using AlnoLix.Tree;
using System.Security.AccessControl;
using AlnoLix.ObjectModel;

#endregion

namespace EltaNor.ObjectModel.Plain.Internal
{
    /// <summary>
    /// This class describes a report which is opened in the workspace, and will
    /// eventually will be saved to the remote server.
    /// 
    /// Nimbus is supporting 3 types of report objects, 
    /// 1. "Linked Reports" that reside on the server and can accessed locally through link folders
    /// 2. "Local Reports" that reside on the server and are accessed directly by reference
    /// 3. "Client Reports" that reside on the client.  Client reports, theoretically cannot reside in the context of
    /// the server object model.  These report objects are always writable.  However, they cannot be uploaded to the
    /// server yet, because there is no linked folder or a local folder, where we can store them.
    /// </summary>
    internal sealed class UnboundReportEx : LinkedReportBase
    {
        #region Private Members

        private ObjectPermissionAccess _permissions = ObjectPermissionAccess.Read;
        private bool _permissionsInitialized = false;
        private string _sReportPath = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Client Report Constructor.
        /// </summary>
        /// <param name="Parent">
        /// Parent of this report.
        /// </param>
        /// <param name="sPath">
        /// Full Path to a potential report that is actually on disk.
        /// parent folder and relative path will be decomposed from the full path.
        /// </param>
        public UnboundReportEx(DataCollectionBase Parent, string sPath)
            : this(Parent, sPath, ReportType.Unknown, false)
        {
        }

        /// <summary>
        /// Constructor for an unbound report, accepts a path string with FULL filename path, and report type
        /// </summary>
        /// <param name="Parent">Parent of this report</param>
        /// <param name="sPath">FULL path to the file that includes the directory parth, and the report file name with extension</param>
        /// <param name="type">report type enum</param>
        /// <param name="forceFullPermissions">grant full permissions without probing the file</param>
        public UnboundReportEx(DataCollectionBase Parent, string sPath, ReportType type, bool forceFullPermissions = false)
            : base(Parent, sPath, type)
        {
            // Validate the arguments...
            if ((sPath == null) || (sPath == string.Empty))
            {
                // ... empty path: we can't derive from it
                _sReportPath = string.Empty;
                // With no path, FileFullPath is empty, so the File.Exists check below fails and
                // permissions are probed against an empty path.
                _sReportRelativePath = string.Empty;
            }
            else
            {
                // ... path with filename: take apart the path and filename to fill in our members
                _sReportPath = Path.GetDirectoryName(sPath);
                // The path is split into directory and file name. For example, "C:\\r\\a.xls"
                // gives "C:\\r" and "a.xls", and FileFullPath puts them back together.
                _sReportRelativePath = Path.GetFileName(sPath);
            }

            // Set the time stamp pf the report if the report exists
            if( File.Exists(FileFullPath) )
            {
                FileInfo file = new FileInfo(FileFullPath);
                _timeStamp = file.LastWriteTimeUtc;
                // Forcing permissions skips the file probe but still grants them only when the
                // file exists. A missing file always goes through the probe.
                if (forceFullPermissions)
                {
                    _permissionsInitialized = true;
                    _permissions = ObjectPermissionAccess.Modify | ObjectPermissionAccess.Delete | ObjectPermissionAccess.AllAccess;
                }
                else
                {
                    // The probe runs once, here. Later reads of Permission return the cached
                    // value, even if the file's access rights change.
                    CachePermissions();
                }
            }
            else
            {
                // Cache the permissions that the report will get.
                // We DO NOT want to cache older permissions if the
                // new report doesn't exist.
                CachePermissions();
                // A report with no file on disk is stamped with the current local time, not UTC.
                _timeStamp = DateTime.Now;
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
                string path = this.FileFullPath;
                // Reports under the temp path are identified by their localized name, so the temp
                // file location is hidden from callers.
                if (path.StartsWith(ReportsProperties.GetReportsProperties.GetTempPath))
                {
                    return LocalizedName;
                }
                else
                {
                    return this.FileFullPath;
                }
            }
        }


        /// <summary>
        /// Location of report, can be local, client, or network
        /// </summary>
        /// <value></value>
        public override ReportLocation ReportLocation
        {
            get
            {
                // It's not on disk
                string path = this.FileFullPath;
                // Reports in the temp folder, missing files and reports with no directory all
                // count as having no known location.
                if (path.StartsWith(ReportsProperties.GetReportsProperties.GetTempPath) || !File.Exists(FileFullPath) || string.IsNullOrEmpty(_sReportPath))
                {
                    return ReportLocation.Unknown;
                }
                else
                {
                    return ReportLocation.FileSystem;
                }
            }
        }

        /// <summary>
        /// The directory where the report resides
        /// </summary>
        public override string FilePath
        {
            get
            {
                return _sReportPath;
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
                
                // Init the path to empty string first
                if (_sReportPath != null && _sReportPath != string.Empty)
                {
                    path = _sReportPath;
                    // With an empty directory, the result is only the file name, and no leading
                    // separator is added.
                    path += path.EndsWith("\\") ? "" : "\\";
                }
                path += _sReportRelativePath;

                return path;
            }
        }

        public override ObjectPermissionAccess Permission
        {
            get
            {
                return GetPermissions();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Actually get the permission on the report
        /// </summary>

        private ObjectPermissionAccess GetPermissions()
        {
            // Once _permissionsInitialized is set, the file system is not probed again.
            if (!_permissionsInitialized)
            {
                ObjectPermissionAccess tmpPermissions = ObjectPermissionAccess.Read;
                string filePath = FileFullPath;

                //this means that:
                //1.we cant find the actual file, no idea what the permissions may be on linked folder where we ARE putting the file
                //2.we are working with a local report that IS the file, no idea what the permissions may be on a linked folder that may be this folder in the future.
                FileStream testStream = null;
                // A missing report file is created empty for the probe and deleted again in the
                // finally block. This tells whether the user can create files in that folder.
                bool testFileCreated = !File.Exists(filePath);

                #region Create the test file...

                //<Create>
                //if we can create the report file, then we know
                //we have the ability to create a file there.
                if (testFileCreated)
                {
                    // If creation fails, the report file still does not exist, so the opens below
                    // throw and every permission stays None.
                    try
                    {
                        //create a new empty file stream at the report path and close it
                        using (testStream = new FileStream(filePath, FileMode.CreateNew, FileSystemRights.Modify, FileShare.Read, 8, FileOptions.None))
                        {
                            testStream.Close();
                        }
                        testStream = null;
                    }
                    //catch any exceptions during the creation of the new emtpy file stream
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        //if the file creation resulted with object not nulled, close the stream
                        if (testStream != null)
                        {
                            testStream.Close();
                            testStream = null;
                        }
                    }

                }
                #endregion

                // The three checks run in order and stop at the first failure. Rights granted
                // before the failure are kept, so Delete can be set without Edit.
                try
                {
                    //<Delete>
                    //we need to determine if we have delete privileges
                    using (testStream = new FileStream(filePath, FileMode.Open, FileSystemRights.Delete, FileShare.Read, 8, FileOptions.None))
                    {
                        tmpPermissions |= ObjectPermissionAccess.Delete;
                        testStream.Close();
                    }
                    testStream = null;

                    //<Write>
                    using (testStream = new FileStream(filePath, FileMode.Open, FileSystemRights.Modify, FileShare.Read, 8, FileOptions.None))
                    {
                        tmpPermissions |= ObjectPermissionAccess.Modify;
                        testStream.Close();
                    }
                    testStream = null;

                    //<FullControl>
                    using (testStream = new FileStream(filePath, FileMode.Open, FileSystemRights.FullControl, FileShare.Read, 8, FileOptions.None))
                    {
                        tmpPermissions |= ObjectPermissionAccess.AllAccess;
                        testStream.Close();
                    }
                    testStream = null;
                }
                //these 2 exceptions should suffice for all scenarios, in our case iff we fail to create a validation file
                //then we'll have no permissions, but then again we have no idea what permissions we would have somewhere else
                //so this seems like a plausible scenario
                catch (UnauthorizedAccessException) { }
                catch (Exception) { }
                finally
                {
                    // The finally block closes any stream still left open, so no handle stays on
                    // the report file after the probe.
                    if (testStream != null)
                    {
                        try
                        {
                            testStream.Close();
                            testStream = null;
                        }
                        catch (Exception)
                        {
                        }
                    }

                    //finally clean up our mess, delete the file we just made
                    if (testFileCreated && File.Exists(filePath))
                    {
                        // Only a file this probe created is deleted. An existing report file is
                        // never removed here.
                        try { File.Delete(filePath);}
                        catch (Exception) { }
                    }

                    // The result is stored even when a probe failed. Callers see whatever rights
                    // were found up to that point.
                    _permissions = tmpPermissions;
                }
            }

            //we should have permissions if we are at this point
            return _permissions;
        }

        /// <summary>
        /// Cache the permissions of this report since we can't get them.
        /// </summary>
        private void CachePermissions()
        {
            // Cache the permissions right now
            this.GetPermissions();
            // The flag is set after the probe has stored its result, so every later call returns
            // the cached value.
            _permissionsInitialized = true;
        }

        #endregion
    }
}
