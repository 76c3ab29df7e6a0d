using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Utilities;
using QuateTo.Tools.Xml;

namespace EvroLix.Forms.ReportBooks
{
    public class ReportExportManagerPackageImporter
    {
        private enum ExportFormat
        {
            Xml = 0,
            ExcelFormula = 1,
            ExcelValue = 2,
            MimeHtml = 3
        }

        private readonly LoginData _loginData;
        private readonly MailSettings _mailSettings;

        private ExportJob _exportJob;

        private bool IsPrinting
        {
            get { return _exportJob.IsPrinting && !_exportJob.PrintSettings.PrintToPdf; }
        }

        public ReportExportManagerPackageImporter()
        {
            _exportJob = new ExportJob();
            _loginData = new LoginData();
            _mailSettings = new MailSettings();
        }

        private static string EncodeString(string s)
        {
            if (s == null)
            {
                return string.Empty;
            }

            var encoding = new System.Text.UnicodeEncoding(false, false);
            byte[] cryptBytes = encoding.GetBytes(s);
            var result = Convert.ToBase64String(cryptBytes);

            return result;
        }

        private static string DecodeString(string s)
        {
            if (s == null)
            {
                return string.Empty;
            }

            var encoding = new System.Text.UnicodeEncoding(false, false);
            byte[] cryptBytes = Convert.FromBase64String(s);
            var result = encoding.GetString(cryptBytes);

            return result;
        }

