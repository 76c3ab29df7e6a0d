/*
 * Page that checks whether files already exist and answers in plain text. It reads a profile,
 * metadata and a comma-separated list of file names from the request, and passes the trimmed names
 * to UploadManager.CheckFilesExists. It writes that call's result as the body. Any failure returns
 * ErrorPrefix plus the exception message with status 500.
 */
using System;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class CheckFilesExists : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                Page.Response.ContentType = "text/plain";
                // A missing request value makes ToString throw on null, which ends in the 500
                // error response below.
                var contentManagementProfile = Page.Request["contentManagementProfile"].ToString();
                var metaDataForCheckFile = Page.Request["metaDataForCheckFile"].ToString();
                var fileNames = Page.Request["uploadFileNames"].ToString();
                var checkFileResult = string.Empty;

                // For example "a.doc, b.pdf" becomes "a.doc" and "b.pdf" after trimming; an empty
                // value yields a single empty name.
                string[] fileList = fileNames.Split(',');
                var uploadFileNames = new System.Collections.Generic.List<string>();

                foreach (var fileName in fileList)
                {
                    uploadFileNames.Add(fileName.Trim());
                }

                checkFileResult = Classes.Upload.UploadManager.CheckFilesExists(contentManagementProfile, metaDataForCheckFile, uploadFileNames);
                Page.Response.Write(checkFileResult);
            }
            catch (Exception exception)
            {
                Page.Response.ContentType = "text/plain";
                Page.Response.Write(Classes.Core.ContentConstants.ErrorPrefix + exception.Message);
                Page.Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
            }
        }
    }
}
