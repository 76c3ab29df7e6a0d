/*
 * Shows Windows Forms dialogs that let the user pick a file or a folder, returning the chosen path
 * or an empty string when the dialog is cancelled.
 */
using System;
using System.Windows.Forms;

namespace CalnoVik
{
    public class FileBrowseDialog
    {
        public String BrowseDialog()
        {
            String filePath = string.Empty;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = "c:\\";
            openFileDialog.Filter = "All files (*.*)|*.*|Security Certificate files|*.cer;*.pfx";
            // FilterIndex counts from 1, so 2 preselects the certificate entry listing .cer and
            // .pfx files rather than all files.
            openFileDialog.FilterIndex = 2;
            // Puts the process's current directory back after the dialog closes, so relative paths
            // used elsewhere keep working.
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                //Get the path of specified file
                filePath = openFileDialog.FileName;
            }
            return filePath;
        }

        public String OpenFolderDialog()
        {
            String filePath = string.Empty;
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.ShowNewFolderButton = true;
            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                filePath = folderDlg.SelectedPath;  
            }

            return filePath;
        }
    }
}
