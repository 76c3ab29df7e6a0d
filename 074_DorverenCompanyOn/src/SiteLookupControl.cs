/*
 * Field control that lets a user pick one site of the current site collection from a drop-down and
 * stores that site's ID as braced GUID text. CreateChildControls fills the list with an
 * empty-valued N/A entry followed by every web's URL. Value turns the selection into the stored
 * text. Render prints the stored site's URL in display mode and the drop-down otherwise. An N/A
 * choice yields a new braced GUID in New mode and keeps the item's DorverenSiteLookup value in
 * other modes.
 */
using System;
using System.Web;
using System.Web.UI;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn
{
    public class SiteLookupControl : BaseFieldControl
    {
        #region Constants

        /// <summary>
        /// A resource token, resolved against the CompanyOn resource file by
        /// Utilities.GetLocalizedString.
        /// </summary>
        private const string NOT_APPLICABLE = "$Resources:Drop_Down_NA";
        #endregion

        #region Variables

        private SiteLookup field;
        private DropDownList ddlSites;

        #endregion

        #region Constructor

        /// <summary>Constructor (to pass SPField to control)</summary>
        /// <param name="parentField"></param>
        public SiteLookupControl(SiteLookup parentField)
        {
            field = parentField;
            //We need to instantiate this to avoid exceptions downstream.
            ddlSites = new DropDownList();
        }

        #endregion

        #region Properties

        public override object Value
        {
            get
            {
                EnsureChildControls();
                object selectedValue = null;
                // With no explicit choice, a DropDownList reports its first entry, the
                // empty-valued N/A item, so this branch also covers an untouched list.
                if (ddlSites.SelectedItem.Value.Equals(string.Empty))
                {
                    //Assign a new GUID to the work item if we have a anything other than the selection of a site.
                    //It will be left blank/epmty in cases of non site specific work list items.
                    if (this.ControlMode == SPControlMode.New)
                        selectedValue = "{" + Guid.NewGuid() + "}";
                    else //else we need to keep the same existing value
                        selectedValue = Item["DorverenSiteLookup"];
                }
                else
                {
                    selectedValue = ddlSites.SelectedItem.Value;
                }

                return selectedValue;
            }

            set
            {
                EnsureChildControls();
                // Convert.ToString(null) gives an empty string, which selects N/A. A value that is
                // not in the list leaves the selection unchanged.
                var valueToBeSelected = ddlSites.Items.FindByValue(Convert.ToString(value));
                if (valueToBeSelected != null)
                {
                    ddlSites.SelectedIndex = ddlSites.Items.IndexOf(valueToBeSelected);
                }
            }
        }
        #endregion

        #region Methods

        public override void UpdateFieldValueInItem()
        {
            EnsureChildControls();
            try
            {
                // Writing Value and reading it back runs the getter, so an N/A choice reaches
                // ItemFieldValue as a new GUID or the kept item value, not as empty text. If the
                // list has no items, the exception is swallowed and the item is left unchanged.
                String response = ddlSites.SelectedItem.Value;
                // We store value for storing the item data
                Value = response;
                // We need this to render data in Edit/New forms
                this.ItemFieldValue = Value;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Creates the child controls of our site lookup control.</summary>
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            //No need to show in display mode as we simply show the plain url.
            if (this.ControlMode == SPControlMode.Display)
                return;

            // A fresh list is built on each call, so entries from an earlier build never carry
            // over.
            ddlSites = new DropDownList();
            ddlSites.CssClass = "ms-long dorveren-sitelookup";
            ddlSites.ClearSelection();
            ddlSites.Items.Clear();

            //Lets add an N/A selection..
            var notApplicable = Utilities.GetLocalizedString(NOT_APPLICABLE, Constants.CompanyOnResourceFile);
            ddlSites.Items.Add(new ListItem(notApplicable, string.Empty));

            //Lets add the list of sites in the current portal..
            foreach (SPWeb web in SPContext.Current.Site.AllWebs)
            {
                try
                {
                    // The "B" format writes braces, the same text the Value getter produces and
                    // that Render parses back with new Guid.
                    ddlSites.Items.Add(new ListItem(web.Url, web.ID.ToString("B")));
                }
                catch (Exception)
                { //ignore them
                }
                finally
                {
                    try
                    {
                        // Each web that AllWebs opens is disposed here. A failure while disposing
                        // is ignored so that the loop continues.
                        web.Dispose();
                    }
                    catch (Exception)
                    { //ignore these exceptions
                    }
                }
            }
            Controls.Add(ddlSites);
        }

        /// <summary>Handles the rendering of our custome filed control..</summary>
        /// <param name="output">The HtmlTextWriter to which we can write our output to.</param>
        protected override void Render(HtmlTextWriter output)
        {
            try
            {
                if (this.ControlMode == SPControlMode.Display)
                {
                    // A null ItemFieldValue makes ToString throw, and the outer catch then renders
                    // nothing.
                    if (!string.IsNullOrEmpty(ItemFieldValue.ToString()))
                    {
                        SPWeb web = null;
                        try
                        {
                            // Text that is not a GUID, or a site that no longer exists, throws
                            // here and leaves the output empty.
                            web = SPContext.Current.Site.AllWebs[new Guid(ItemFieldValue.ToString())];
                            output.WriteLine(web.Url);
                        }
                        catch (Exception) { }
                        finally
                        {
                            if (web != null)
                            {
                                try
                                {
                                    web.Dispose();
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                }
                else
                {
                    // New and Edit modes show the drop-down filled in by CreateChildControls.
                    ddlSites.RenderControl(output);
                }
            }
            catch (Exception) { }
        }
        #endregion
    }
}
