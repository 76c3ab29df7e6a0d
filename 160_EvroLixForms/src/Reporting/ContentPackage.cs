using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using QuateTo.ObjectModel;
using QuateTo.Tools;
using ICSharpCode.SharpZipLib.Zip;
using Torvodex.Olap.ObjectModel;
using EvroLix.Application;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IReportCatalog = EltaNor.ObjectModel.bridaLor.IReportCatalog;
using ReportType = EltaNor.ObjectModel.bridaLor.ReportType;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;
using SC=EvroLix.Forms.Resources.Strings;
using ZalneZa.Common.Content;
using ZalneZa.Common.Extenders;
using IMessageStack = EltaNor.Common.IMessageStack;

namespace EvroLix.Forms.Reporting
{
    /// <summary>
    /// This class represents an content package. 
    /// </summary>
    public class ContentPackage
    {
        #region Private constants
        
        private const string ContentFile = "content.descriptor";
        
        private const string KeyVersion = "version";
        private const string KeyUniqueName = "content.uniquename";
        private const string KeyName = "content.name";
        private const string KeyDescription = "content.description";
        private const string KeyContentVersion = "content.version";
        private const string KeyContentVersionDependency = "content.version.required";
        private const string KeyContentType = "content.type";
        private const string KeyReports = "content.reports";
        private const string KeyStyles = "content.styles";
        private const string KeyTemplates = "content.templates";
        private const string KeyMedia = "content.media";
        private const string KeyAliases = "content.aliases";
        private const string KeyGVarExclude = "objects.variables.global.exclude";
        private const string KeyRVarExclude = "objects.variables.report.exclude";
        
        private const int CurrentVersion = 2;

        #endregion

        #region Member variables

        private OVSession _session;
        private int _packageVersion;

        private List<MediaDescriptor> _media;
        private List<IDatabaseAlias> _aliases;
        private List<string> _exludedGlobalVariables;
        private List<string> _exludedReportVariables;
        private List<IFolder> _folders;
        private List<IReportBase> _reports;
        private List<IReportBase> _styles;
        private List<IReportBase> _templates;

        #endregion

        #region Constructor