        protected bool LoadDataFromXml(string xml, IList<string> errors)
        {
            bool result = true;

            var doc = new XmlLoader(xml, false);

            if (doc.NodeName != "ReportCatalogExport")
            {
                errors.Add("The configuration data does not contain report catalog export information.");
                return false;
            }

            string stringValue;
            bool boolValue;

            if (doc.SelectElement("Login"))
            {
                bool valid = true;

                if (doc.ReadElement("Authentication", out stringValue))
                {
                    if (stringValue == "Basic")
                    {
                        _loginData.UseBasicAuthentication = true;
                    }
                    else if (stringValue == "Windows")
                    {
                        _loginData.UseBasicAuthentication = false;
                    }
                    else
                    {
                        valid = false;
                    }
                }
                else
                {
                    valid = false;
                }

                _loginData.UserName = string.Empty;
                _loginData.Password = string.Empty;

                if (doc.ReadElement("UserName", out stringValue))
                {
                    if (_loginData.UseBasicAuthentication)
                    {
                        _loginData.UserName = DecodeString(stringValue);
                    }
                }
                else
                {
                    valid = false;
                }

                if (doc.ReadElement("Password", out stringValue))
                {
                    if (_loginData.UseBasicAuthentication)
                    {
                        _loginData.Password = DecodeString(stringValue);
                    }
                }
                else
                {
                    valid = false;
                }

                if (doc.ReadElement("Repository", out stringValue))
                {
                    _loginData.RepositoryName = stringValue;
                }
                else
                {
                    valid = false;
                }

                if (doc.ReadElement("ProjectID", out stringValue))
                {
                    try
                    {
                        _loginData.ProjectID = new Guid(stringValue);
                    }
                    catch
                    {
                        valid = false;
                    }
                }
                else
                {
                    valid = false;
                }

                if (doc.ReadElement("ReportCatalogID", out stringValue))
                {
                    try
                    {
                        _loginData.ReportCatalogID = new Guid(stringValue);
                    }
                    catch
                    {
                        valid = false;
                    }
                }
                else
                {
                    valid = false;
                }

                doc.UnselectElement();

                if (!valid)
                {
                    errors.Add("Login data is incomplete or contain some invalid data.");
                    result = false;
                }
            }
            else
            {
                errors.Add("The configuration data does not contain login data.");
                result = false;
            }

            if (doc.SelectElement("ExportJob"))
            {
                bool isPrinting;
                bool printToPdf;
                ExportFormat exportFormat;

                {
                    isPrinting = false;
                    doc.ReadAttribute("IsPrinting", out isPrinting);

                    if (!isPrinting)
                    {
                        if (!doc.ReadElement("ExportFormat", out exportFormat))
                        {
                            exportFormat = ExportFormat.Xml;
                            errors.Add("The configuration data does not contain export output format");
                        }

                        _exportJob.SetPrinting(false);
                        _exportJob.ExportFormat = exportFormat;
                    }
                    else
                    {
                        _exportJob.SetPrinting(true);

                        if (!doc.ReadElement("PrintToPdf", out printToPdf))
                        {
                            printToPdf = false;
                        }

                        _exportJob.PrintSettings.PrintToPdf = printToPdf;

                        if (!printToPdf)
                        {
                            // printer name is optional

                            if (doc.ReadElement("PrinterName", out stringValue))
                            {
                                _exportJob.PrintSettings.PrinterName = stringValue;
                            }

                            if (doc.ReadElement("PrintToFile", out boolValue))
                            {
                                _exportJob.PrintSettings.PrintToFile = boolValue;
                            }
                        }
                    }

                    // default output path is optional

                    if (doc.ReadElement("DefaultDirectoryPath", out stringValue))
                    {
                        _exportJob.DefaultDirectoryPath = stringValue;
                    }

                    if (doc.ReadElement("DefaultFileExtension", out stringValue))
                    {
                        _exportJob.DefaultFileExtension = stringValue;
                    }
                    
                    if (doc.SelectElement("ExportTaskList"))
                    {
                        int taskNumber = 0;

                        doc.ForEachChildElement(() =>
                        {
                            if (doc.NodeName == "ExportTask")
                            {
                                taskNumber++;

                                bool valid = true;

                                bool isFolder;
                                if (!doc.ReadAttribute("FolderPrint", out isFolder)) valid = false;

                                string name;
                                if (!doc.ReadElement("Name", out name)) valid = false;

                                string outputPath;
                                if (!doc.ReadElement("OutputPath", out outputPath)) valid = false;

                                bool objectIsString = true;
                                string objectID = null;

                                if (doc.SelectElement("ObjectID"))
                                {
                                    if (!doc.ReadAttribute("AsString", out objectIsString)) valid = false;
                                    if (!doc.ReadElement(out objectID)) valid = false;

                                    doc.UnselectElement();
                                }
                                else
                                {
                                    valid = false;
                                }

                                if (!valid)
                                {
                                    errors.Add(string.Format("Incomplete or invalid data. Export task #{0} ignored.", taskNumber));
                                    return;
                                }

                                var task = new ExportTask(name, outputPath);
                                task.SetObjectToPrint(isFolder, objectID, objectIsString);

                                _exportJob.TaskList.Add(task);
                            }
                        });

                        doc.UnselectElement();
                    }
                    else
                    {
                        errors.Add("The configuration data does not contain export task list");
                    }
                }

                doc.UnselectElement();
            }
            else
            {
                errors.Add("The configuration data does not contain export settings.");
                result = false;
            }

            if (doc.SelectElement("Email"))
            {
                // the email tag exists...
                if (doc.ReadAttribute("Enabled", out boolValue))
                {
                    _mailSettings.SendFiles = boolValue;
                }

                SmtpClientSettings client = _mailSettings.SmtpClientSettings;

                if (doc.ReadElement("SmtpServer", out stringValue))
                {
                    client.ServerName = stringValue;
                }

                if (doc.ReadElement("Port", out stringValue))
                {
                    Int32 port = -1;
                    Int32.TryParse(stringValue, out port);
                    client.Port = port;
                }

                if (doc.ReadElement("UseSSL", out boolValue))
                {
                    client.EnableSsl = boolValue;
                }

                if (doc.SelectElement("SenderAuthentication"))
                {
                    if (doc.ReadAttribute("UseDefaultCredentials", out boolValue))
                    {
                        client.UseDefaultAuthenticationCredentials = boolValue;
                    }

                    if (!boolValue)
                    {
                        // provide credentials
                        if (doc.ReadElement("Domain", out stringValue))
                        {
                            client.Domain = DecodeString(stringValue);
                        }

                        if (doc.ReadElement("UserName", out stringValue))
                        {
                            client.UserName = DecodeString(stringValue);
                        }

                        if (doc.ReadElement("Password", out stringValue))
                        {
                            client.Password = DecodeString(stringValue);
                        }
                    }

                    doc.UnselectElement();
                }

                if (doc.ReadElement("CompressAttachments", out boolValue))
                {
                    _mailSettings.CompressAttachments = boolValue;
                }

                if (doc.ReadElement("PackageName", out stringValue))
                {
                    _mailSettings.PackageName = stringValue;
                }

                if (doc.ReadElement("DeleteFiles", out boolValue))
                {
                    _mailSettings.DeleteFiles = boolValue;
                }

                if (doc.SelectElement("MailMessage"))
                {
                    MailMessageData message = _mailSettings.MailMessage;

                    if (doc.ReadElement("From", out stringValue))
                    {
                        message.From = stringValue;
                    }

                    if (doc.ReadElement("To", out stringValue))
                    {
                        message.To = stringValue;
                    }

                    if (doc.ReadElement("Cc", out stringValue))
                    {
                        message.Cc = stringValue;
                    }

                    if (doc.ReadElement("Subject", out stringValue))
                    {
                        message.Subject = stringValue;
                    }

                    if (doc.ReadElement("Body", out stringValue))
                    {
                        message.Body = stringValue;
                    }

                    doc.UnselectElement();
                }

                doc.UnselectElement();
            }
            else
            {
                // no e-mail tag exists, report it as a warning (a valid case for importing)
                errors.Add("The configuration data does not contain e-mail settings.");
            }

            return result;
        }

