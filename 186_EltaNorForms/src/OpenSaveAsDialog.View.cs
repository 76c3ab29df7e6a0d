using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SharedNetwork;
using EltaNor.ObjectModel;
using SortOrder = System.Windows.Forms.SortOrder;

namespace EltaNor.Forms
{
    /// <summary>
    /// The view types, sorting, path and shortcut helpers the other parts of the dialog call.
    /// </summary>
    public partial class OpenSaveAsDialog
    {
        // The view types stored under listViewType: the values of System.Windows.Forms.View.
        private const int TYPE_LARGEICON = (int)View.LargeIcon;
        private const int TYPE_DETAILS = (int)View.Details;
        private const int TYPE_SMALLICON = (int)View.SmallIcon;
        private const int TYPE_LIST = (int)View.List;
        private const int TYPE_TILE = (int)View.Tile;

        private readonly CultureInfo currentCulture = CultureInfo.CurrentCulture;

        /// <summary>Shows the reports view in the given view type; the columns keep their stored widths in the details view.</summary>
        private void ChangeViewType(int viewType, bool updateColumns)
        {
            if (viewType < TYPE_LARGEICON || viewType > TYPE_TILE)
                viewType = TYPE_LARGEICON;
            iViewType = viewType;
            lvReports.View = (View)viewType;
            if (viewType == TYPE_DETAILS)
            {
                for (int i = 0; i < lvReports.Columns.Count && i < columnsRealWidth.Length; i++)
                    lvReports.Columns[i].Width = columnsRealWidth[i];
            }
            if (updateColumns)
                UpdateColumnsInView();
        }