        public ContentPackage(OVSession session)
        {
            _session = session;
            PackageType = ContentUpdate.Unknown;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The unique name of the package. This name is used to identify the package instead of the physical file
        /// name which can be individual from one case/study to next.
        /// </summary>
        public string UniqueName { get; set; }
        /// <summary>
        /// The displayed name of this package.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The description of what the package contains.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// The version of this package.
        /// </summary>
        public Version Version { get; set; }
        /// <summary>
        /// The version that this package is dependend on. If specified the content package may only be imported/installed to
        /// systemes that have the specified version installed. That means that if installed version is bigger the import will
        /// fail.
        /// </summary>
        public VersionRange DependsOnVersion { get; set; }
        /// <summary>
        /// Defines the type of updates the package contains (Standard = Complete content, Incremental = Only changes in content).
        /// </summary>
        public ContentUpdate PackageType { get; set; }
        /// <summary>
        /// Gets the reports package from the content package.
        /// </summary>
        internal ReportPackage ReportPackage { get; private set; }
        /// <summary>
        /// Gets the styles package from the content package.
        /// </summary>
        internal ReportPackage StylePackage { get; private set; }
        /// <summary>
        /// Gets the templates package from the content package.
        /// </summary>
        internal ReportPackage TemplatePackage { get; private set; }
        internal IEnumerable<MediaDescriptor> Media { get { return _media; } }
        internal ContentDataPackage AliasPackage { get; private set; }
        /// <summary>
        /// Gets the list of global variable guids to be excluded from import.
        /// </summary>
        internal IEnumerable<string> ExcludedGlobalVariables { get { return _exludedGlobalVariables; } }
        /// <summary>
        /// Gets the list of report variable guids to be excluded from import.
        /// </summary>
        internal IEnumerable<string> ExcludedReportVariables { get { return _exludedReportVariables; } }

        #endregion

        #region Public methods
        /// <summary>
        /// Loads the specified package file.
        /// </summary>
        /// <param name="packageFile">The file to load.</param>
        /// <returns>true on success, otherwise false.</returns>
        internal bool Load(string packageFile)
        {
            ZipFile zip = null;

            try
            {
                zip = new ZipFile(packageFile);
                
                Dictionary<string, string> props = ReadDescriptor(zip);
                if (props == null)
                {
                    MessageStack.Add(MessageLevel.Error, SC.Error_Import_InvalidManifest, ContentFile);
                    return false;
                }

                // A descriptor without a "version" key counts as version 1, and version 1 is
                // rejected just below. A value that is not an integer throws here and is handled
                // by the catch block as an invalid package.
                _packageVersion = props.ContainsKey(KeyVersion) ? int.Parse(props[KeyVersion]) : 1;
                if (_packageVersion <= 1)
                {
                    // Not no support for reading old/invalid versions anymore.
                    MessageStack.Add(MessageLevel.Error, SC.Error_Import_InvalidContentVersion);
                    return false;
                }

                // UniqueName, Name, content.version and content.type are required keys. A missing
                // key throws KeyNotFoundException, and the catch block below turns that into a
                // failed load.
                UniqueName = props[KeyUniqueName];
                Name = props[KeyName];
                if (props.ContainsKey(KeyDescription))
                    Description = props[KeyDescription];
                Version = new Version(props[KeyContentVersion]);
                if (props.ContainsKey(KeyContentVersionDependency))
                    DependsOnVersion = new VersionRange(props[KeyContentVersionDependency]);
                PackageType = (ContentUpdate) Enum.Parse(typeof (ContentUpdate), props[KeyContentType]);

                if (!ReadReportPackages(zip, props))
                {
                    MessageStack.Add(MessageLevel.Error, SC.Error_Import_InvalidPackages);
                    return false;
                }
                
                if (!ReadAliases(zip, props))
                {
                    MessageStack.Add(MessageLevel.Error, SC.Error_Import_InvalidAliasPackage);
                    return false;
                }

                if (!ReadMedia(zip, props))
                {
                    MessageStack.Add(MessageLevel.Error, SC.Error_Import_InvalidMedia);
                    return false;
                }

                _exludedGlobalVariables = GetExcludedObjects(props, KeyGVarExclude);
                _exludedReportVariables = GetExcludedObjects(props, KeyRVarExclude);
            }
            catch (Exception e)
            {
                MessageStack.Add(e);
                MessageStack.Add(MessageLevel.Error, SC.Error_Import_InvalidContentPackage);
                return false;
            }
            finally
            {
                if (zip != null) zip.Close();
            }

            return true;
        }

        /// <summary>
        /// Adds the given report folder to the package. The difference between this and adding the folder with
        /// "AddReport" method is that the systemfolders will <b>not</b> be added to target package by default.
        /// Explicitly added folders are added as is to the target system.
        /// </summary>
        /// <param name="folder">The folder to add.</param>
        public void AddFolder(IFolder folder)
        {
            // Built-in folders and folders of another type are ignored. Only user folders of the
            // report type are registered.
            if (folder == null || folder.Type != FolderType.Standard || folder.IsBuiltIn) return;

            RegisterFolder(folder);
        }

        /// <summary>
        /// Adds the specified report to the content package.
        /// </summary>
        /// <param name="report">The report to add.</param>
        public void AddReport(IReportBase report)
        {
            // Only standard, style and template reports are accepted. Any other
            // type is silently ignored.
            if (report == null || (report.Type != ReportType.Standard && report.Type != ReportType.Style && report.Type != ReportType.Template))
                return;

            if (_reports == null) _reports = new List<IReportBase>();
            if(!_reports.Contains(report)) _reports.Add(report);
            
            RegisterFolder(report.Parent); 
        }

        /// <summary>
        /// Adds the given style folder to the package. The difference between this and adding the folder with
        /// "AddStyle" method is that the systemfolders will <b>not</b> be added to target package by default.
        /// Explicitly added folders are added as is to the target system.
        /// </summary>
        /// <param name="folder">The folder to add.</param>
        public void AddStyleFolder(IFolder folder)
        {
            if (folder == null || folder.Type != FolderType.Style || folder.IsBuiltIn) return;

            RegisterFolder(folder);
        }

        /// <summary>
        /// Adds the specified style to the content package.
        /// </summary>
        /// <param name="report">The style to add.</param>
        public void AddStyle(IReportStyle report)
        {
            if (report == null)
                return;

            if (_styles == null) _styles = new List<IReportBase>();
            if(!_styles.Contains(report)) _styles.Add(report);

            RegisterFolder(report.Parent);
        }

        /// <summary>
        /// Adds the given template folder to the package. The difference between this and adding the folder with
        /// "AddTemplate" method is that the systemfolders will <b>not</b> be added to target package by default.
        /// Explicitly added folders are added as is to the target system.
        /// </summary>
        /// <param name="folder">The folder to add.</param>
        public void AddTemplateFolder(IFolder folder)
        {
            if (folder == null || folder.Type != FolderType.Template || folder.IsBuiltIn) return;

            RegisterFolder(folder);
        }

        /// <summary>
        /// Adds the specified template to the content package.
        /// </summary>
        /// <param name="report">The template to add.</param>
        public void AddTemplate(IReportTemplate report)
        {
            if (report == null)
                return;

            if (_templates == null) _templates = new List<IReportBase>();
            if(!_templates.Contains(report)) _templates.Add(report);

            RegisterFolder(report.Parent);
        }

        /// <summary>
        /// Adds the specified medium to the content package
        /// </summary>
        /// <param name="medium">The medium to add.</param>
        public void AddMedium(ISharedMedium medium)
        {
            if (medium == null) return;

            if(_media==null)
                _media=new List<MediaDescriptor>();

            // Media are not de-duplicated. Adding the same medium twice writes two zip entries
            // with the same name.
            _media.Add(new MediaDescriptor(medium.UniqueName, medium.UniqueName + Path.GetExtension(medium.FileName), medium.StreamData));
        }

        /// <summary>
        /// Adds the specified database alias to the content package.
        /// </summary>
        /// <param name="alias">The database alias to add.</param>
        public void AddDatabaseAlias(IDatabaseAlias alias)
        {
            if (alias == null) return;

            if (_aliases == null)
                _aliases = new List<IDatabaseAlias>();

            if (!_aliases.Contains(alias))
                _aliases.Add(alias);
        }

        /// <summary>
        /// Exclude the specified global variable from the content package.
        /// </summary>
        /// <param name="variable">The variable to exclude.</param>
        public void ExcludeVariable(IVariable variable)
        {
            if (variable == null) return;

            if (_exludedGlobalVariables == null)
                _exludedGlobalVariables = new List<string>();
                        
            // Excluded variables are not de-duplicated, and a repeated name is written to the
            // descriptor more than once.
            _exludedGlobalVariables.Add(variable.UniqueName);
        }

        /// <summary>
        /// Exclude the specified report variable from the content package.
        /// </summary>
        /// <param name="variable">The variable to exclude.</param>
        public void ExcludeVariable(string variable)
        {
            if (variable == null) return;

            if (_exludedReportVariables == null)
                _exludedReportVariables = new List<string>();
            _exludedReportVariables.Add(variable);
        }

        /// <summary>
        /// Saves the content package to the requested file.
        /// </summary>
        /// <param name="file">The file to save to.</param>
        /// <returns>true of successful, otherwise false.</returns>
        public bool Save(string file)
        {
            if (String.IsNullOrEmpty(file)) return false;

            // The target directory must already exist, because Save never creates it.
            if (!Directory.Exists(Path.GetDirectoryName(file)))
                return false;

            // Make sure necessary properties has been provided.
            if (String.IsNullOrEmpty(UniqueName) || String.IsNullOrEmpty(Name) ||
                Version==null || PackageType == ContentUpdate.Unknown)
            {
                MessageStack.Add(SC.Error_Export_ReportPackage_NotAllProperties);
                return false;
            }

            // DependsOn-Version may never have a bigger version number that the content package version itself
            if (DependsOnVersion != null)
            {
                // An explicit dependency must be strictly below the package version, while a range
                // dependency may equal it. For example, package 2.0 with explicit dependency 2.0
                // is rejected, but with a non-explicit range equal to 2.0 it is accepted.
                if ((DependsOnVersion.IsExplicit && new VersionRange(Version) <= DependsOnVersion) ||
                    (!DependsOnVersion.IsExplicit && new VersionRange(Version) < DependsOnVersion))
                {
                    MessageStack.Add(SC.Error_Export_ReportPackage_InconsistentVersion);
                    return false;
                }
            }

            ZipOutputStream zip = null;
            try
            {
                zip = new ZipOutputStream(File.Create(file));
                // Level 9 is the highest compression level of the zip stream.
                zip.SetLevel(9);

                // When WriteReportPackages or WriteAliases fails, the exception thrown here is
                // handled by the catch block, which removes the partly written file.
                if (!WriteReportPackages(zip))
                    throw new InvalidOperationException("Writing the report packages failed.");

                if (!WriteAliases(zip))
                    throw new InvalidOperationException("Writing the alias package failed.");

                WriteMedia(zip);

                // The descriptor is written last because it records the entry names of the report,
                // style, template and alias packages, and those names are only set by the write
                // steps above.
                WriteDescriptor(zip);

                zip.Finish();
                zip.Close();

                return true;
            }
            catch (Exception ex)
            {
                MessageStack.Add(ex);
                try
                {
                    if (zip != null) zip.Close();
                }
                catch { }
                try
                {
                    // A partly written file is deleted so that a broken package is not left on
                    // disk. Failures during this cleanup are ignored so the original error stays
                    // the one reported.
                    if (File.Exists(file)) File.Delete(file);
                }
                catch { }
            }

            return false;
        }

        #endregion

        #region Private properties

        private IMessageStack MessageStack { get { return _session.Application.Context.MessageStack; } }

        #endregion

        #region Private methods

        private void RegisterFolder(IFolder folder)
        {
            if(_folders==null)
                _folders=new List<IFolder>();

            // This walks up the parent chain and stops at the first built-in folder, so built-in
            // folders are never added. It assumes every chain ends in a built-in folder; a null
            // parent before that point would throw.
            while(folder.IsBuiltIn==false)
            {
                if (!_folders.Contains(folder)) _folders.Add(folder);
                folder = folder.Parent;
            }
        }

        private Dictionary<string, string> ReadDescriptor(ZipFile zip)
        {
            int entryindex = zip.FindEntry(ContentFile, true);
            if (entryindex > -1)
            {
                try
                {
                    Dictionary<string, string> d = new Dictionary<string, string>();
                    // The descriptor is read as UTF-16 to match WriteDescriptor, which writes it
                    // through Write(string) and so with Encoding.Unicode.
                    StreamReader sr = new StreamReader(zip.GetInputStream(entryindex), Encoding.Unicode);
                    string s;
                    while ((s = sr.ReadLine()) != null)
                    {
                        // Skip empty lines
                        s = s.Trim();
                        if (s.Length == 0) continue;

                        // Skip comment lines
                        if (s.StartsWith("#")) continue;

                        // Attributes with invalid syntax are invalid and hence the package
                        int pos = s.IndexOf("=");
                        // A value may contain '=', because only the first '=' splits the key from
                        // the value. A line with no '=', or one that starts with '=', makes the
                        // whole descriptor invalid.
                        if (pos < 1) return null;

                        // Strip leading and trailing whitespaces from key and value
                        string key = s.Substring(0, pos).Trim();
                        string val = s.Substring(pos + 1).Trim();

                        // Empty keywords are invalid and hence the package
                        if (String.IsNullOrEmpty(key)) return null;

                        // Dictionary.Add throws on a duplicate key. The catch below then logs the
                        // exception and the method returns null, so a repeated key rejects the
                        // package.
                        d.Add(key, val);
                    }

                    sr.Close();
                    return d;
                }
                catch (Exception e)
                {
                    MessageStack.Add(e);
                }
            }
            return null;
        }

        private void WriteDescriptor(ZipOutputStream zip)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormatLine("{0}={1}", KeyVersion, CurrentVersion);
            sb.AppendFormatLine("{0}={1}", KeyUniqueName, UniqueName);
            sb.AppendFormatLine("{0}={1}", KeyName, Name);
            if(!String.IsNullOrEmpty(Description))
                sb.AppendFormatLine("{0}={1}", KeyDescription, Description.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' '));
            sb.AppendFormatLine("{0}={1}", KeyContentVersion, Version);
            if(DependsOnVersion!=null)
                sb.AppendFormatLine("{0}={1}", KeyContentVersionDependency, DependsOnVersion);
            sb.AppendFormatLine("{0}={1}", KeyContentType, PackageType);
            if(ReportPackage!=null)
                sb.AppendFormatLine("{0}={1}", KeyReports, ReportPackage.Name);
            if(StylePackage!=null)
                sb.AppendFormatLine("{0}={1}", KeyStyles, StylePackage.Name);
            if(TemplatePackage!=null)
                sb.AppendFormatLine("{0}={1}", KeyTemplates, TemplatePackage.Name);
            if (_media!=null && _media.Count>0)
                sb.AppendFormatLine("{0}={1}", KeyMedia, _media.Select(m => m.FileName).Aggregate((s, d) => s + "," + d)) ;
            if(AliasPackage!=null)
                sb.AppendFormatLine("{0}={1}", KeyAliases, AliasPackage.Name);