        protected string SaveDataToXml()
        {
            var doc = new XmlBuilder("ReportCatalogExport");

            {
                doc.BeginElement("Login");

                doc.AddElement("Authentication", _loginData.UseBasicAuthentication ? "Basic" : "Windows");

                string userName = string.Empty;
                string password = string.Empty;

                if (_loginData.UseBasicAuthentication)
                {
                    userName = EncodeString(_loginData.UserName);
                    password = EncodeString(_loginData.Password);
                }

                doc.AddElement("UserName", userName);
                doc.AddElement("Password", password);
                doc.AddElement("Repository", _loginData.RepositoryName);
                doc.AddElement("ProjectID", _loginData.ProjectID.ToString());
                doc.AddElement("ReportCatalogID", _loginData.ReportCatalogID.ToString());

                doc.EndElement();
            }

            {
                doc.BeginElement("ExportJob", "IsPrinting", _exportJob.IsPrinting);

                if (!_exportJob.IsPrinting)
                {
                    doc.AddElement("ExportFormat", _exportJob.ExportFormat);
                }
                else
                {
                    doc.AddElement("PrintToPdf", _exportJob.PrintSettings.PrintToPdf);

                    if (!_exportJob.PrintSettings.PrintToPdf)
                    {
                        doc.AddElement("PrinterName", _exportJob.PrintSettings.PrinterName);
                        doc.AddElement("PrintToFile", _exportJob.PrintSettings.PrintToFile);
                    }
                }

                doc.AddElement("DefaultDirectoryPath", _exportJob.DefaultDirectoryPath);
                doc.AddElement("DefaultFileExtension", _exportJob.DefaultFileExtension);

                {
                    doc.BeginElement("ExportTaskList");

                    foreach (ExportTask task in _exportJob.TaskList)
                    {
                        doc.BeginElement("ExportTask", "FolderPrint", task.IsFolder);

                        doc.AddElement("Name", task.Name);
                        doc.AddElement("OutputPath", task.OutputPath);

                        doc.BeginElement("ObjectID", task.ObjectID);
                        doc.AddAttribute("AsString", task.IsObjectIDAsString);
                        doc.EndElement();

                        doc.EndElement();
                    }

                    doc.EndElement();
                }

                doc.EndElement();
            }

            {
                doc.BeginElement("Email");
                doc.AddAttribute("Enabled", _mailSettings.SendFiles);

                SmtpClientSettings smtpSettings = _mailSettings.SmtpClientSettings;

                doc.AddElement("SmtpServer", smtpSettings.ServerName);
                doc.AddElement("Port", smtpSettings.Port);
                doc.AddElement("UseSSL", smtpSettings.EnableSsl);
                
                {
                    doc.BeginElement("SenderAuthentication");
                    doc.AddAttribute("UseDefaultCredentials", smtpSettings.UseDefaultAuthenticationCredentials);

                    if (!smtpSettings.UseDefaultAuthenticationCredentials)
                    {
                        string domain = EncodeString(smtpSettings.Domain);
                        string userName = EncodeString(smtpSettings.UserName);
                        string password = EncodeString(smtpSettings.Password);

                        doc.AddElement("Domain", domain);
                        doc.AddElement("UserName", userName);
                        doc.AddElement("Password", password);
                    }

                    doc.EndElement();
                }
                doc.AddElement("CompressAttachments", _mailSettings.CompressAttachments);
                doc.AddElement("PackageName", _mailSettings.PackageName);
                doc.AddElement("DeleteFiles", _mailSettings.DeleteFiles);

                {
                    doc.BeginElement("MailMessage");

                    doc.AddElement("From", _mailSettings.MailMessage.From);
                    doc.AddElement("To", _mailSettings.MailMessage.To);
                    doc.AddElement("Cc", _mailSettings.MailMessage.Cc);
                    doc.AddElement("Subject", _mailSettings.MailMessage.Subject);
                    doc.AddElement("Body", _mailSettings.MailMessage.Body);

                    doc.EndElement();
                }

                doc.EndElement();
            }

            return doc.Result;
        }

