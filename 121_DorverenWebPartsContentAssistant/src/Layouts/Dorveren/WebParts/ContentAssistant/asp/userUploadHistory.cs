/*
 * Page that lists the documents the current user has authored, in a sortable grid. RowCreated adds
 * an up or down arrow image to the header cell of the column the grid is sorted on. The nested
 * UserUploadedDocuments class runs a keyword search on the user's display name as author. It
 * caches the results in a DataTable, then sorts and pages them on request and reports their total
 * count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using Dorveren.WebParts.ContentAssistant.Classes.Models;
using Dorveren.WebParts.ContentAssistant.Classes.Search;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class UserUploadHistory : LayoutsPageBase
    {
        #region Controls

        protected HtmlForm UserDocumentsForm;
        protected ObjectDataSource UserDocumentsDataSource;
        protected GridView UserDocumentsGridView;

        #endregion

        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #endregion

        #region GridView Events

        /// <summary>
        /// Only header rows get the arrow; when no column matches the current sort, nothing is
        /// added.
        /// </summary>
        protected void UserDocumentsGridView_RowCreated(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header)
            {
                int index = GetSortColumnIndex();

                if (index != -1)
                {
                    AddSortImage(index, e.Row);
                }
            }
        }

        #endregion

        #region Sorting

        /// <summary>
        /// Returns the index of the first column whose SortExpression equals the grid's current
        /// one, or -1 when there is none.
        /// </summary>
        private int GetSortColumnIndex()
        {
            foreach (DataControlField field in UserDocumentsGridView.Columns)
            {
                if (field.SortExpression == UserDocumentsGridView.SortExpression)
                {
                    return UserDocumentsGridView.Columns.IndexOf(field);
                }
            }

            return -1;
        }

        /// <summary>
        /// Ascending sort gets the up arrow; every other direction gets the down arrow. The image
        /// is appended after the header cell's existing content.
        /// </summary>
        private void AddSortImage(int columnIndex, GridViewRow headerRow)
        {
            Image sortImage = new Image();
            if (UserDocumentsGridView.SortDirection == SortDirection.Ascending)
            {
                sortImage.ImageUrl = "/_layouts/images/sortup.gif";
                sortImage.AlternateText = "Asc";
            }
            else
            {
                sortImage.ImageUrl = "/_layouts/images/sortdown.gif";
                sortImage.AlternateText = "Desc";
            }

            headerRow.Cells[columnIndex].Controls.Add(sortImage);
        }

        #endregion

        #region Class

        /// <summary>
        /// User Added Documents
        /// </summary>
        private class UserUploadedDocuments
        {
            #region Fields

            /// <summary>
            /// Filled lazily on first use and reused by later calls on the same instance; sorting
            /// replaces it with a sorted copy.
            /// </summary>
            private DataTable userDocumentsDt;

            #endregion

            #region Methods

            /// <summary>
            /// Returns one page of rows: with maximumRows 10 and startRowIndex 20 over 25 rows,
            /// rows 20 to 24 (five rows) come back; a start at or past the end returns an empty
            /// table with the same columns.
            /// </summary>
            public DataTable GetUserUploadedDocuments(int maximumRows, int startRowIndex, string sortExpression)
            {
                if (this.userDocumentsDt == null)
                {
                    this.GetUserDocumentsList();
                }

                if (!string.IsNullOrEmpty(sortExpression))
                {
                    DataView dataView = this.userDocumentsDt.DefaultView;
                    // sortExpression uses DataView.Sort syntax, for example "Name DESC".
                    dataView.Sort = sortExpression;
                    // The sorted copy replaces the cache, so later calls start from this order.
                    this.userDocumentsDt = dataView.ToTable();
                }

                int count = 0;
                int totalRows = this.userDocumentsDt.Rows.Count;
                int rowIndex = startRowIndex;


                // Rows are copied into a fresh table with the same schema, so the cached table
                // itself is never returned.
                DataTable documentList = this.GetUserDocumentsDataTable();
                while (count < maximumRows && rowIndex < totalRows)
                {
                    documentList.ImportRow(this.userDocumentsDt.Rows[rowIndex]);
                    count++;
                    rowIndex++;
                }

                return documentList;
            }

            /// <summary>
            /// When the search finds nothing, the placeholder row makes this count 1, never 0.
            /// </summary>
            public int GetTotalNumberOfUserDocuments()
            {
                if (this.userDocumentsDt == null)
                {
                    this.GetUserDocumentsList();
                }

                return this.userDocumentsDt.Rows.Count;
            }

            private DataTable GetUserDocumentsList()
            {
                string user = SPContext.Current.Web.CurrentUser.Name;
                // Builds an author filter with the user's display name in quotes, for example
                // Author:"<display name>" when the Author constant has that text.
                string userIdQueryParameter = ContentConstants.Author + ":\"" + user + "\"";
                // At most 1000 results are requested, so the list and count never exceed that
                // number.
                List<ContentSearchResult> searchResults = ContentSearchManager.ExecuteKeyWordQuerySearch(userIdQueryParameter, 1000);

                DataRow dr;
                string fileTypeImageUrl;
                this.userDocumentsDt = GetUserDocumentsDataTable();

                foreach (ContentSearchResult searchResult in searchResults)
                {
                    fileTypeImageUrl = this.GetFileTypeImageUrl(searchResult.FileType);
                    dr = this.userDocumentsDt.NewRow();

                    // The values must follow the column order Type, Name, Path, UploadDate,
                    // Version defined in GetUserDocumentsDataTable.
                    dr.ItemArray = new object[] { fileTypeImageUrl, searchResult.Title, searchResult.Path, searchResult.CreatedDate, searchResult.Version };
                    this.userDocumentsDt.Rows.Add(dr);
                }

                // With no results, a single row of empty strings is added so the grid still shows
                // one row.
                if (this.userDocumentsDt.Rows.Count == 0)
                {
                    dr = this.userDocumentsDt.NewRow();
                    dr.ItemArray = new object[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                    this.userDocumentsDt.Rows.Add(dr);
                }

                return this.userDocumentsDt;
            }

            /// <summary>
            /// Every column is a string, so sorting on UploadDate or Version compares text rather
            /// than dates or numbers.
            /// </summary>
            private DataTable GetUserDocumentsDataTable()
            {
                DataTable dt = new DataTable()
                {
                    Columns = { 
                    { "Type", typeof(string) }, 
                    { "Name", typeof(string) }, 
                    { "Path", typeof(string) }, 
                    { "UploadDate", typeof(string) }, 
                    { "Version", typeof(string) } 
                }
                };

                return dt;
            }

            /// <summary>
            /// Matching is exact and case-sensitive on the extension with its dot: ".docx" gets the
            /// Word icon, ".DOCX" falls through to the general icon, and a null file type throws at
            /// the first Equals check.
            /// </summary>
            private string GetFileTypeImageUrl(string fileType)
            {
                if (new HashSet<string> { ".doc", ".docx", ".rtf" }.Contains(fileType))
                {
                    return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_word_20x20.png";
                }

                if (fileType.Equals(".pdf"))
                {
                    return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_acrobat_20x20.png";
                }

                if (fileType.Equals(".txt"))
                {
                    return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_text_20x20.png";
                }

                if (new HashSet<string> { ".xls", ".xlsx", ".csv" }.Contains(fileType))
                {
                    return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_excel_20x20.png";
                }

                if (new HashSet<string> { ".ppt", ".pptx", ".pps" }.Contains(fileType))
                {
                    return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_powerpoint_20x20.png";
                }

                if (new HashSet<string> { ".png", ".jpg", ".gif", ".bmp", ".tif" }.Contains(fileType))
                {
                    return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_image_20x20.png";
                }

                if (new HashSet<string> { ".mov", ".mp4", ".avi", ".mpg", ".wmv", ".mp3" }.Contains(fileType))
                {
                    return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_video_20x20.png";
                }

                if (fileType.Equals(".mpp"))
                {
                    return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_project_20x20.png";
                }

                if (fileType.Equals(".vsd"))
                {
                    return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_visio_20x20.png";
                }

                return "/_layouts/Images/Dorveren.ContentAssistant/FileType/file_icon_general_20x20.png";
            }

            #endregion
        }

        #endregion
    }
}