            if (_exludedGlobalVariables != null && _exludedGlobalVariables.Count > 0)
                sb.AppendFormatLine("{0}={1}", KeyGVarExclude, _exludedGlobalVariables.Aggregate((s, d) => s + "," + d));

            if (_exludedReportVariables != null && _exludedReportVariables.Count > 0)
                sb.AppendFormatLine("{0}={1}", KeyRVarExclude, _exludedReportVariables.Aggregate((s, d) => s + "," + d));
            
            Write(zip, ContentFile, sb.ToString());
        }

        private bool ReadReportPackages(ZipFile zip, Dictionary<string, string> properties)
        {
            IReportCatalog catalog = _session.Connection.Connection.ReportCatalog.RealReporting;

            ReportPackage p;
            // First throws InvalidOperationException when the catalog has no root folder of the
            // required type.
            if (!ReadReportPackage(zip, properties, KeyReports, catalog.Folders.First(f => f.Type == FolderType.Standard), out p))
                return false;
            ReportPackage = p;

            if (!ReadReportPackage(zip, properties, KeyStyles, catalog.Folders.First(f => f.Type == FolderType.Style), out p))
                return false;
            StylePackage = p;

            if (!ReadReportPackage(zip, properties, KeyTemplates, catalog.Folders.First(f => f.Type == FolderType.Template), out p))
                return false;
            TemplatePackage = p;
           
            return true;
        }

