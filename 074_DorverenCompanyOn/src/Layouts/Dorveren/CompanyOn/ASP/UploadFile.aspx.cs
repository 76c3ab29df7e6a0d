/*
 * Takes a file posted in the CustomizeWorkspaceFormInput form field and stores it in the root
 * folder of the "Dorveren Graphics Library" list. The Origin and GraphicName request values become
 * its "Graphic Type" and "Graphic Name" properties. The file name comes from the FilePath value,
 * so a path like "C:\a\logo.png" is stored as "logo.png". The form digest is checked before
 * anything is written, and unsafe updates are allowed only around the add. The reply is plain
 * text: empty on success, a fixed message on failure.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Dorveren.CompanyOn.Core; 


namespace Dorveren.CompanyOn.Layouts.Dorveren.CompanyOn.ASP
{
    public partial class UploadFile : LayoutsPageBase
    {
        #region Methods

        /// <summary>The page load method of this control.</summary>
        /// <param name="sender">The sender object of the event.</param>
        /// <param name="e">The event arguments of the given event.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Plain text lets the calling script read the failure message, or the empty success
            // body, as it is.
            Response.ContentType = "text/plain";

            //Get the origin from the query string
            string filePath = Request["FilePath"];
            // Request[] searches the query string, then form, cookies and server variables. A
            // missing key gives null, which is stored as the property value.
            string origin = Request["Origin"];
            string graphicName = Request["GraphicName"];

            //Get the name of the file from the filename
            String fileName = Path.GetFileName(filePath);

            //Get properties of the HTML input type File
            var file = Request.Files["CustomizeWorkspaceFormInput"];

            //Get the binary content
            byte[] binContent = null;
            // This read comes before the try below, so a missing form input or a read error is not
            // logged here.
            using (BinaryReader br = new BinaryReader(file.InputStream))
            {
                // Convert.ToInt32 throws OverflowException for streams longer than int.MaxValue
                // bytes.
                binContent = br.ReadBytes(Convert.ToInt32(br.BaseStream.Length));
            }

                //write code to upload the file to document library
                using (SPWeb web = SPContext.Current.Site.OpenWeb())
                {
                    try
                    {
                        // The list indexer looks the list up by title and throws if it is absent.
                        // That exception goes to the catch below.
                        SPList graphicsLibrary = web.Lists["Dorveren Graphics Library"];
                        SPFolder rootFolder = graphicsLibrary.RootFolder;

                        //Check the form digest of the request before changing anything.
                        if (!SPUtility.ValidateFormDigest())
                        {
                            // Throwing inside the try sends a failed digest to the same log entry
                            // and generic reply as any other error.
                            throw new SPException("The security validation for this page is invalid.");
                        }

                        //Allow unsafe updates that our code can save.
                        web.AllowUnsafeUpdates = true;
                        // AllowUnsafeUpdates lets this request write to the web without the update
                        // being rejected.
                        web.Update();

                            //Set the properties of the file add by the user
                            Hashtable fileProperties = new Hashtable();
                            // The keys must be property display names the library accepts for
                            // Files.Add to set them.
                            fileProperties.Add("Graphic Type", origin);
                            fileProperties.Add("Graphic Name", graphicName);

                        //Add the file to the document library
                        //Note: The add statement will only overwrite the file if there exists a file with the same name.
                        rootFolder.Files.Add(fileName, binContent, fileProperties, true);

                            //Resetting the flag
                            web.AllowUnsafeUpdates = false;
                            web.Update();
                    }
                    catch (Exception ex)
                    {
                        // The full exception goes only to the operations log. The client gets the
                        // fixed text on the next line.
                        global::Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Exception while adding entry into Dorveren Graphics Library for Companyon", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
                        Response.Write("Exception while adding entry into Dorveren Graphics Library for Companyon");
                    }
                }
        }
        #endregion
    }
}
