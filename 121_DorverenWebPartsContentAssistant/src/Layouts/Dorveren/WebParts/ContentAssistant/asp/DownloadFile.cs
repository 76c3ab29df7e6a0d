/*
 * Sends a document from the Content Assistant site as a download. The file is found by its path,
 * and either the current content is sent or the content of a version chosen by label. The name is
 * the last segment of the path. Failures return ErrorPrefix plus the message with status 500.
 */
using System;
using System.IO;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint;
using Dorveren.WebParts.ContentAssistant.Classes.Core;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class DownloadFile : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                var sFullFilePath = Page.Request["filePath"];
                var version = Page.Request["Version"];
                using (SPWeb appWeb = SPContext.Current.Site.OpenWeb(ContentConstants.ContentAssistantSiteURL))
                {
                    // A missing Version value or "Current" sends the latest file; any other value
                    // is matched against version labels such as "2.0".
                    if (version != null && version != "Current")
                    {
                        var listItem = appWeb.GetListItem(sFullFilePath);
                        string filename = Path.GetFileName(sFullFilePath);
                        var file = listItem.File;
                        var versions = file.Versions;
                        // When no version has a matching label, nothing is written and the
                        // response stays empty.
                        foreach (SPFileVersion f in versions)
                        {
                            if (f.VersionLabel == version)
                            {
                                byte[] file1 = f.OpenBinary();
                                // Headers are set only for non-empty content, so an empty matching
                                // version produces an empty response with no download headers.
                                if (file1.Length > 0)
                                {
                                    Page.Response.ContentType = "application/force-download";
                                    // The file name is the last path segment, so
                                    // "/Docs/report.docx" is offered as report.docx.
                                    Page.Response.AppendHeader("Content-Disposition", string.Format("attachment;filename=\"{0}\"", filename));
                                    Page.Response.OutputStream.Write(file1, 0, file1.Length);
                                    Page.Response.Flush();
                                }
                                // Stops at the first label match, whether or not it had content.
                                break;
                            }
                        }
                    }
                    else
                    {
                        var listItem = appWeb.GetListItem(sFullFilePath);
                        string filename = Path.GetFileName(sFullFilePath);
                        // On this path the download headers are set before the content is read, so
                        // a zero-byte file still produces a download with no body.
                        Page.Response.ContentType = "application/force-download";
                        Page.Response.AppendHeader("Content-Disposition", string.Format("attachment;filename=\"{0}\"", filename));
                        var file = listItem.File.OpenBinary();
                        if (file.Length > 0)
                        {
                            Page.Response.OutputStream.Write(file, 0, file.Length);
                            Page.Response.Flush();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Page.Response.ContentType = "text/plain";
                Page.Response.Write(ContentConstants.ErrorPrefix + exception.Message);
                Page.Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
            }
        }
    }
}