        private bool WriteReportPackages(ZipOutputStream zip)
        {
            IReportCatalog catalog = _session.Connection.Connection.ReportCatalog.RealReporting;
            ReportPackage p;

            if (!WriteReportPackage(zip, catalog.Folders.First(f => f.Type == FolderType.Standard), _reports, out p))
            {
                MessageStack.Add(MessageLevel.Error, SC.Error_Export_ReportPackage_Standard);
                return false;
            }
            ReportPackage = p;

            if (!WriteReportPackage(zip, catalog.Folders.First(f => f.Type == FolderType.Style), _styles, out p))
            {
                MessageStack.Add(MessageLevel.Error, SC.Error_Export_ReportPackage_Style);
                return false;
            }
            StylePackage = p;

            if (!WriteReportPackage(zip, catalog.Folders.First(f => f.Type == FolderType.Template), _templates, out p))
            {
                MessageStack.Add(MessageLevel.Error, SC.Error_Export_ReportPackage_Template);
                return false;
            }
            TemplatePackage = p;

            return true;
        }

        private bool ReadAliases(ZipFile zip, Dictionary<string, string> properties)
        {
            ContentDataPackage p;
            if (!ReadPackage(zip, properties, KeyAliases, out p)) return false;
            AliasPackage = p;
            return true;
        }