        public bool LoadDataFromFile(string fileName, IList<string> errors)
        {
            _exportJob = null;

            string xml = null;

            try
            {
                using (var reader = File.OpenText(fileName))
                {
                    xml = reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                errors.Add(string.Format("Cannot read the configuration file \"{0}\".", fileName));
                errors.Add(ex.Message);
            }

            if (xml == null)
            {
                return false;
            }

            _exportJob = new ExportJob();
            return LoadDataFromXml(xml, errors);
        }

        public bool SaveDataToFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            string xml = SaveDataToXml();

            var writer = new System.Xml.XmlTextWriter(fileName, System.Text.Encoding.Unicode);
            writer.Formatting = System.Xml.Formatting.Indented;
            writer.IndentChar = ' ';
            writer.Indentation = 2;

            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(xml);
            doc.WriteContentTo(writer);
            
            writer.Close();

            return true;
        }

        private bool LoadRepositoryObjects(IReportCatalog reportCatalog)
        {
            bool result = true;

            foreach (var task in _exportJob.TaskList)
            {
                if (task.IsFolder)
                {
                    IFolder folder = null;

                    if (task.IsObjectIDAsString)
                    {
                        folder = reportCatalog.FindFolder(task.ObjectID);
                    }
                    else
                    {
                        folder = reportCatalog.FindFolder(task.GetObjectGuid());
                    }
                    
                    if (folder != null)
                    {
                        IBook book = null;

                        foreach (IBook bookCursor in reportCatalog.AllBooks)
                        {
                            if (bookCursor.Settings.IsGenerated &&
                                string.Compare(bookCursor.Settings.OriginalDefiningFolderUniqueName, folder.UniqueName, true) == 0)
                            {
                                book = bookCursor;
                                break;
                            }
                        }

                        task.Folder = folder;
                        task.Book = book;
                    }
                    else
                    {
                        result = false;
                        task.Folder = null;
                        task.Book = null;
                    }
                }
                else
                {
                    IReportBase report = null;
                    if (task.IsObjectIDAsString)
                    {
                        report = reportCatalog.FindReport(task.ObjectID);
                    }
                    else
                    {
                        report = reportCatalog.FindReport(task.GetObjectGuid());
                    }
                    if (report != null)
                    {
                        task.Report = report;
                    }
                    else
                    {
                        result = false;
                        task.Report = null;
                    }
                }
            }

            return result;
        }