        /// <summary>
        /// Sorts the reports view by the column; toggle reverses the order when the column is the
        /// one sorted last (a column header click).
        /// </summary>
        private void SortOutReportView(int column, bool toggle)
        {
            if (toggle)
            {
                lastSortingOrder = (column == lastColumnIndexSort && lastSortingOrder == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            }
            lastColumnIndexSort = column < 0 ? 0 : column;
            lvReports.ListViewItemSorter = new ReportViewItemComparer(lastColumnIndexSort, lastSortingOrder);
            lvReports.Sort();
            UpdateColumnsToSorting();
        }

        /// <summary>Sorts by the column of the clicked cell (its tag holds the column index) in the given order.</summary>
        private void cmiSortClick(object component, SortOrder order)
        {
            int column = lastColumnIndexSort;
            ListViewItem.ListViewSubItem subItem = component as ListViewItem.ListViewSubItem;
            if (subItem != null)
                column = subItem.Tag is int ? (int)subItem.Tag : 0;
            lastSortingOrder = order;
            SortOutReportView(column, false);
        }

        private bool CompareStrings(string first, string second, bool ignoreCase)
        {
            return string.Compare(first, second, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0;
        }

        /// <summary>Whether path contains subPath (a path under it, or a marker such as the catalog's "&amp;:\").</summary>
        private static bool ContainsSubPath(string path, string subPath, bool caseSensitive)
        {
            if (path == null || subPath == null)
                return false;
            return path.IndexOf(subPath, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>The result of the call, or the type's default when it does not end within the time (milliseconds).</summary>
        private static T ExecuteWithTimeout<T>(Func<T> call, int timeout)
        {
            Task<T> task = Task.Factory.StartNew(call);
            return task.Wait(timeout) ? task.Result : default(T);
        }

        private static bool IsDriveReady(DriveInfo drive)
        {
            return drive.IsReady;
        }

        /// <summary>The computer a UNC path ("\\host\...") names, found by its name or IP address.</summary>
        private bool GetComputerFromIpOrName(string path, out SharedComputerInfo computer)
        {
            computer = null;
            string[] parts = path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return false;
            computer = new SharedComputerInfo(parts[0], 0, string.Empty, _netBrowser);
            return computer.Valid;
        }

        /// <summary>The computer of a UNC directory and its directories from the share down to the directory itself.</summary>
        private bool GetComputerAndParentDirs(DirectoryInfo dir, out SharedComputerInfo computer, ref List<DirectoryInfo> parentDirs)
        {
            if (!GetComputerFromIpOrName(dir.FullName, out computer))
                return false;
            if (parentDirs == null)
                parentDirs = new List<DirectoryInfo>();
            for (DirectoryInfo current = dir; current != null; current = current.Parent)
                parentDirs.Insert(0, current);
            return true;
        }

        /// <summary>The repository folder a localized catalog path ("&amp;:\Root\Child\") names, or null.</summary>
        private IFolder FindFolderFromCatalogPathLocalized(string path)
        {
            string[] parts = path.Substring(path.IndexOf(@"&:\", StringComparison.Ordinal) + 3).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (IFolder root in new[] { globalFolder, localFolder, templatesFolder })
            {
                if (root == null || parts.Length == 0 || !CompareStrings(root.LocalizedName, parts[0], true))
                    continue;
                IFolder folder = root;
                for (int i = 1; i < parts.Length && folder != null; i++)
                {
                    IFolder next = null;
                    foreach (IFolder child in folder.Folders)
                    {
                        if (CompareStrings(child.LocalizedName, parts[i], true))
                        {
                            next = child;
                            break;
                        }
                    }
                    folder = next;
                }
                if (folder != null)
                    return folder;
            }
            return null;
        }

        /// <summary>Orders the reports view's rows by the text of one column.</summary>
        private class ReportViewItemComparer : IComparer
        {
            private readonly int column;
            private readonly SortOrder order;

            public ReportViewItemComparer(int column, SortOrder order)
            {
                this.column = column;
                this.order = order;
            }

            public int Compare(object x, object y)
            {
                if (order == SortOrder.None)
                    return 0;
                int result = string.Compare(Text(x as ListViewItem), Text(y as ListViewItem), StringComparison.CurrentCultureIgnoreCase);
                return order == SortOrder.Descending ? -result : result;
            }

            private string Text(ListViewItem item)
            {
                if (item == null)
                    return string.Empty;
                return column < item.SubItems.Count ? item.SubItems[column].Text : item.Text;
            }
        }

        /// <summary>
        /// A shell link (.lnk) file: the local or network path it points to, read from the link's
        /// LinkInfo structure.
        /// </summary>
        public class ShortcutInfo
        {
            private const int HasLinkTargetIDList = 0x1;
            private const int HasLinkInfo = 0x2;
            private const int VolumeIDAndLocalBasePath = 0x1;
            private const int CommonNetworkRelativeLinkAndPathSuffix = 0x2;

            public ShortcutInfo(FileInfo file)
            {
                try
                {
                    byte[] data = File.ReadAllBytes(file.FullName);
                    if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C)
                        return;
                    int flags = BitConverter.ToInt32(data, 0x14);
                    int offset = 0x4C;
                    if ((flags & HasLinkTargetIDList) != 0)
                        offset += 2 + BitConverter.ToUInt16(data, offset);
                    if ((flags & HasLinkInfo) == 0)
                        return;
                    int infoFlags = BitConverter.ToInt32(data, offset + 8);
                    if ((infoFlags & VolumeIDAndLocalBasePath) != 0)
                    {
                        TargetPath = ReadString(data, offset + BitConverter.ToInt32(data, offset + 16));
                        TargetIsLocal = true;
                    }
                    else if ((infoFlags & CommonNetworkRelativeLinkAndPathSuffix) != 0)
                    {
                        int network = offset + BitConverter.ToInt32(data, offset + 20);
                        TargetPath = ReadString(data, network + BitConverter.ToInt32(data, network + 8));
                    }
                    if (TargetPath == null)
                        return;
                    string suffix = ReadString(data, offset + BitConverter.ToInt32(data, offset + 24));
                    if (suffix.Length > 0)
                        TargetPath = Path.Combine(TargetPath, suffix);
                    IsValid = TargetPath.Length > 0;
                }
                catch (Exception)
                {
                    // An unreadable or truncated link stays invalid.
                }
            }

            public bool IsValid { get; private set; }

            public bool TargetIsLocal { get; private set; }

            public string TargetPath { get; private set; }

            private static string ReadString(byte[] data, int start)
            {
                int end = start;
                while (end < data.Length && data[end] != 0)
                    end++;
                return Encoding.Default.GetString(data, start, end - start);
            }
        }
    }
}