        private bool WriteAliases(ZipOutputStream zip)
        {
            if (_aliases != null)
            {
                string xml;
                try
                {
                    xml =
                        _session.Connection.Connection.OlapSubSystem.DatabaseAliases.Export(
                            alias => _aliases.Contains(alias)); 
                    // When the alias export returns empty, no alias entry is written and
                    // AliasPackage keeps its previous value.
                    if (String.IsNullOrEmpty(xml)) 
                        return false;

                    AliasPackage = new ContentDataPackage("Aliases.package", xml);
                }
                catch (Exception e)
                {
                    MessageStack.Add(e);
                    return false;
                }
                Write(zip, AliasPackage.Name, AliasPackage.Xml);
            }
            return true;
        }

        private bool ReadMedia(ZipFile zip, Dictionary<string, string> properties)
        {
            _media = new List<MediaDescriptor>();

            if (!properties.ContainsKey(KeyMedia)) return true;

            string media = properties[KeyMedia];
            if (String.IsNullOrEmpty(media)) return true;

            // Entry names are comma-separated to match WriteDescriptor. A file name that itself
            // contains a comma would split into names that cannot be found, and GetEntry would
            // then return null.
            foreach (string file in media.Split(','))
            {
                if (String.IsNullOrEmpty(file)) continue;

                ZipEntry e = zip.GetEntry(file);
                BinaryReader br = new BinaryReader(zip.GetInputStream(e));
                byte[] data;

                try
                {
                    // The whole entry is read in a single call, using the stream length cast to
                    // int. This assumes the entry's stream reports its length and that the medium
                    // fits in an int-sized array.
                    data = br.ReadBytes((int)br.BaseStream.Length);
                }
                finally
                {
                    br.Close();
                }

                _media.Add(new MediaDescriptor(Path.GetFileNameWithoutExtension(e.Name), file, data));
            }

            return true;
        }