        private static IBookReport AddReport(IBookDefinition reportBook, IReportBase report)
        {
            IBookReport bookReport = null;
            switch (report.Type)
            {
                case ReportType.Standard:
                    bookReport = reportBook.Reports.Add(report as IReport, BookReportType.Standard);
                    break;
                case ReportType.Link:
                    bookReport = reportBook.Reports.Add(report as IReportLink, BookReportType.Standard);
                    break;
                case ReportType.Snapshot:
                    bookReport = reportBook.Reports.Add(report as IReportSnapshot, BookReportType.Standard);
                    break;
            }
            return bookReport;
        }

        private static ScheduleOutputFormat ConvertExportFormat(ExportFormat exportFormat)
        {
            ScheduleOutputFormat result = ScheduleOutputFormat.Unknown;

            switch (exportFormat)
            {
                case ExportFormat.ExcelFormula:
                    result = ScheduleOutputFormat.Excel;
                    break;
                case ExportFormat.ExcelValue:
                    result = ScheduleOutputFormat.ExcelValue;
                    break;
                case ExportFormat.MimeHtml:
                    result = ScheduleOutputFormat.Html;
                    break;
                case ExportFormat.Xml:
                    result = ScheduleOutputFormat.Xml;
                    break;
            }

            return result;
        }

        private void ConvertPrintSettings(IScheduledTaskPrint printSettings)
        {
            printSettings.Printer = _exportJob.PrintSettings.PrinterName;
        }

        private void ConvertExportSettings(IScheduledTaskExport exportSettings)
        {
            exportSettings.DeliveryTarget = FileDeliveryTarget.FileSystem;
            exportSettings.Destination = _exportJob.DefaultDirectoryPath;
            exportSettings.SendEmail = _mailSettings.SendFiles;
            exportSettings.EmailTo = _mailSettings.MailMessage.To;
            exportSettings.EmailCc = _mailSettings.MailMessage.Cc;
            exportSettings.Subject = _mailSettings.MailMessage.Subject;
            exportSettings.Message = _mailSettings.MailMessage.Body;
            exportSettings.CompressFiles = _mailSettings.CompressAttachments;
            exportSettings.ArchiveFilename = _mailSettings.PackageName;
        }

        private void ConvertExportTaskList(IScheduledTaskBook scheduledTaskBook)
        {
            IBook book = null;

            foreach (var task in _exportJob.TaskList)
            {
                if (task.IsFolder && task.Book != null)
                {
                    book = task.Book;
                    break;
                }
            }

            if (book != null)
            {
                scheduledTaskBook.AssignBook(book);
            }

            scheduledTaskBook.MakeBookLocal();

            {
                IBookDefinition reportBook = scheduledTaskBook.Definition;

                foreach (var task in _exportJob.TaskList)
                {
                    if (task.IsFolder)
                    {
                        if (task.Book != null)
                        {
                            if (book == null || task.Book.ID != book.ID)
                            {
                                foreach (IBookReport report in task.Book.Reports)
                                {
                                    AddReport(reportBook, report.Report);
                                }
                            }
                        }
                        else if (task.Folder != null)
                        {
                            foreach (IReportBase report in task.Folder.AllReports)
                            {
                                AddReport(reportBook, report);
                            }
                        }
                    }
                    else
                    {
                        if (task.Report != null)
                        {
                            AddReport(reportBook, task.Report);
                        }
                    }
                }

                if (book == null && reportBook.Reports.Count == 1 && _exportJob.TaskList.Count <= 1)
                {
                    // download a single report - change the scheduled job type to report
                    ExportTask task = _exportJob.TaskList.Where(o => o.Report != null).FirstOrDefault();

                    if (task != null)
                    {
                        switch (task.Report.Type)
                        {
                            case ReportType.Standard:
                                scheduledTaskBook.AssignReport(task.Report as IReport);
                                break;
                            case ReportType.Link:
                                scheduledTaskBook.AssignReport(task.Report as IReportLink);
                                break;
                            case ReportType.Snapshot:
                                scheduledTaskBook.AssignReport(task.Report as IReportSnapshot);
                                break;
                        }
                    }
                }
            }
        }

