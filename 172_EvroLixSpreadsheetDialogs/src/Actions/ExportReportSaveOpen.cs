/*
 * Finishes a report export by asking the user whether to open the result or save it. The
 * constructor stores the report name, export type, extension and data, and builds a file name by
 * replacing each invalid file-name character with an underscore. ShowDialog turns the export type
 * into a label and shows the choice dialog. It then either puts the export in a new temp file and
 * opens it through the shell, or asks the user for a save path. For Pdf exports _data is the path
 * of an existing file, which is moved; for other types it is the text that gets written. A false
 * result tells the caller to abort the export.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using EvroLix.SpreadsheetDialogs.Resources;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    public class ExportReportSaveOpen
    {
        private string _reportName;
        private ExportType _exportType;
        private string _fileExtension;
        /// <summary>
        /// Holds either the export text or, for Pdf, the path of a file already on disk, so each
        /// write path branches on _exportType before using it.
        /// </summary>
        private string _data;
        private string _fileName;

        public ExportReportSaveOpen(string reportName, ExportType exportType, string fileExtension, string data)
        {
            _reportName = reportName;
            _exportType = exportType;
            _fileExtension = fileExtension;
            _data = data;
            // Example: the report name "Q1/Q2 sales" becomes "Q1_Q2 sales", because '/' is an
            // invalid file-name character.
            string retVal = reportName;
            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach (char invalidChar in invalidChars)
            {
                retVal = retVal.Replace(invalidChar, '_');
            }
            _fileName = retVal;
        }

        /// <summary>
        /// Asks the user whether to open or save the exported report.
        /// </summary>
        /// <returns>Return false, impling we should abort the export action</returns>
        public bool ShowDialog()
        {
            string exportTypeAsString;
            switch (_exportType)
            {
                case ExportType.Excel:
                    exportTypeAsString = Strings.ACTIONS_EXPORTTYPE_EXCEL;
                    break;
                case ExportType.ExcelPrintOut:
                    exportTypeAsString = Strings.ACTIONS_EXPORTTYPE_EXCELPRINTOUT;
                    break;
                case ExportType.Html:
                    exportTypeAsString = Strings.ACTIONS_EXPORTTYPE_HTML;
                    break;
                case ExportType.Pdf:
                    exportTypeAsString = Strings.ACTIONS_EXPORTTYPE_PDF;
                    break;
                // An unknown type gets an empty label, but the dialog is still shown.
                default:
                    exportTypeAsString = string.Empty;
                    break;
            }
            ExportReportSaveOpenDialog dlg = new ExportReportSaveOpenDialog(_reportName, exportTypeAsString);
            // Yes opens the file and No saves it; any other result, including Cancel, returns
            // true, so closing the dialog does not abort the export.
            switch (dlg.ShowDialog())
            {
                case DialogResult.Yes:
                    return OpenFile();

                case DialogResult.No:
                    return ShowSaveFileDialog();

                case DialogResult.OK:
                case DialogResult.Cancel:
                case DialogResult.Abort:
                case DialogResult.Ignore:
                case DialogResult.Retry:
                default:
                    return true;
            }
        }

        private bool ShowSaveFileDialog()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = string.Format(Strings.EXPORT_REPORT_FILE_FILTER, _fileExtension);
            // The extension is added before the name is cleaned again, so the suggested name for
            // report "Sales" and extension "xls" is "Sales.xls".
            dlg.FileName = MakeValidFilename(_fileName + "." + _fileExtension);

            // Cancelling the save dialog is not treated as a failure.
            if (dlg.ShowDialog() != DialogResult.OK)
                return true;

            if (_exportType == ExportType.Pdf)
            {
                // The chosen path may already exist because the dialog allows it, so the move
                // overwrites. The move's result is ignored and true is returned, unless the
                // delete or move throws, in which case false is returned.
                try
                {
                    RenameFile(_data, dlg.FileName, true);
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }

            return SaveFile(dlg.FileName);
        }

        /// <summary>
        /// Renames a file, if overwite is false, nothing is done if newName already exists.
        /// Returns true if the file was renamed.
        /// </summary>
        private bool RenameFile(string oldName, string newName, bool overwrite)
        {
            // A missing source returns false without touching newName.
            if (!File.Exists(oldName))
                return false;

            if (File.Exists(newName))
            {
                if (!overwrite)
                    return false;

                File.Delete(newName);
            }
            File.Move(oldName, newName);
            return true;
        }

        private bool OpenFile()
        {
            string filename = string.Empty;
            if (_exportType == ExportType.Pdf)
            {
                filename = GenerateFileTmpName();
                // GenerateFileTmpName chose a name that did not exist, so the move normally goes
                // ahead; if the source file is missing, nothing is moved and the File.Exists check
                // below returns false.
                RenameFile(_data, filename, false);
            }
            else
            {
                filename = GenerateFileTmpName();
                if (!SaveFile(filename))
                    return false;
            }

            if (!File.Exists(filename))
                return false;

            return RunProccessWithFile(filename);
        }

        private string GenerateFileTmpName()
        {
            // Example: for name "Sales" and extension "pdf", the candidates in the temp folder are
            // Sales.pdf, then Sales_1.pdf, then Sales_2.pdf, until one does not exist.
            ulong count = 0;

            string tmpPath = Path.GetTempPath();
            StringBuilder sb = new StringBuilder();
            string fileName = MakeValidFilename(_fileName);
            do
            {
                sb.Length = 0;
                sb.Append(tmpPath);
                sb.Append(fileName);
                if (count > 0)
                    sb.AppendFormat("_{0}", count);
                
                sb.Append(".");
                sb.Append(_fileExtension);
                count++;
                // When the counter reaches ulong.MaxValue the user is warned and an empty name is
                // returned, which SaveFile rejects.
                if(count == ulong.MaxValue)
                {
                    MessageBox.Show(Strings.UNABLE_TO_GENERATE_TMP_FILENAME, Strings.UNABLE_TO_OPEN,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return string.Empty;
                }
            } while (File.Exists(sb.ToString()));
            return sb.ToString();
        }
        private bool SaveFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return false;

            try
            {
                // StreamWriter creates or overwrites the file and writes UTF-8; any exception from
                // opening or writing becomes a false result.
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    sw.Write(_data);
                }
            }
            catch(Exception)
            {
                return false;
            }
            return true;
        }

        private bool RunProccessWithFile(string fileName)
        {
            ProcessStartInfo psi = new ProcessStartInfo(fileName);
            // Shell execution opens the file in the application registered for its extension, not
            // as a program.
            psi.UseShellExecute = true;
            psi.Verb = "open";
            try
            {
                Process.Start(psi);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                string message;
                // Native code 1155 gets a message that names the extension; every other Win32
                // error shows the system's own message.
                if (ex.NativeErrorCode == 1155)
                    message = Strings.ACTIONS_ERROR_NO_ASSOC_WITH_EXTENSION + _fileExtension;
                else
                    message = ex.Message;

                MessageBox.Show(message, Strings.UNABLE_TO_OPEN,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private string MakeValidFilename(string str)
        {
            int index;
            // Each pass replaces the first invalid character it finds, until IndexOfAny finds
            // none.
            while ((index = str.IndexOfAny(System.IO.Path.GetInvalidFileNameChars())) != -1)
            {
                str = str.Remove(index, 1).Insert(index, "_");
            }
            return str;
        }
    }
}
