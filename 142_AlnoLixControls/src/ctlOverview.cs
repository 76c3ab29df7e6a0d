/*
 * Renders permission overviews as stacked tables of labels inside a docked, auto-scrolling panel.
 * Each Display and DisplayList overload clears the view, reaches the item's core data object
 * through its root by reflection, lets a PermissionDerivation or PermissionEffectiveList build
 * XML, and passes each XML document in turn to DisplayTable. DisplayTable stores the document in
 * m_DataDoc, and RenderDataTable turns its /data/rows/row/columns/column elements into a
 * TableControl made of RowControl and ColumnControl cells, with an optional header label above it.
 * m_LastTablePos carries the previous table's bottom into the next render, so tables stack
 * downward until ClearView resets it. MaxWidth and MaxHeight report the space used so far.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Reflection;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Controls
{
    public partial class ctlOverview : UserControl
    {

        #region Member

        /// <summary>
        /// The document currently being rendered. RenderDataTable and RenderTableHeader both read
        /// it, so DisplayTable assigns it before every render.
        /// </summary>
        private XmlDocument m_DataDoc;
        /// <summary>
        /// When not empty, this text replaces /data/header as the title of every table rendered
        /// while it is set, including each of the several tables that one Display call draws.
        /// </summary>
        private string m_sTableHeader = string.Empty;
        /// <summary>
        /// Left edge and bottom of the last table drawn. A Top of 0 tells RenderDataTable that the
        /// panel has no table yet, so the next table starts at the margins. ClearView resets it to
        /// (0, 0).
        /// </summary>
        private LastControlPosition m_LastTablePos = new LastControlPosition(0, 0);
        /// <summary>
        /// Gap to the left of the first table. Later tables copy the previous table's Left, so
        /// every table in one view shares this offset.
        /// </summary>
        private int iTableLeftMargin = 10;
        /// <summary>
        /// Vertical gap above each table. The header label sits 25 pixels above the table, inside
        /// this gap.
        /// </summary>
        private int iTableTopMargin = 50;
        private Font m_TableHeaderFont = new Font("Tahoma", 8, FontStyle.Bold);
        private Font m_StandardFont = new Font("Tahoma", 8, FontStyle.Regular);
        /// <summary>
        /// Used for the first value of each column in a header row.
        /// </summary>
        private Font m_StandardBoldFont = new Font("Tahoma", 8, FontStyle.Bold);
        /// <summary>
        /// Background of header-row cells that are not description columns. It is also used for the
        /// 4-pixel bottom border of every header cell and as the text colour of "MIN" placeholders.
        /// </summary>
        private Color m_HeaderBackGroundColor = Color.FromArgb(2, 70, 148);
        /// <summary>
        /// Together with the next colour, this stripes the data cells from the third column on.
        /// Even or odd is decided by the row index counted over all rows, header rows included.
        /// </summary>
        private Color m_RowEvenBackGroundColor = Color.FromArgb(248, 248, 250);
        private Color m_RowUnevenBackGroundColor = Color.FromArgb(240, 240, 240);
        /// <summary>
        /// Colour of the dotted bottom border under data cells.
        /// </summary>
        private Color m_RowBorderBottomColor = Color.FromArgb(230, 230, 230);
        /// <summary>
        /// Set to the last table's bottom plus 50 after each render. Every new table overwrites it
        /// rather than adding to it.
        /// </summary>
        private int m_UsedHeight = 0;
        /// <summary>
        /// Right edge of the widest table plus 15. RenderDataTable only raises it, and ClearView
        /// leaves it unchanged.
        /// </summary>
        private int m_UsedWidth = 0;
        /// <summary>
        /// Authorization object IDs that the DisplayList overloads pass to
        /// FilterAuthorizationObjects. When the list is null or empty, the filter call is skipped.
        /// </summary>
        private ArrayList m_AuthObjectIDs = null;

        #endregion

        #region Constructor
        public ctlOverview()
        {
            // Creates the panel that receives every header label and table.
            InitializeComponent();
        }

        /// <summary>
        /// The designer container is released only on an explicit Dispose, not during finalization.
        /// The base class then disposes the child controls, the panel among them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Propertys
        /// <summary>
        /// The default empty string lets each document's /data/header supply the title.
        /// </summary>
        public string TableHeader
        {
            get { return m_sTableHeader; }
            set { m_sTableHeader = value; }
        }

        public Font TableHeaderFont
        {
            get { return m_TableHeaderFont; }
            set { m_TableHeaderFont = value; }
        }

        /// <summary>
        /// Reads or sets m_UsedWidth. RenderDataTable raises it whenever a table reaches past it,
        /// so a value set by a caller can only grow afterwards.
        /// </summary>
        public int MaxWidth
        {
            get { return m_UsedWidth; }
            set { m_UsedWidth = value; }
        }

        /// <summary>
        /// Reflects only the most recent table, because each render overwrites m_UsedHeight with
        /// that table's bottom plus 50.
        /// </summary>
        public int MaxHeight
        {
            get { return m_UsedHeight; }
            set { m_UsedHeight = value; }
        }

        /// <summary>
        /// Read at call time by every DisplayList overload except the SsoManagement one, which
        /// delegates, so it must be set before those calls.
        /// </summary>
        public ArrayList AuthObjectIDs
        {
            get { return m_AuthObjectIDs; }
            set { m_AuthObjectIDs = value; }
        }

        /// <summary>
        /// Exposes the inner scrolling panel that holds all rendered controls.
        /// </summary>
        public Panel Panel
        {
            get { return parent; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Appends one table for the document below any tables already shown. It never clears the
        /// view, so callers that want a fresh view call ClearView first. The document is kept by
        /// reference in m_DataDoc, and exceptions from rendering reach the caller.
        /// </summary>
        public void DisplayTable(XmlDocument oXmlDoc)
        {
            try
            {
                m_DataDoc = oXmlDoc;
                RenderDataTable();
            }
            catch (XmlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A null string renders nothing and raises nothing. The new empty document is stored
        /// before LoadXml runs, so a parse failure leaves m_DataDoc empty and surfaces as an
        /// XmlException without drawing anything.
        /// </summary>
        public void DisplayTable(string sXmlString)
        {
            if (sXmlString != null)
            {
                try
                {
                    m_DataDoc = new XmlDocument();
                    m_DataDoc.LoadXml(sXmlString);
                    RenderDataTable();
                }
                catch (XmlException ex)
                {
                    throw ex;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        public void ClearView()
        {
            // The controls are copied into an array first because Clear only detaches them from
            // the panel. The array keeps the references needed to dispose them afterwards.
            Control[] oOldControls = new Control[parent.Controls.Count];
            parent.Controls.CopyTo(oOldControls, 0);
            parent.Controls.Clear();
            foreach (Control oOldControl in oOldControls)
            {
                oOldControl.Dispose();
            }
            // With Top back at 0, the next table starts again at the top and left margins.
            // m_UsedWidth and m_UsedHeight keep their old values.
            m_LastTablePos = new LastControlPosition(0, 0);
        }

        #region OLD

        /// <summary>
        /// Shows three derivation tables for an authorization object, reached through its own root:
        /// group-to-role, role-to-permission and the permission result, stacked top to bottom in
        /// that order. Unlike the scoped overloads, it draws no supreme-admin table. A null object
        /// changes nothing; a root without a data object leaves the view cleared and empty.
        /// </summary>
        public void Display(AuthorizationObject authorizationObject)
        {
            if (authorizationObject != null)
            {

                this.ClearView();


                IDWCoreDataObject dataObject = this.GetDataObject(authorizationObject.Root());

                if (dataObject != null)
                {
                    PermissionDerivation permissionDerivation = new PermissionDerivation(dataObject);
                    // Every Derivation overload initializes the overview before calling any XML
                    // getter.
                    permissionDerivation.InitializeCOSOverview(authorizationObject.ID);

                    // Each call adds its table below the previous one, so the order of these calls
                    // is the on-screen order.
                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingXML());
                    this.DisplayTable(permissionDerivation.GetUserRolePermissionMappingXML());
                    this.DisplayTable(permissionDerivation.GetPermissionResultXML());
                }
            }
        }

        /// <summary>
        /// Lists effective user group permissions across the whole root in a single table. A null
        /// or unconnected root returns before ClearView, so the current view stays as it is.
        /// </summary>
        public void DisplayList(Root root)
        {
            if (root != null && root.Connected)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(root);

                if (dataObject != null)
                {
                    PermissionEffectiveList permissionEffectiveList = new PermissionEffectiveList(dataObject);

                    // The filter is applied before the overview is initialized. It is applied only
                    // when the list has entries.
                    if (this.AuthObjectIDs != null && this.AuthObjectIDs.Count > 0)
                    {
                        permissionEffectiveList.FilterAuthorizationObjects(this.AuthObjectIDs);
                    }

                    permissionEffectiveList.InitializeCOSOverview();

                    // A single table, so TableHeader or the document's own header is the only
                    // title shown.
                    this.DisplayTable(permissionEffectiveList.GetUserGroupPermissionMappingXML());
                }
            }
        }

        /// <summary>
        /// The security management's listing is the repository-wide one of its root.
        /// </summary>
        public void DisplayList(SsoManagement management)
        {
            // A null management changes nothing; otherwise the call runs the same path as
            // DisplayList(Root).
            if (management != null)
            {
                this.DisplayList(management.Root());
            }
        }

        /// <summary>
        /// The tables are drawn as controls, so no temporary file is left to delete.
        /// </summary>
        public void DeleteTempFile()
        {
        }

        /// <summary>
        /// Project-scoped derivation. It draws four tables, with the supreme-admin group-to-role
        /// table inserted after the ordinary one. Both arguments must be non-null, or the view is
        /// left untouched.
        /// </summary>
        public void Display(Project project, AuthorizationObject authorizationObject)
        {
            if (project != null && authorizationObject != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(project.Root());

                if (dataObject != null)
                {
                    PermissionDerivation permissionDerivation = new PermissionDerivation(dataObject);
                    permissionDerivation.InitializeProjectOverview(authorizationObject.ID, project.ID);

                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingXML());
                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingSupremeAdminXML());
                    this.DisplayTable(permissionDerivation.GetUserRolePermissionMappingXML());
                    this.DisplayTable(permissionDerivation.GetPermissionResultXML());
                }
            }
        }

        /// <summary>
        /// Project-scoped effective list. It does not check Connected itself, but GetDataObject
        /// returns null for an unconnected root, so such a project ends with a cleared, empty view.
        /// </summary>
        public void DisplayList(Project project)
        {
            if (project != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(project.Root());

                if (dataObject != null)
                {

                    PermissionEffectiveList permissionEffectiveList = new PermissionEffectiveList(dataObject);


                    if (this.AuthObjectIDs != null && this.AuthObjectIDs.Count > 0)
                    {
                        permissionEffectiveList.FilterAuthorizationObjects(this.AuthObjectIDs);
                    }

                    // The project ID narrows the list only after any authorization filter has been
                    // set.
                    permissionEffectiveList.InitializeProjectOverview(project.ID);

                    this.DisplayTable(permissionEffectiveList.GetUserGroupPermissionMappingXML());
                }
            }
        }

        /// <summary>
        /// The same four-table sequence as the project overload, scoped by InitializeAleaOverview
        /// with the Alea's ID.
        /// </summary>
        public void Display(Alea alea, AuthorizationObject authorizationObject)
        {
            if (alea != null && authorizationObject != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(alea.Root());

                if (dataObject != null)
                {
                    PermissionDerivation permissionDerivation = new PermissionDerivation(dataObject);
                    permissionDerivation.InitializeAleaOverview(authorizationObject.ID, alea.ID);

                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingXML());
                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingSupremeAdminXML());
                    this.DisplayTable(permissionDerivation.GetUserRolePermissionMappingXML());
                    this.DisplayTable(permissionDerivation.GetPermissionResultXML());
                }
            }
        }

        /// <summary>
        /// The same pattern as DisplayList(Project), scoped through InitializeAleaOverview.
        /// </summary>
        public void DisplayList(Alea alea)
        {
            if (alea != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(alea.Root());

                if (dataObject != null)
                {
                    PermissionEffectiveList permissionEffectiveList = new PermissionEffectiveList(dataObject);

                    if (this.AuthObjectIDs != null && this.AuthObjectIDs.Count > 0)
                    {
                        permissionEffectiveList.FilterAuthorizationObjects(this.AuthObjectIDs);
                    }

                    permissionEffectiveList.InitializeAleaOverview(alea.ID);

                    this.DisplayTable(permissionEffectiveList.GetUserGroupPermissionMappingXML());
                }
            }
        }

        /// <summary>
        /// Report-catalog scope: the four tables are built after InitializeReportCatalogOverview
        /// with the reporting item's ID.
        /// </summary>
        public void Display(Reporting reporting, AuthorizationObject authorizationObject)
        {
            if (reporting != null && authorizationObject != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(reporting.Root());

                if (dataObject != null)
                {
                    PermissionDerivation permissionDerivation = new PermissionDerivation(dataObject);
                    permissionDerivation.InitializeReportCatalogOverview(authorizationObject.ID, reporting.ID);

                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingXML());
                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingSupremeAdminXML());
                    this.DisplayTable(permissionDerivation.GetUserRolePermissionMappingXML());
                    this.DisplayTable(permissionDerivation.GetPermissionResultXML());
                }
            }
        }

        /// <summary>
        /// Consolidation scope on an ApplicationBookingStore, using InitializeConsolidationOverview
        /// and the store's ID.
        /// </summary>
        public void Display(ApplicationBookingStore consolidation, AuthorizationObject authorizationObject)
        {
            if (consolidation != null && authorizationObject != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(consolidation.Root());

                if (dataObject != null)
                {
                    PermissionDerivation permissionDerivation = new PermissionDerivation(dataObject);
                    permissionDerivation.InitializeConsolidationOverview(authorizationObject.ID, consolidation.ID);

                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingXML());
                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingSupremeAdminXML());
                    this.DisplayTable(permissionDerivation.GetUserRolePermissionMappingXML());
                    this.DisplayTable(permissionDerivation.GetPermissionResultXML());
                }
            }
        }

        /// <summary>
        /// VisualFramework scope, using InitializeVisualFrameworkOverview with the framework's ID.
        /// </summary>
        public void Display(VisualFramework vf, AuthorizationObject authorizationObject)
        {
            if (vf != null && authorizationObject != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(vf.Root());

                if (dataObject != null)
                {
                    PermissionDerivation permissionDerivation = new PermissionDerivation(dataObject);
                    permissionDerivation.InitializeVisualFrameworkOverview(authorizationObject.ID, vf.ID);

                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingXML());
                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingSupremeAdminXML());
                    this.DisplayTable(permissionDerivation.GetUserRolePermissionMappingXML());
                    this.DisplayTable(permissionDerivation.GetPermissionResultXML());
                }
            }
        }

        /// <summary>
        /// Effective list for a report catalog, filtered like the other DisplayList overloads.
        /// </summary>
        public void DisplayList(Reporting reporting)
        {
            if (reporting != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(reporting.Root());

                if (dataObject != null)
                {
                    PermissionEffectiveList permissionEffectiveList = new PermissionEffectiveList(dataObject);

                    if (this.AuthObjectIDs != null && this.AuthObjectIDs.Count > 0)
                    {
                        permissionEffectiveList.FilterAuthorizationObjects(this.AuthObjectIDs);
                    }

                    permissionEffectiveList.InitializeReportCatalogOverview(reporting.ID);

                    this.DisplayTable(permissionEffectiveList.GetUserGroupPermissionMappingXML());
                }
            }
        }

        /// <summary>
        /// Effective list for an ApplicationBookingStore, scoped through
        /// InitializeConsolidationOverview.
        /// </summary>
        public void DisplayList(ApplicationBookingStore consolidation)
        {
            if (consolidation != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(consolidation.Root());

                if (dataObject != null)
                {
                    PermissionEffectiveList permissionEffectiveList = new PermissionEffectiveList(dataObject);

                    if (this.AuthObjectIDs != null && this.AuthObjectIDs.Count > 0)
                    {
                        permissionEffectiveList.FilterAuthorizationObjects(this.AuthObjectIDs);
                    }

                    permissionEffectiveList.InitializeConsolidationOverview(consolidation.ID);

                    this.DisplayTable(permissionEffectiveList.GetUserGroupPermissionMappingXML());
                }
            }
        }

        /// <summary>
        /// Effective list for a VisualFramework, scoped through InitializeVisualFrameworkOverview.
        /// </summary>
        public void DisplayList(VisualFramework vf)
        {
            if (vf != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(vf.Root());

                if (dataObject != null)
                {
                    PermissionEffectiveList permissionEffectiveList = new PermissionEffectiveList(dataObject);

                    if (this.AuthObjectIDs != null && this.AuthObjectIDs.Count > 0)
                    {
                        permissionEffectiveList.FilterAuthorizationObjects(this.AuthObjectIDs);
                    }

                    permissionEffectiveList.InitializeVisualFrameworkOverview(vf.ID);

                    this.DisplayTable(permissionEffectiveList.GetUserGroupPermissionMappingXML());
                }
            }
        }

        /// <summary>
        /// Report-folder derivation: four tables after InitializeReportFolderOverview with the
        /// folder's ID.
        /// </summary>
        public void Display(ReportingFolder folder, AuthorizationObject authorizationObject)
        {
            if (folder != null && authorizationObject != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(folder.Root());

                if (dataObject != null)
                {
                    PermissionDerivation permissionDerivation = new PermissionDerivation(dataObject);
                    permissionDerivation.InitializeReportFolderOverview(authorizationObject.ID, folder.ID);

                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingXML());
                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingSupremeAdminXML());
                    this.DisplayTable(permissionDerivation.GetUserRolePermissionMappingXML());
                    this.DisplayTable(permissionDerivation.GetPermissionResultXML());
                }
            }
        }

        /// <summary>
        /// Effective list for a report folder, scoped through InitializeReportFolderOverview.
        /// </summary>
        public void DisplayList(ReportingFolder folder)
        {
            if (folder != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = this.GetDataObject(folder.Root());

                if (dataObject != null)
                {
                    PermissionEffectiveList permissionEffectiveList = new PermissionEffectiveList(dataObject);

                    if (this.AuthObjectIDs != null && this.AuthObjectIDs.Count > 0)
                    {
                        permissionEffectiveList.FilterAuthorizationObjects(this.AuthObjectIDs);
                    }

                    permissionEffectiveList.InitializeReportFolderOverview(folder.ID);

                    this.DisplayTable(permissionEffectiveList.GetUserGroupPermissionMappingXML());
                }
            }
        }

        /// <summary>
        /// Single-report derivation: four tables after InitializeReportOverview with the report's
        /// ID.
        /// </summary>
        public void Display(ReportingReport report, AuthorizationObject authorizationObject)
        {
            if (report != null && authorizationObject != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = GetDataObject(report.Root());

                if (dataObject != null)
                {
                    PermissionDerivation permissionDerivation = new PermissionDerivation(dataObject);
                    permissionDerivation.InitializeReportOverview(authorizationObject.ID, report.ID);

                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingXML());
                    this.DisplayTable(permissionDerivation.GetUserGroupRoleMappingSupremeAdminXML());
                    this.DisplayTable(permissionDerivation.GetUserRolePermissionMappingXML());
                    this.DisplayTable(permissionDerivation.GetPermissionResultXML());
                }
            }
        }

        /// <summary>
        /// Effective list for a single report, scoped through InitializeReportOverview.
        /// </summary>
        public void DisplayList(ReportingReport report)
        {
            if (report != null)
            {

                this.ClearView();

                IDWCoreDataObject dataObject = GetDataObject(report.Root());

                if (dataObject != null)
                {
                    PermissionEffectiveList permissionEffectiveList = new PermissionEffectiveList(dataObject);

                    if (this.AuthObjectIDs != null && this.AuthObjectIDs.Count > 0)
                    {
                        permissionEffectiveList.FilterAuthorizationObjects(this.AuthObjectIDs);
                    }

                    permissionEffectiveList.InitializeReportOverview(report.ID);

                    this.DisplayTable(permissionEffectiveList.GetUserGroupPermissionMappingXML());
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns the value of the root's non-public Data property, read by reflection. The result
        /// is null when the root is null, not connected, or has no such property.
        /// </summary>
        private IDWCoreDataObject GetDataObject(Root root)
        {
            if (root != null && root.Connected)
            {
                // Only non-public instance properties of the root's runtime type are searched, so
                // a public property named Data would not match.
                PropertyInfo propInfo = root.GetType().GetProperty("Data", BindingFlags.NonPublic | BindingFlags.Instance);

                if (propInfo != null)
                {
                    // Passing true also returns a non-public getter; without it, GetGetMethod
                    // returns null for one.
                    MethodInfo methodInfo = propInfo.GetGetMethod(true);

                    // A null result passes through as null. A result of any other type makes the
                    // cast throw an InvalidCastException.
                    return (IDWCoreDataObject)methodInfo.Invoke(root, null);
                }
            }
            return null;
        }

        #endregion

        #region private

        /// <summary>
        /// Adds the title label for a table. The caller must have set the table's Top and Left
        /// first, because the label is positioned from them.
        /// </summary>
        private void RenderTableHeader(TableControl oTable, string sHeaderText)
        {
            Label oTableHeader = new Label();
            oTableHeader.Left = oTable.Left;
            // Twenty-five pixels above the table falls inside the 50-pixel top margin. For
            // example, a table at Top 50 gets its header at 25.
            oTableHeader.Top = oTable.Top - 25;
            oTableHeader.Height = 20;
            oTableHeader.AutoSize = true;
            oTableHeader.Font = this.TableHeaderFont;

            // The text is chosen with the same precedence the caller used: the TableHeader
            // property first, then /data/header.
            if (TableHeader != String.Empty)
            {
                oTableHeader.Text = TableHeader;
            }
            else if (m_DataDoc.SelectSingleNode("/data/header") != null)
            {
                oTableHeader.Text = m_DataDoc.SelectSingleNode("/data/header").InnerText;
            }

            // The label goes into the panel beside the table, not into the table, so ClearView
            // removes it along with the tables.
            parent.Controls.Add(oTableHeader);

        }

        /// <summary>
        /// Builds one cell value. It is either the check image sized to that image, ignoring the
        /// node's text, or an auto-sized transparent text label.
        /// </summary>
        private Label InitLabelContent(bool bShowImage, XmlNode oValue)
        {
            Label resultLabel = new Label();

            if (bShowImage)
            {
                resultLabel.Image = AlnoLix.Resource.ImageManager.Singleton.GetImage(AlnoLix.Resource.Images.check_glow);
                resultLabel.Size = resultLabel.Image.Size;
                bShowImage = true;
            }
            else if (!bShowImage)
            {
                resultLabel.AutoSize = true;
                resultLabel.TextAlign = ContentAlignment.MiddleLeft;
                resultLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                resultLabel.BackColor = Color.Transparent;

                // Blank or whitespace-only values leave the label text empty, which
                // RenderDataTable later turns into a "MIN" placeholder or a zero-size label. Other
                // text gets one space of padding on each side.
                if (oValue.InnerText.Trim().Length > 0)
                {
                    resultLabel.Text = " " + oValue.InnerText + " ";
                }
            }

            return resultLabel;

        }

        /// <summary>
        /// Returns true only when the attribute exists and its text equals the expected value
        /// exactly, compared case-sensitively. A missing attribute gives false.
        /// </summary>
        private bool IsAttributeValueSet(XmlAttributeCollection oAttribs, string sAttribName, string sExpectedValue)
        {
            if (oAttribs.GetNamedItem(sAttribName) != null)
            {
                if (oAttribs.GetNamedItem(sAttribName).InnerText == sExpectedValue)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds one table from m_DataDoc in two passes. The first pass creates cells, stacks the
        /// value labels inside each cell, and records each row's height and each column index's
        /// widest label. The second pass gives every column the recorded width. Finally the table
        /// is sized, placed below the previous table, and the used extents are updated.
        /// </summary>
        private void RenderDataTable()
        {
            int iTmpRowHeight = 0,
                      iTmpColWidth = 0;

            int iRowHeight = 0,
                 iColWidth = 0,
                 iTableHeight = 0,
                 iColCount = 0,
                 iRowCount = 0;

            Hashtable hColumnWidth = new Hashtable();
            LastControlPosition oLastPos = new LastControlPosition(0, 0);
            TableControl oTable = null;
            bool bHeader = false;

            // This label is never added to any control. It only measures the height of one
            // auto-sized line of default text.
            Label x = new Label();

            bool bShowImage = false;

            try
            {
                x.AutoSize = true;
                x.Text = "Dummy";
                x.Visible = false;
                // One line's height plus 2 pixels is the unit for all row heights.
                int iLabelHeightOffset = x.Height + 2;
                // Layout is suspended while many controls are created. The finally block resumes
                // it even when rendering fails.
                this.SuspendLayout();
                oTable = new TableControl();
                oTable.BorderStyle = BorderStyle.None;

                // For the first table: Top = parent.Top + 50, Left = parent.Left + 10. Later
                // tables go 50 pixels below the previous bottom. For example, a previous table
                // ending at 170 puts the next one at Top 220, with its header at 195.
                if (m_LastTablePos.Top == 0)
                {
                    oTable.Top = parent.Top + iTableTopMargin;
                    oTable.Left = parent.Left + iTableLeftMargin;
                }
                else
                {
                    oTable.Top = m_LastTablePos.Top + iTableTopMargin;
                    oTable.Left = m_LastTablePos.Left;
                }
                oTable.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                // The header is rendered only if a title exists; otherwise no label is added above
                // the table.
                if (TableHeader != String.Empty)
                {
                    this.RenderTableHeader(oTable, TableHeader);
                }
                else if (m_DataDoc.SelectSingleNode("/data/header") != null)
                {
                    this.RenderTableHeader(oTable, m_DataDoc.SelectSingleNode("/data/header").InnerText);
                }


                // Get all rows
                XmlNodeList lstRows = m_DataDoc.SelectNodes("/data/rows/row");

                bool bRowHeader = false;

                foreach (XmlNode oRow in lstRows)
                {
                    XmlNodeList lstColumns = oRow.SelectNodes("columns/column");
                    RowControl xRow = new RowControl();

                    // header="1" on a row switches all of its cells to header styling.
                    if (IsAttributeValueSet(oRow.Attributes, "header", "1"))
                    {
                        bRowHeader = true;
                    }
                    else
                    {
                        bRowHeader = false;
                    }

                    // Both values are reset per row. iRowHeight becomes the tallest cell in this
                    // row, and iColCount is the cell index used for borders and widths.
                    iRowHeight = 0;
                    iColCount = 0;

                    foreach (XmlNode oColumn in lstColumns)
                    {

                        ColumnControl xCol = new ColumnControl();
                        // description="1" marks a header cell that keeps a transparent background
                        // instead of the header colour.
                        if (IsAttributeValueSet(oColumn.Attributes, "description", "1"))
                        {
                            bHeader = true;
                        }
                        else
                        {
                            bHeader = false;
                        }

                        iTmpRowHeight = 0;
                        iColWidth = 0;
                        // Resetting the stack position makes the first value of each column start
                        // at the cell's own top.
                        oLastPos.Top = 0;
                        int iColValueCount = 0;
                        bool bFirstColumn = false;
                        foreach (XmlNode oValue in oColumn.ChildNodes)
                        {


                            // The first value of a column is bold in header rows; later values use
                            // the regular font.
                            if (iColValueCount == 0)
                            {
                                bFirstColumn = true;
                            }
                            else
                            {
                                bFirstColumn = false;
                            }

                            // showimage="1" makes this value a check image, and every font and
                            // colour step below skips it.
                            bShowImage = IsAttributeValueSet(oValue.Attributes, "showimage", "1");

                            Label xValue = InitLabelContent(bShowImage, oValue);

                            // Header cells use white text, a header-coloured background unless
                            // marked description, and a 4-pixel bottom border in the header
                            // colour.
                            if (bRowHeader == true)
                            {
                                if (bFirstColumn)
                                {
                                    if (bShowImage == false)
                                    {
                                        xValue.Font = this.m_StandardBoldFont;
                                    }
                                }
                                else
                                {
                                    if (bShowImage == false)
                                    {
                                        xValue.Font = this.m_StandardFont;
                                    }


                                }



                                if (bShowImage == false)
                                {
                                    xValue.ForeColor = Color.White;
                                }

                                if (bHeader) // Part Of Row Header
                                {
                                    xCol.BackColor = Color.Transparent;
                                }
                                else
                                {
                                    // Every cell except the last in the row gets a 1-pixel white
                                    // separator on its right.
                                    if (iColCount < lstColumns.Count - 1)
                                    {
                                        xCol.BorderRightColor = Color.White;
                                        xCol.BorderRightStyle = ButtonBorderStyle.Solid;
                                        xCol.BorderRightWidth = 1;
                                    }
                                    xCol.BackColor = m_HeaderBackGroundColor;
                                }
                                xCol.BorderBottomColor = m_HeaderBackGroundColor;
                                xCol.BorderBottomStyle = ButtonBorderStyle.Solid;
                                xCol.BorderBottomWidth = 4;
                            }
                            else
                            {
                                // In data rows, the first two columns stay white and the rest
                                // alternate colours by row index. For example, with a header at
                                // row 0, row 1 uses the uneven colour and row 2 the even colour.
                                if (iColCount <= 1)
                                {
                                    if (bShowImage == false)
                                    {
                                        xValue.Font = this.m_StandardFont;
                                        xValue.ForeColor = Color.Black;
                                    }
                                    xCol.BackColor = Color.White;
                                }
                                else
                                {
                                    if (bShowImage == false)
                                    {
                                        xValue.Font = this.m_StandardFont;
                                        xValue.ForeColor = Color.Black;
                                    }
                                    if (iRowCount % 2 == 0)
                                    {
                                        xCol.BackColor = this.m_RowEvenBackGroundColor;
                                    }
                                    else
                                    {
                                        xCol.BackColor = this.m_RowUnevenBackGroundColor;
                                    }
                                }



                                // Data cells are separated by dotted black lines on the right,
                                // again except in the last column.
                                if (iColCount < lstColumns.Count - 1)
                                {
                                    xCol.BorderRightColor = Color.Black;
                                    xCol.BorderRightStyle = ButtonBorderStyle.Dotted;
                                    xCol.BorderRightWidth = 1;
                                }

                                xCol.BorderBottomColor = m_RowBorderBottomColor;
                                xCol.BorderBottomStyle = ButtonBorderStyle.Dotted;
                                xCol.BorderBottomWidth = 1;
                            }

                            // A new Font is built either way, so bold="1" adds Bold to whatever
                            // style the steps above chose.
                            if (bShowImage == false)
                            {
                                if (IsAttributeValueSet(oValue.Attributes, "bold", "1"))
                                {
                                    xValue.Font = new Font(xValue.Font, xValue.Font.Style | FontStyle.Bold);

                                }
                                else
                                {
                                    xValue.Font = new Font(xValue.Font, xValue.Font.Style);
                                }

                                // Empty values are handled differently by row type. Header cells
                                // that are not description cells get a "MIN" placeholder that
                                // gives them a measured size. Empty data values are collapsed to 0
                                // by 0 pixels.
                                if (xValue.Text.Trim().Length == 0)
                                {
                                    if (bRowHeader)
                                    {
                                        if (!bHeader)
                                        {
                                            // The placeholder uses the same colour this branch
                                            // gave the column background.
                                            xValue.ForeColor = this.m_HeaderBackGroundColor;
                                            xValue.Text = "MIN";
                                        }
                                    }
                                    else
                                    {
                                        // Noch nicht sichtbar
                                        xValue.AutoSize = false;
                                        xValue.Height = 0;
                                        xValue.Width = 0;
                                    }
                                }
                            }

                            // Values stack downward inside the cell: each label starts at the
                            // previous label's bottom. For example, with a 15-pixel label height,
                            // values start at 0, 15 and 30 from the cell's top.
                            if (oLastPos.Top == 0)
                            {
                                xValue.Top = xCol.Top;
                                xValue.Left = xCol.Left;
                                oLastPos.Top = xValue.Bottom;
                                oLastPos.Left = xValue.Left;
                            }
                            else
                            {
                                xValue.Top = oLastPos.Top;
                                xValue.Left = oLastPos.Left;
                                oLastPos.Top = xValue.Bottom;
                                oLastPos.Left = xValue.Left;
                            }


                            xCol.Controls.Add(xValue);

                            // Only header values, images and non-empty text add a line to the cell
                            // height, so collapsed empty data values take no height.
                            if (bRowHeader || bShowImage || xValue.Text.Trim().Length > 0)
                            {
                                iTmpRowHeight += iLabelHeightOffset;
                            }

                            // The row takes the height of its tallest cell. For example, a cell
                            // with three counted values at a 16-pixel unit needs 48 pixels.
                            if (iTmpRowHeight > iRowHeight)
                            {
                                iRowHeight = iTmpRowHeight;
                            }
                            // The column width is the widest single label in the cell, not the sum
                            // of its labels.
                            iTmpColWidth = xValue.Width;
                            if (iColWidth < iTmpColWidth)
                            {
                                iColWidth = iTmpColWidth;
                            }

                            iColValueCount++;
                        }

                        xRow.Columns.Add(xCol);
                        // hColumnWidth keeps the largest width seen for each column index across
                        // all rows. For example, widths 80 in row 0 and 120 in row 1 leave 120 for
                        // that index.
                        if (hColumnWidth.ContainsKey(iColCount) == false)
                        {
                            hColumnWidth.Add(iColCount, iColWidth);
                        }
                        else
                        {
                            int iColMaxWidth = (int)hColumnWidth[iColCount];
                            if (iColWidth > iColMaxWidth)
                            {
                                hColumnWidth.Remove(iColCount);
                                hColumnWidth.Add(iColCount, iColWidth);
                            }
                        }

                        iColCount++;
                    }

                    xRow.HeightTyp = RowControl.HeightMeasurement.Pixel;
                    // Rows under 20 pixels, including rows whose values are all empty, get exactly
                    // one line unit. The table height adds up the heights actually assigned.
                    if (iRowHeight < 20)
                    {
                        xRow.HeightPixel = iLabelHeightOffset;
                        iTableHeight += iLabelHeightOffset;


                    }
                    else
                    {
                        xRow.HeightPixel = iRowHeight;
                        iTableHeight += iRowHeight;
                    }
                    oTable.Rows.Add(xRow);
                    iRowCount++;


                }


                // Second pass: every row's cells get the maximum width recorded for their column
                // index.
                iRowCount = 0;
                int iTableWidth = 0;
                bool bValueNotSet = false;
                foreach (RowControl oRow in oTable.Rows)
                {
                    iColCount = 0;
                    foreach (ColumnControl oCol in oRow.Columns)
                    {
                        bValueNotSet = false;
                        oCol.WidthType = ColumnControl.WidthMeasurement.Pixel;
                        // A column index whose labels all measured 0 or less gets a default of 100
                        // pixels.
                        if ((int)hColumnWidth[iColCount] <= 0)
                        {
                            oCol.WidthPixel = 100;
                            bValueNotSet = true;
                        }
                        else
                        {
                            // Recorded widths are widened by 3 percent and floored. For example,
                            // 200 becomes 206 and 97 becomes 99.
                            oCol.WidthPixel = (int)Math.Floor((int)hColumnWidth[iColCount] * 1.03);
                        }

                        // The table width is summed from the first row's cells only, using the
                        // same widths assigned to them.
                        if ((iRowCount == 0))
                        {
                            if (bValueNotSet == false)
                            {
                                iTableWidth += (int)Math.Floor((int)hColumnWidth[iColCount] * 1.03);
                            }
                            else
                            {
                                iTableWidth += 100;
                            }
                        }
                        iColCount++;
                    }
                    iRowCount++;
                }

                // The table size comes from the summed row heights and the first row's column
                // widths.
                oTable.Size = new Size(iTableWidth, iTableHeight);

                // Saved so that the next RenderDataTable starts 50 pixels below this table.
                m_LastTablePos.Top = oTable.Bottom;
                m_LastTablePos.Left = oTable.Left;

                // Widening happens only when this table reaches the current used width, adding 15
                // pixels of slack.
                if (oTable.Width + oTable.Left >= m_UsedWidth)
                {
                    m_UsedWidth = oTable.Width + oTable.Left + 15;
                }

                // Leaves 50 pixels below the last table for the scrolled extent.
                m_UsedHeight = oTable.Bottom + 50;

                // The table is added to the panel only after it is fully built and sized.
                parent.Controls.Add(oTable);
            }
            catch (XmlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // ResumeLayout(false) re-enables layout without forcing an immediate layout pass,
                // and it runs whether or not rendering failed.
                this.ResumeLayout(false);
            }
        }
        #endregion
    }
}