        public void ConvertToScheduledTask(IScheduledTask scheduledTask)
        {
            if (IsPrinting)
            {
                // printing

                if (scheduledTask.Type != ScheduleType.Print)
                {
                    throw new ArgumentException("The scheduled task has an incorrect type.");
                }

                scheduledTask.OutputFormat = ScheduleOutputFormat.Unknown;
                ConvertPrintSettings(scheduledTask.Definition as IScheduledTaskPrint);
            }
            else
            {
                // export

                if (scheduledTask.Type != ScheduleType.Export)
                {
                    throw new ArgumentException("The scheduled task has an incorrect type.");
                }

                if (!_exportJob.IsPrinting)
                {
                    scheduledTask.OutputFormat = ConvertExportFormat(_exportJob.ExportFormat);
                }
                else
                {
                    scheduledTask.OutputFormat = ScheduleOutputFormat.Pdf;
                }

                ConvertExportSettings(scheduledTask.Definition as IScheduledTaskExport);
            }

            scheduledTask.RunAsUserName = _loginData.UserName;
            scheduledTask.RunAsUserPassword = _loginData.Password;

            ConvertExportTaskList(scheduledTask.Book);
            
            if (scheduledTask.Book.Type == ScheduledTaskBookType.GlobalBook)
            {
                IScheduledTaskExport exportSettings = scheduledTask.Definition as IScheduledTaskExport;
                if (exportSettings != null)
                {
                    exportSettings.AttachmentMode = AttachmentMode.AttachReport;
                }
            }
        }

        public static bool Run(IApplicationConnection connection, IScheduledTasks parentFolder)
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog();

            openFileDialog.Filter = @"XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;

            var dlgResult = openFileDialog.ShowDialog(connection.Parent.MainWindow);

            if (dlgResult != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }

            var importer = new ReportExportManagerPackageImporter();
            var errors = new List<string>();

            if (!importer.LoadDataFromFile(openFileDialog.FileName, errors))
            {
                connection.Parent.Messages.Error(string.Join(Environment.NewLine, errors.ToArray()));
                return false;
            }

            IReportCatalog reportCatalog = connection.ReportCatalog.RealReporting;
            importer.LoadRepositoryObjects(reportCatalog);

            if (parentFolder == null)
            {
                parentFolder = reportCatalog.ScheduledTasks;
            }

            var newScheduledTask = parentFolder.Add(
                "New Scheduled Task", 
                importer.IsPrinting ? ScheduleType.Print : ScheduleType.Export,
                ScheduleOutputFormat.Unknown);

            importer.ConvertToScheduledTask(newScheduledTask);
            newScheduledTask.Update();

            return true;
        }

        private class ExportJob
        {
            private readonly List<ExportTask> _taskList;

            private bool _isPrinting;
            private PrintSettings _printSettings;

            private string _defaultDirectory = string.Empty;
            private string _defaultFileExtension = string.Empty;

            private ExportFormat _exportFormat = ExportFormat.ExcelValue;

            public ExportJob()
            {
                _taskList = new List<ExportTask>();
            }

            public bool IsPrinting
            {
                get
                {
                    return _isPrinting;
                }
            }

            public PrintSettings PrintSettings
            {
                get
                {
                    if (!_isPrinting)
                    {
                        return null;
                    }

                    return _printSettings;
                }
            }

            public ExportFormat ExportFormat
            {
                get
                {
                    return _exportFormat;
                }
                set
                {
                    _exportFormat = value;
                }
            }

            public string DefaultDirectoryPath
            {
                get
                {
                    return _defaultDirectory;
                }
                set
                {
                    _defaultDirectory = value ?? string.Empty;
                }
            }

            public string DefaultFileExtension
            {
                get
                {
                    return _defaultFileExtension;
                }
                set
                {
                    _defaultFileExtension = value ?? string.Empty;
                }
            }

            public IList<ExportTask> TaskList
            {
                get
                {
                    return _taskList;
                }
            }

            public void SetPrinting(bool isPrinting)
            {
                _isPrinting = isPrinting;

                if (_isPrinting)
                {
                    if (_printSettings == null)
                    {
                        _printSettings = new PrintSettings();
                    }

                    _printSettings.PrintToPdf = false;
                    _printSettings.PrinterName = string.Empty;
                    _printSettings.PrintToFile = false;
                }
            }