        private void WriteMedia(ZipOutputStream zip)
        {
            if (_media != null)
            {
                foreach (MediaDescriptor media in _media)
                    Write(zip, media.FileName, media.Data);
            }
        }

        private List<string> GetExcludedObjects(Dictionary<string, string> properties, string key)
        {
            // Exclude variables
            List<string> exclude = new List<string>();
            if (properties.ContainsKey(key))
            {
                string varsList = properties[key];
                if (!String.IsNullOrEmpty(varsList))
                {
                    string[] varList = varsList.Split(new char[] { ',' });
                    // Entries are trimmed, and empty or whitespace-only entries are dropped, so a
                    // list such as "a, ,b," gives "a" and "b".
                    exclude.AddRange(varList.Where(v => !String.IsNullOrEmpty(v.Trim())).Select(v=>v.Trim()));
                }
            }
            return exclude;
        }

        private bool ReadReportPackage(ZipFile zip, Dictionary<string, string> properties, string property, IFolder target, out ReportPackage package)
        {
            package = null;
            ContentDataPackage p; 
            if (ReadPackage(zip, properties, property, out p))
            {
                package = p != null ? new ReportPackage(p.Name, target, p.Xml) : null;
                return true;
            }
            return false;
        }

        private bool ReadPackage(ZipFile zip, Dictionary<string, string> properties, string property, out ContentDataPackage package)
        {
            package = null;

            string filename = null;
            if (properties.ContainsKey(property))
            {
                filename = properties[property];
                // When the descriptor names an entry that is missing from the archive, the whole
                // load fails rather than skipping that part.
                if (zip.FindEntry(filename, true) == -1)
                {
                    MessageStack.Add(MessageLevel.Error, SC.Error_Import_PackageNotFound, filename);
                    return false;
                }
            }
            else
            {
                // A missing key is valid and leaves package null. The caller then keeps a null
                // package, meaning that part is absent.
                return true; // Package not found, but it's ok as it may not be present
            }

            if (filename == null)
                return false;
           
            string xml = null;
            try
            {
                // Packages of descriptor version 2 and later store their XML as UTF-16, the same
                // encoding Write uses. Load rejects versions 1 and lower before this point, so the
                // UTF-8 branch is never reached from Load.
                StreamReader s = new StreamReader(zip.GetInputStream(zip.FindEntry(filename, true)), _packageVersion>1 ? Encoding.Unicode: Encoding.UTF8);
                try
                {
                    xml = s.ReadToEnd();
                }
                finally
                {
                    s.Close();
                }
            }
            catch (Exception e)
            {
                MessageStack.Add(e);
                return false;
            }

            package = new ContentDataPackage(filename, xml);

            return true;
        }