            public string GetFullOutputPath(ExportTask exportTask)
            {
                string outputPath = exportTask.OutputPath;

                try
                {
                    if (!Path.HasExtension(outputPath) && !string.IsNullOrEmpty(_defaultFileExtension))
                    {
                        outputPath = Path.ChangeExtension(outputPath, _defaultFileExtension);
                    }

                    outputPath = Path.Combine(_defaultDirectory, outputPath);
                }
                catch
                {
                    outputPath = null;
                }

                return outputPath;
            }

            public bool ContainsFolderExport
            {
                get
                {
                    foreach (var task in _taskList)
                    {
                        if (task.IsFolder)
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }
        }

        private class ExportTask
        {
            private bool _isFolder;

            private bool _isObjectIDAsString;
            private string _objectID;

            public ExportTask(string name, string outputPath)
            {
                Name = name;
                OutputPath = outputPath;
            }

            public string Name { get; set; }
            public string OutputPath { get; set; }

            public bool IsFolder
            {
                get { return _isFolder; }
            }

            public bool IsObjectIDAsString
            {
                get { return _isObjectIDAsString; }
            }

            public string ObjectID
            {
                get { return _objectID; }
            }

            public IFolder Folder { get; set; }
            public IReportBase Report { get; set; }
            public IBook Book { get; set; }
            
            public void SetObjectToPrint(bool isFolder, string objectID, bool asString)
            {
                _isFolder = isFolder;
                _isObjectIDAsString = asString;
                _objectID = objectID;
            }

            public Guid GetObjectGuid()
            {
                try
                {
                    return new Guid(_objectID);
                }
                catch
                {
                }
                return Guid.Empty;
            }
        }

        private class LoginData
        {
            public bool UseBasicAuthentication { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string RepositoryName { get; set; }
            public Guid ProjectID { get; set; }
            public Guid ReportCatalogID { get; set; }
            public string ProjectName { get; set; }
            public string ReportCatalogName { get; set; }
        }

#if MAIL_SETTINGS_160_COPY // the built MailMessageData, MailSettings and SmtpClientSettings stand in 035 (EvroLix.Utilities)
        private class MailMessageData
        {
            public MailMessageData()
            {
                From = string.Empty;
                To = string.Empty;
                Cc = string.Empty;
                Subject = string.Empty;
                Body = string.Empty;
            }

            public string From { get; set; }
            public string To { get; set; }
            public string Cc { get; set; }
            public string Subject { get; set; }
            public string Body { get; set; }
        }

        private class MailSettings
        {
            private readonly MailMessageData _mailMessage = new MailMessageData();
            private readonly SmtpClientSettings _smtpClientSettings = new SmtpClientSettings();

            public MailSettings()
            {
                PackageName = string.Empty;
            }

            public bool SendFiles { get; set; }
            public bool CompressAttachments { get; set; }
            public string PackageName { get; set; }
            public bool DeleteFiles { get; set; }
            public SmtpClientSettings SmtpClientSettings
            {
                get
                {
                    return _smtpClientSettings;
                }
            }
            public MailMessageData MailMessage
            {
                get
                {
                    return _mailMessage;
                }
            }
        }

#endif

        private class PrintSettings
        {
            private string _printerName = string.Empty;

            public bool IsDefaultPrinter
            {
                get { return string.IsNullOrEmpty(_printerName); }
            }

            public string PrinterName
            {
                get
                {
                    return _printerName;
                }
                set
                {
                    _printerName = value ?? string.Empty;
                }
            }

            public bool PrintToFile { get; set; }
            public bool PrintToPdf { get; set; }
        }

#if MAIL_SETTINGS_160_COPY
        private class SmtpClientSettings
        {
            public SmtpClientSettings()
            {
                ServerName = string.Empty;
                Port = 25;
                EnableSsl = false;
                UseDefaultAuthenticationCredentials = true;
            }

            public string ServerName { get; set; }
            public int Port { get; set; }
            public bool EnableSsl { get; set; }

            public bool UseDefaultAuthenticationCredentials { get; set; }
            public string Domain { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
        }
#endif
    }
}