        private bool WriteReportPackage(ZipOutputStream zip, IFolder root, List<IReportBase> explicitReports, out ReportPackage package)
        {
            string xml=null;
            package = null;

            if (explicitReports != null && explicitReports.Count > 0)
            {
                try
                {
                    // The export keeps only the explicitly added items plus their registered
                    // non-built-in ancestor folders. Other content under the root is left out.
                    xml = root.Export(o => explicitReports.Contains<ILocalizableRepositoryObject>(o) || _folders.Contains<ILocalizableRepositoryObject>(o));
                    if (String.IsNullOrEmpty(xml)) return false;

                    package = new ReportPackage(root.Type + "Reports.package", root, xml);
                }
                catch (Exception e1)
                {
                    MessageStack.Add(e1);
                    return false;
                }

                Write(zip, package.Name, package.Xml);
            }
            return true;
        }

        private void Write(ZipOutputStream zip, string entry, string s)
        {
            Write(zip, entry, Encoding.Unicode.GetBytes(s));
        }

        private void Write(ZipOutputStream zip, string entry, byte[] bytes)
        {
            zip.PutNextEntry(new ZipEntry(entry));
            zip.Write(bytes, 0, bytes.Length);
        }

        #endregion
    }

    /// <summary>
    /// Holds a package entry name together with its XML text.
    /// </summary>
    internal class ContentDataPackage
    {
        #region Constructor

        public ContentDataPackage(string name, string xml)
        {
            Name = name;
            Xml = xml;
        }

        #endregion

        #region Public properties
        
        public string Name { get; private set; }
        public string Xml { get; private set; }

        #endregion
    }

    /// <summary>
    /// A content data package that also records the catalog root folder its XML belongs to.
    /// </summary>
    internal class ReportPackage : ContentDataPackage
    {
        #region Constructor

        public ReportPackage(string name, IFolder target, string xml)
            :base(name, xml)
        {
            Target = target;
        }

        #endregion

        #region Public properties

        public IFolder Target { get; private set; }

        #endregion
    }

    /// <summary>
    /// A shared medium in the package, stored as its name, its zip entry name and its raw bytes.
    /// </summary>
    internal class MediaDescriptor
    {
        public MediaDescriptor(string name, string file, byte[] data)
        {
            Name = name;
            FileName = file;
            Data = data;
        }

        public string Name { get; private set; }
        public string FileName { get; private set; }
        public byte[] Data { get; private set; }
    }
}
