/*
 * Shows, as a grid inside a user control, which repository configurations link to which, and lets
 * a click add or remove a direct link. GetDependencyTable builds the grid: the column headers are
 * the current user, the local machine, and the enterprise and service configurations, and the row
 * captions are the machine, enterprise and service configurations. Each cell label carries a
 * DependencyHelper that names its pair of configurations and their state. Clicking a cell edits
 * the Links of the column's configuration and saves it, then UpdateHeaderLabels and UpdateTable
 * recompute tooltips and cell images from m_HeaderLables and m_DepLables, which were filled while
 * building. Indirect dependencies come from DoConfigurationsMeet, which compares what both
 * configurations reach through links, and header tooltips list registrations recursively through
 * links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Resources;
using QuateTo.Tools;
using AlnoLix.Controls;
using AlnoLix.Resource;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Admin.SnapIn
{

    /// <summary>
    /// Hosts the dependency grid in plnPlaceHolder with the icon legend under it; the grid is built
    /// in the constructor and can be rebuilt with ReloadTable.
    /// </summary>
    public class ManageConfigurationDependencies : UserControl
    {
        #region Private Datamembers

        /// <summary>
        /// The grid now shown; ReloadTable swaps it for a freshly built one, and the legend is
        /// positioned relative to it.
        /// </summary>
        private AlnoLix.Controls.TableControl m_DependencyTable;
        /// <summary>
        /// Holds components for disposal in Dispose, which skips it when null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Panel plnLegend;
        private System.Windows.Forms.Label lblInDirectDep;
        private System.Windows.Forms.PictureBox picInDirectDep;
        private System.Windows.Forms.Label lblDirectDep;
        private System.Windows.Forms.PictureBox picDirectDep;
        private System.Windows.Forms.Panel plnPlaceHolder;
        /// <summary>
        /// Every cell label created in GetDependencyTable, each tagged with a DependencyHelper;
        /// UpdateTable walks this list to refresh the images after a click.
        /// </summary>
        private System.Collections.ArrayList m_DepLables = new ArrayList();
        /// <summary>
        /// Column header labels tagged with their configuration; UpdateHeaderLabels replaces each
        /// one in its column and swaps in the new list.
        /// </summary>
        private System.Collections.ArrayList m_HeaderLables = new ArrayList();
        /// <summary>
        /// Configurations on the current path while a tooltip list is built.
        /// </summary>
        private System.Collections.ArrayList m_CosListPath = new ArrayList();

        #endregion

        #region Embedded Types

        /// <summary>
        /// Immutable description of one grid cell, kept in the cell label's Tag:
        /// SourceConfiguration is the row's configuration and TargetConfiguration the column's,
        /// whose Links hold the direct dependency that a click adds or removes.
        /// </summary>
        public class DependencyHelper
        {

            #region Depedency Helper

            /// <summary>
            /// Arguments come in the order type, source, target, inherit flag; GetDependencyTable
            /// passes the row configuration as the source.
            /// </summary>
            public DependencyHelper(DependencyType eDepType, IRepositoryConfiguration oSource, IRepositoryConfiguration oTarget, bool bCanInherit)
            {
                Type = eDepType;
                SourceConfiguration = oSource;
                TargetConfiguration = oTarget;
                CanInherit = bCanInherit;
            }

            public DependencyType Type { get; private set; }
            public IRepositoryConfiguration SourceConfiguration { get; private set; }
            public IRepositoryConfiguration TargetConfiguration { get; private set; }
            /// <summary>
            /// False only for the cell at row 1, column 1, where indirect dependencies are never
            /// shown; later helpers for that cell carry the flag on.
            /// </summary>
            public bool CanInherit { get; private set; }
            #endregion
        }

        /// <summary>
        /// State of a cell. Values start at 1, so default(DependencyType), which is 0, is not a
        /// named member. NotSet means no dependency, Direct a link from the column's configuration
        /// to the row's, Indirect a configuration reached from both (matched by Source), and
        /// Impossible a cell that cannot be edited.
        /// </summary>
        public enum DependencyType
        {
            NotSet = 1,
            Direct = 2,
            Indirect = 3,
            Circular = 4,
            Impossible = 5
        }
        #endregion

        #region Constructor

        /// <summary>
        /// The fixed controls must exist first, since InitializeControls places the grid into
        /// plnPlaceHolder and positions plnLegend.
        /// </summary>
        public ManageConfigurationDependencies()
        {
            InitializeComponent();
            InitializeControls();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the new grid before touching the old one, so if building throws, the current grid
        /// stays in place and the exception reaches the caller.
        /// </summary>
        public void ReloadTable()
        {
            try
            {
                TableControl oTable = this.GetDependencyTable();
                this.m_DependencyTable.Hide();

                // Removes and disposes the TableControl children of the placeholder, leaving
                // plnLegend, before the new grid is installed.
                foreach (Control oControl in this.plnPlaceHolder.Controls)
                {
                    if (oControl is TableControl)
                    {
                        this.plnPlaceHolder.Controls.Remove(oControl);
                        oControl.Dispose();
                    }
                }

                this.InitializeDependencyTable(oTable);
                this.Refresh();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Failures while building are shown in a critical message box instead of escaping the
        /// constructor.
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                this.InitializeDependencyTable(this.GetDependencyTable());
            }
            catch (Exception ex)
            {
                CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, ex.Message, ex, null);
            }
        }

        /// <summary>
        /// Makes the grid current, adds it at offset (2, 2) inside plnPlaceHolder, and only then
        /// lays out the legend, which reads the grid's position and size.
        /// </summary>
        private void InitializeDependencyTable(TableControl oTable)
        {
            try
            {
                this.m_DependencyTable = oTable;
                this.plnPlaceHolder.Controls.Add(this.m_DependencyTable);
                this.m_DependencyTable.Top = 2;
                this.m_DependencyTable.Left = 2;
                this.IntiializeIconLegend();
                this.Refresh();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Places plnLegend one pixel below the grid, aligned to its left edge and width, with the
        /// direct and indirect icons; it must run after the grid is placed.
        /// </summary>
        private void IntiializeIconLegend()
        {
            this.picDirectDep.Image = ImageManager.Singleton.GetImage(Images.DependancyLine);
            this.picInDirectDep.Image = ImageManager.Singleton.GetImage(Images.InheritIndicator);
            this.plnLegend.Top = this.m_DependencyTable.Bottom + 1;
            this.plnLegend.Left = this.m_DependencyTable.Left;
            this.plnLegend.Width = this.m_DependencyTable.Width;
            this.plnLegend.Visible = true;
        }

        /// <summary>
        /// Creates the grid and all its labels, refilling m_HeaderLables and m_DepLables; on
        /// failure it rethrows, so callers get no partly built grid.
        /// </summary>
        private TableControl GetDependencyTable()
        {
            TableControl oTable = null;
            try
            {
                /* 1. Initialize table info*/
                
                string sUserLabel = string.Format("{0} ({1})", StringResource.Singleton.GetString("Cap_Current_User"), WindowsIdentity.GetCurrent().Name);
                string sMachineLabel = string.Format("{0} ({1})", StringResource.Singleton.GetString("Cap_Local_Machine"), Environment.MachineName);

                IRepositoryConfiguration oUserConfiguration = DWCoreConfiguration.Singleton.UserConfiguration;
                IRepositoryConfiguration oMachineConfiguration = DWCoreConfiguration.Singleton.MachineConfiguration;

                IEnumerable<IRepositoryConfiguration> oEnterpriseConfigurations = DWCoreConfiguration.Singleton.EnterpriseConfigurations;
                IEnumerable<IRepositoryConfiguration> oServiceConfigurations = DWCoreConfiguration.Singleton.ServiceConfigurations;

                // table_Columns (2) serves below as the first configuration row and table_Rows (3)
                // as the first configuration column; table_ColumnCount (50) is only the default
                // column width.
                int table_Columns = 2;
                int table_Rows = 3;

                int table_RowCount = oEnterpriseConfigurations.Count() + oServiceConfigurations.Count();
                int table_ColumnCount = 50;
                int cell_row = 0;
                int cell_column = 1;
                // Cleared so that a rebuild by ReloadTable lists only the new grid's headers.
                this.m_HeaderLables.Clear();

                //User Config Label
                Label oUserDepLabel = new Label();
                oUserDepLabel.Text = sUserLabel;
                oUserDepLabel.Tag = oUserConfiguration;
                this.SetCosListToolTip(oUserConfiguration, ConfigurationScope.User,oUserDepLabel);
                this.m_HeaderLables.Add(oUserDepLabel);

                //Machine Config Label
                int row2 = 2;
                // row2 (2), declared above, serves as the machine header's column index.
                Label oMachineDepLabel = new Label();
                oMachineDepLabel.Text = sMachineLabel;
                oMachineDepLabel.Tag = oMachineConfiguration;
                this.SetCosListToolTip(oMachineConfiguration, ConfigurationScope.Machine, oMachineDepLabel);
                this.m_HeaderLables.Add(oMachineDepLabel);

                // row3 and column3 place oCorner3 at row 1, column 0, so the machine configuration
                // also captions the first data row; this label is not added to m_HeaderLables and
                // gets no tooltip.
                int row3 = 0;
                int column3 = 1;
                Label oCorner3 = new Label();
                oCorner3.Text = sMachineLabel;
                oCorner3.Tag = oMachineConfiguration;

                DWCoreTableLayout table = new DWCoreTableLayout();
                table.DefaultColumnWidth = table_ColumnCount;
                table.SetRowHeight(40, cell_row);
                // Example: with two enterprise configurations and one service configuration the
                // sum is 3, so CreateTable gets 5 and 6. That matches rows 0 to 4 (header,
                // machine, three configurations) and columns 0 to 5 (captions, user, machine,
                // three configurations).
                oTable = table.CreateTable(table_Columns + table_RowCount, table_Rows + table_RowCount);
                oTable.AllowRowSelect = true;

                //USER CAPTION
                table.AddLabel(oUserDepLabel, cell_row, cell_column);
                //MACHINE CAPTION
                table.AddLabel(oMachineDepLabel, cell_row, row2);
                //CORNER
                table.AddLabel(oCorner3, column3, row3);
                //SET BORDER
                ColumnControlStyle oStyle = new ColumnControlStyle();
                oStyle.BorderBottomStyle = ButtonBorderStyle.Dotted;
                oStyle.BorderBottomColor = Color.Black;
                oStyle.BorderBottomWidth = 1;

                table.SetColumnStyle(1, 0, oStyle);
                table.SetColumnStyle(1, 1, oStyle);
                table.SetColumnStyle(1, 2, oStyle);

                // rowIndex and columnIndex advance together, so each enterprise or service
                // configuration gets row rowIndex and column rowIndex + 1.
                int rowIndex = table_Columns;
                int columnIndex = table_Rows;

                //Initialize Enterprise captions
                foreach (IRepositoryConfiguration oEnterpriseConfig in oEnterpriseConfigurations)
                {
                    // The row's Tag and its caption in column 0 both hold the configuration; the
                    // header in row 0 gets a tooltip, the row caption does not.
                    oTable.Rows[rowIndex].Tag = oEnterpriseConfig;
                    Label oEnterpriseDepLabel = new Label();
                    oEnterpriseDepLabel.Text = oEnterpriseConfig.Name;
                    oEnterpriseDepLabel.Tag = oEnterpriseConfig;
                    table.AddLabel(oEnterpriseDepLabel, cell_row, columnIndex);
                    // Passing Service scope makes the tooltip title use the configuration's own
                    // Name.
                    this.SetCosListToolTip(oEnterpriseConfig, ConfigurationScope.Service, oEnterpriseDepLabel);
                    this.m_HeaderLables.Add(oEnterpriseDepLabel);

                    //Rows
                    Label oRow = new Label();
                    oRow.Text = oEnterpriseConfig.Name;
                    oRow.Tag = oEnterpriseConfig;
                    table.AddLabel(oRow, rowIndex, 0);

                    //ROW CAPTION
                    rowIndex++;
                    columnIndex++;
                }

                //Initialize Service captions
                foreach (IRepositoryConfiguration oServiceConfig in oServiceConfigurations)
                {
                    // Service configurations continue the same counters after the enterprise ones.
                    oTable.Rows[rowIndex].Tag = oServiceConfig;
                    Label oServiceDepLabel = new Label();
                    oServiceDepLabel.Text = oServiceConfig.Name;
                    oServiceDepLabel.Tag = oServiceConfig;
                    table.AddLabel(oServiceDepLabel, cell_row, columnIndex);
                    this.SetCosListToolTip(oServiceConfig, ConfigurationScope.Service, oServiceDepLabel);
                    this.m_HeaderLables.Add(oServiceDepLabel);

                    //Rows
                    Label oRow = new Label();
                    oRow.Text = oServiceConfig.Name;
                    oRow.Tag = oServiceConfig;
                    table.AddLabel(oRow, rowIndex, 0);

                    //ROW CAPTION
                    rowIndex++;
                    columnIndex++;
                }

                /*Create cells*/
                bool bCanInherit = true;
                DependencyType depType = DependencyType.NotSet;
                this.m_DepLables.Clear();
                // Row 0 and column 0 hold captions, so cells start at (1, 1); only row 1, the
                // machine row, is marked unselectable.
                for (int iRowIndex = 1; iRowIndex < oTable.RowCount; iRowIndex++)
                {
                    //Set the first row as unselectable
                    if (iRowIndex <= 1)
                    {
                        oTable.Rows[iRowIndex].IsSelectable = false;
                    }

                    for (int iColumnIndex = 1; iColumnIndex < oTable.ColumnCount; iColumnIndex++)
                    {
                        // Reset for each cell; only the cell at row 1, column 1 (user column,
                        // machine row) turns inheritance off, so it shows either a direct link or
                        // nothing.
                        bCanInherit = true;
                        //Create lables, set tooop tip and
                        if (iRowIndex == 1 && iColumnIndex == 1)
                        {
                            //Corner control 
                            bCanInherit = false;
                        }

                        bool bFlag = false;
                        Image oLableImage = ImageManager.Singleton.GetImage(Images.NotDependant);
                        // The column header is the configuration that would own the link
                        // (sourceConfig), and the row caption is the one linked to (targetConfig).
                        Control oHorisontalCaption = table.GetControl(0, iColumnIndex);
                        Control oVerticalCaption = table.GetControl(iRowIndex, 0);
                        depType = DependencyType.NotSet;


                        // A cell gets a label only when both captions carry a configuration.
                        if (oHorisontalCaption.Tag is IRepositoryConfiguration && oVerticalCaption.Tag is IRepositoryConfiguration)
                        {
                            IRepositoryConfiguration sourceConfig = (IRepositoryConfiguration)oHorisontalCaption.Tag;
                            IRepositoryConfiguration targetConfig = (IRepositoryConfiguration)oVerticalCaption.Tag;

                            //Determine column depedency
                            if(sourceConfig == targetConfig || (iRowIndex == 1 && sourceConfig.Type == ConfigurationScope.Service || sourceConfig.Type == ConfigurationScope.Service))
                            {
                                // Reached when both captions are the same configuration or the
                                // column's configuration has Service scope; the row-1 test adds no
                                // case because it also requires Service scope. Such cells get no
                                // icon and a light gray background, and UpdateTable leaves them
                                // alone.
                                depType = DependencyType.Impossible;
                                oLableImage = null;
                                oTable.Rows[iRowIndex].Columns[iColumnIndex].BackColor = Color.LightGray;
                            }
                            else
                            {
                                // Direct when the column configuration already has a Link whose
                                // Configuration equals the row configuration; the first match ends
                                // the search.
                                foreach (Link oLink in sourceConfig.Links)
                                {
                                    if (targetConfig.Equals(oLink.Configuration))
                                    {
                                        bFlag = true;
                                        depType = DependencyType.Direct;
                                        oLableImage = ImageManager.Singleton.GetImage(Images.DependancyLinkFull);
                                        break;
                                    }
                                }

                                if (!bFlag)
                                {
                                    // Otherwise the cell is Indirect when inheritance is allowed
                                    // and both link closures share a configuration by Source; if
                                    // not, it stays NotSet with the NotDependant icon.
                                    if (bCanInherit && this.DoConfigurationsMeet(sourceConfig, targetConfig) != null)
                                    {
                                        if(sourceConfig.Type != ConfigurationScope.Service)
                                        {
                                            oLableImage = ImageManager.Singleton.GetImage(Images.Inherit);
                                        }
                                        else
                                        {
                                            oLableImage = ImageManager.Singleton.GetImage(Images.InheritIndicator);
                                        }
                                        depType = DependencyType.Indirect;
                                    }
                                }
                            }
                            Label oLable = new Label();
                            if (oLableImage != null)
                            {
                                oLable.Image = oLableImage;
                            }
                            // Every cell label, Impossible ones included, gets the click handler;
                            // for Impossible cells the handler changes nothing.
                            oLable.Click += new EventHandler(oLable_Click);
                            // Note the swap: the helper's source is the row configuration and its
                            // target is the column configuration, which is what oLable_Click and
                            // UpdateTable expect.
                            oLable.Tag = new DependencyHelper(depType, targetConfig, sourceConfig, bCanInherit);
                            table.AddLabel(oLable, iRowIndex, iColumnIndex);
                            this.m_DepLables.Add(oLable);
                        } // If end for initialize lables
                    } //Column for loop end
                } // Row for loop end
            }
            catch (Exception ex)
            {
                oTable = null;
                throw ex;
            }

            return oTable;
        }

        /// <summary>
        /// Creates a new ToolTip on each call, titled with the configuration's display name; its
        /// text is the recursive registration list, or a resource placeholder when that list is
        /// empty.
        /// </summary>
        private void SetCosListToolTip(IRepositoryConfiguration oConfig, ConfigurationScope eConfigurationScope, Control oControl)
        {
            ToolTip oCosListToopTip = new ToolTip();
            var sbCos = new StringBuilder();
            // m_CosListPath is shared across calls, so it is cleared before each top-level walk.
            this.m_CosListPath.Clear();
            this.AddCosListToToolTip(oConfig, eConfigurationScope, false, 0, ref sbCos);
            oCosListToopTip.ToolTipTitle = StringResource.Singleton.GetStringWithReplace("ManageConfigurationFiles_COSOverView",GetConfigurationName(eConfigurationScope, oConfig.Name));
            if (sbCos.ToString().Length > 0)
            {
                oCosListToopTip.SetToolTip(oControl, sbCos.ToString());
            }
            else
            {
                oCosListToopTip.SetToolTip(oControl, StringResource.Singleton.GetStringWithReplace("ManageConfigurationFiles_COSOverViewEmpty"));
            }
        }

        /// <summary>
        /// Appends the names of oConfig's registrations, then recurses into each linked
        /// configuration one level deeper. Example: a root with registrations A and B that links to
        /// X with registration C produces "- A\n- B\n    [X]\n    - C".
        /// </summary>
        private void AddCosListToToolTip(IRepositoryConfiguration oConfig, ConfigurationScope eConfigurationScope, bool bInherited, int iLevel, ref StringBuilder oStringBuilder)
        {
            // A configuration already on the current path is skipped, which stops link cycles; it
            // is removed again at the end, so the same configuration can still appear under
            // another branch.
            if (this.m_CosListPath.Contains(oConfig))
            {
                return;
            }
            this.m_CosListPath.Add(oConfig);
            StringBuilder sbSpace = new StringBuilder();
            string sConfigName = string.Empty;
            sConfigName = GetConfigurationName(eConfigurationScope,oConfig.Name);


            //For indentation
            if (bInherited)
            {
                // Four spaces per level, only for linked configurations; the top-level list is not
                // indented.
                for (int i = 0; i < iLevel; i++)
                {
                    sbSpace.Append("    ");
                }
            }

            //Cos list
            int iCounter = 1;
            foreach (IRepositoryRegistration oRegistration in oConfig.Registrations)
            {
                // The bracketed name heading is written before the first registration of a linked
                // configuration, so one without registrations adds no heading, though its links
                // are still followed.
                if (iCounter == 1)
                {
                    if (bInherited)
                    {
                        oStringBuilder.Append("\n" + sbSpace.ToString() + "[" + sConfigName + "]\n");
                    }
                }

                // No newline follows the last registration; the next heading begins with its own
                // newline.
                if (iCounter < oConfig.Registrations.Count)
                {
                    oStringBuilder.Append(sbSpace.ToString() + "- " + oRegistration.Name + "\n");
                }
                else
                {
                    oStringBuilder.Append(sbSpace.ToString() + "- " + oRegistration.Name);
                }
                iCounter++;
            }

            // Incremented once here, so all links of this configuration are listed at the same
            // depth.
            iLevel++;
            //Linked configurations
            foreach (Link oLink in oConfig.Links)
            {
                try
                {
                    IRepositoryConfiguration oLinkedConfig;
                    oLinkedConfig = oLink.Configuration;
                    // Linked entries are named by their own scope, not the caller's; any exception
                    // in this branch is swallowed and the branch is left out.
                    this.AddCosListToToolTip(oLinkedConfig, oLinkedConfig.Type, true, iLevel, ref oStringBuilder);
                }
                catch {/*Do noting, just ommit*/ }
            }
            this.m_CosListPath.Remove(oConfig);
        }

        /// <summary>
        /// User and Machine scopes get the same captions as the grid headers, with the Windows
        /// account or machine name in parentheses; any other scope returns the given name.
        /// </summary>
        private string GetConfigurationName(ConfigurationScope eConfigurationScope, string sEnterpriseName)
        {
            string retval = string.Empty;
            string sUserLabel = string.Format("{0} ({1})", StringResource.Singleton.GetString("Cap_Current_User"), WindowsIdentity.GetCurrent().Name);
            string sMachineLabel = string.Format("{0} ({1})", StringResource.Singleton.GetString("Cap_Local_Machine"),Environment.MachineName);
            if (eConfigurationScope == ConfigurationScope.User)
            {
                retval = sUserLabel;
            }
            else if (eConfigurationScope == ConfigurationScope.Machine)
            {
                retval = sMachineLabel;
            }
            else
            {
                retval = sEnterpriseName;
            }

            return retval;
        }

        /// <summary>
        /// Get the lable by configuration path
        /// </summary>
        /// <param name="sPath">source string</param>
        /// <returns>Reference to the lable</returns>
        private Label GetHeaderLableByConfigPath(string sPath)
        {
            // Only labels tagged with a configuration are compared, lowering both sides; a null
            // result means no header's Source matches.
            foreach (Label oLabel in this.m_HeaderLables)
            {
                if (oLabel.Tag is IRepositoryConfiguration)
                {
                    IRepositoryConfiguration oConfig = (IRepositoryConfiguration)oLabel.Tag;
                    if (oConfig.Source.ToLower() == sPath.ToLower()) { return oLabel; }
                }
            }
            return null;
        }


        /// <summary>
        /// Replaces each header label that sits in a ColumnControl with a copy that has the same
        /// text, tag, look and context menu, plus a tooltip built from the configuration's current
        /// links; labels outside a ColumnControl are dropped from m_HeaderLables.
        /// </summary>
        private void UpdateHeaderLabels()
        {
            ArrayList oLabels = new ArrayList();

            foreach (Label oLabel in this.m_HeaderLables)
            {
                if (oLabel.Parent is ColumnControl)
                {
                    ColumnControl oParentColumn = (ColumnControl)oLabel.Parent;
                    Label oTargetLabel = new Label();

                    oTargetLabel.Text = oLabel.Text;
                    oTargetLabel.Tag = oLabel.Tag;
                    oTargetLabel.Font = oLabel.Font;
                    oTargetLabel.ForeColor = oLabel.ForeColor;
                    oTargetLabel.TextAlign = oLabel.TextAlign;
                    oTargetLabel.BackColor = oLabel.BackColor;
                    oTargetLabel.Dock = oLabel.Dock;
                    oTargetLabel.ContextMenuStrip = oLabel.ContextMenuStrip;
                    
                    if (oTargetLabel.Tag is IRepositoryConfiguration)
                    {
                        IRepositoryConfiguration oConfig = (IRepositoryConfiguration)oTargetLabel.Tag;
                        // Here the scope comes from the configuration's Type rather than the fixed
                        // scopes used when the grid was built.
                        this.SetCosListToolTip(oConfig, oConfig.Type, oTargetLabel);
                    }

                    oParentColumn.Controls.Remove(oLabel);
                    oParentColumn.Controls.Add(oTargetLabel);
                    oLabels.Add(oTargetLabel);
                }
            }
            this.m_HeaderLables.Clear();
            this.m_HeaderLables = oLabels;
        }

        /// <summary>
        /// Update the Lables in table 
        /// </summary>
        private void UpdateTable()
        {
            DependencyType depType = DependencyType.NotSet;
            bool bFlag;
            bool bCanInherit = true;
            Image oImage;
            foreach (Label oLable in this.m_DepLables)
            {
                oImage = null;
                bFlag = false;
                DependencyHelper depHelper = (DependencyHelper)oLable.Tag;
                depType = depHelper.Type;
                bCanInherit = depHelper.CanInherit;
                IRepositoryConfiguration oTargetConfig = depHelper.TargetConfiguration;
                IRepositoryConfiguration oSourceConfig = depHelper.SourceConfiguration;

                // Impossible cells are never changed; every other cell is recomputed from the
                // current Links, so the stored type only serves to single out Impossible.
                if (depType != DependencyType.Impossible )
                {
                    // Same Direct test as in GetDependencyTable: the column configuration
                    // (TargetConfiguration) has a link to the row configuration.
                    foreach (Link oLink in oTargetConfig.Links)
                    {
                        if (oSourceConfig.Equals(oLink.Configuration))
                        {
                            bFlag = true;
                            depType = DependencyType.Direct;
                            oImage = ImageManager.Singleton.GetImage(Images.DependancyLinkFull);
                            break;
                        }
                    }

                    if (!bFlag)
                    {
                        if (bCanInherit)
                        {

                            if (this.DoConfigurationsMeet(oTargetConfig, oSourceConfig) != null)
                            {
                                // The icon choice here depends on the row configuration's scope.
                                if (oSourceConfig.Type != ConfigurationScope.Service)
                                {
                                    oImage = ImageManager.Singleton.GetImage(Images.Inherit);
                                }
                                else
                                {
                                    oImage = ImageManager.Singleton.GetImage(Images.InheritIndicator);
                                }
                                depType = DependencyType.Indirect;
                            }
                            else
                            {
                                oImage = ImageManager.Singleton.GetImage(Images.NotDependant);
                                depType = DependencyType.NotSet;
                            }
                        }
                        else
                        {
                            oImage = ImageManager.Singleton.GetImage(Images.NotDependant);
                            depType = DependencyType.NotSet;
                        }
                    }
                    oLable.Image = oImage;
                    // A fresh helper with the same roles replaces the old one, since
                    // DependencyHelper has no public setters.
                    oLable.Tag = new DependencyHelper(depType, oSourceConfig, oTargetConfig, bCanInherit);
                }
            }
        }

        private void ShowHelp()
        {
            QuateTo.Controls.HelpProvider.Singleton.ShowHelp(HelpTopics.ManageConfigurationDependencies);
        }

        /// <summary>
        /// Builds two lists, each a configuration followed by everything reachable through its
        /// links, and returns the first entry of up whose Source equals, ignoring case, an entry of
        /// down, scanning down in order; null means no match. Example: if C links to B, B links to
        /// A and E links to A, then up is C, B, A, down is E, A, and the result is A. Because each
        /// list starts with its own configuration, reaching end from start also counts.
        /// </summary>
        private IRepositoryConfiguration DoConfigurationsMeet(IRepositoryConfiguration startConfig, IRepositoryConfiguration endConfig)
        {
            ArrayList up = new ArrayList(), down = new ArrayList();
            // Seeding each list with its own configuration also keeps GetParentConfigurations from
            // descending into it again when a cycle leads back.
            up.Add(startConfig);
            down.Add(endConfig);
            GetParentConfigurations(startConfig, ref up);
            GetParentConfigurations(endConfig, ref down);

            foreach (IRepositoryConfiguration fUp in down)
            {
                foreach (IRepositoryConfiguration fDown in up)
                {
                    if (String.Compare(fDown.Source, fUp.Source, true) == 0)
                    {
                        return fDown;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Appends every configuration reachable through Links, depth first, so an ancestor reached
        /// by two paths appears twice, though its own links are followed only once. Links whose
        /// Configuration is null are skipped. A null list
        /// is replaced, and the ref makes the new list visible to the caller.
        /// </summary>
        private void GetParentConfigurations(IRepositoryConfiguration startConfig, ref ArrayList alstParents)
        {
            IRepositoryConfiguration oResultConfig = null;
            if (alstParents == null)
            {
                alstParents = new ArrayList();
            }

            foreach (Link oLink in startConfig.Links)
            {
                oResultConfig = oLink.Configuration;
                if (oResultConfig != null)
                {
                    bool bSeen = alstParents.Contains(oResultConfig);
                    alstParents.Add(oResultConfig);
                    if (!bSeen)
                    {
                        GetParentConfigurations(oResultConfig, ref alstParents);
                    }
                }
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Toggles the dependency of the clicked cell, and saves only when something changed.
        /// </summary>
        private void oLable_Click(object sender, EventArgs e)
        {
            bool bFlag = false;

            try
            {
                if (sender is Label)
                {
                    // The busy state set here is cleared in the finally block, even when an error
                    // box is shown.
                    DWFormsUtilities.SetClientBusy();
                    Label oSender = (Label)sender;
                    if (oSender.Tag != null)
                    {
                        DependencyHelper oHelper = (DependencyHelper)oSender.Tag;

                        // NotSet: adds to the column configuration a Link to the row
                        // configuration, built from the row configuration's Name and Description.
                        if (oHelper.Type == DependencyType.NotSet)
                        {
                            oHelper.TargetConfiguration.Links.Add(new Link(oHelper.SourceConfiguration.Name, oHelper.SourceConfiguration.Description, oHelper.SourceConfiguration));
                            oSender.Tag = new DependencyHelper(DependencyType.Direct, oHelper.SourceConfiguration, oHelper.TargetConfiguration, oHelper.CanInherit);
                            bFlag = true;
                        }
                        else if (oHelper.Type == DependencyType.Indirect) //In this case the configuation already is dependent on the item, we add a direct link if is not a service
                        {
                            //nice to see that there is a dependency relation, but is there actually a reason why we can't add a direct relation
                            //Yes, the service is not a user or machine...both of the underlying configs might already be dependant on it, and it would be added twice....stupid programmer
                            if (oHelper.SourceConfiguration.Type != ConfigurationScope.Service)
                            {
                                oHelper.TargetConfiguration.Links.Add(new Link(oHelper.SourceConfiguration.Name, oHelper.SourceConfiguration.Description, oHelper.SourceConfiguration));
                                oSender.Tag = new DependencyHelper(DependencyType.Direct, oHelper.SourceConfiguration, oHelper.TargetConfiguration, oHelper.CanInherit);
                                bFlag = true;
                            }
                        }
                        else if (oHelper.Type == DependencyType.Direct)
                        {
                            // Direct: removes the first link pointing at the row configuration;
                            // the loop stops right after Remove, so it never advances over the
                            // changed collection.
                            foreach (Link oLink in oHelper.TargetConfiguration.Links)
                            {
                                if (oHelper.SourceConfiguration.Equals(oLink.Configuration))
                                {
                                    oHelper.TargetConfiguration.Links.Remove(oLink);
                                    bFlag = true;
                                    oSender.Tag = new DependencyHelper(DependencyType.NotSet, oHelper.SourceConfiguration, oHelper.TargetConfiguration, oHelper.CanInherit);
                                    break;
                                }
                            }
                        }

                        // Save persists only the column configuration, the one whose Links
                        // changed. After a 200 ms pause the headers are rebuilt first and then
                        // every cell is recomputed, since one link can change indirect results in
                        // other cells.
                        if (bFlag)
                        {
                            oHelper.TargetConfiguration.Save();
                            Thread.Sleep(200);

                            this.UpdateHeaderLabels();
                            this.UpdateTable();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonBox.ShowCritical(SnapinEnvironment.Singleton.ProductName, ex.Message, ex, null);
            }
            finally
            {
                DWFormsUtilities.SetClientReady();
            }
        }

        /// <summary>
        /// Wired to HelpRequested in InitializeComponent, so pressing F1 opens the help topic.
        /// </summary>
        private void uscManageConfigurationFiles_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the component container when disposing; base.Dispose disposes the child
        /// controls, including the grid inside plnPlaceHolder.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the fixed controls (the header label and the placeholder panel holding
        /// plnLegend), applies their localized resources and wires HelpRequested; the grid itself
        /// is added later by InitializeDependencyTable.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageConfigurationDependencies));
            this.lblHeader = new System.Windows.Forms.Label();
            this.plnLegend = new System.Windows.Forms.Panel();
            this.lblInDirectDep = new System.Windows.Forms.Label();
            this.picInDirectDep = new System.Windows.Forms.PictureBox();
            this.lblDirectDep = new System.Windows.Forms.Label();
            this.picDirectDep = new System.Windows.Forms.PictureBox();
            this.plnPlaceHolder = new System.Windows.Forms.Panel();
            this.plnLegend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInDirectDep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDirectDep)).BeginInit();
            this.plnPlaceHolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lblHeader.Name = "lblHeader";
            // 
            // plnLegend
            // 
            this.plnLegend.BackColor = System.Drawing.SystemColors.Window;
            this.plnLegend.Controls.Add(this.lblInDirectDep);
            this.plnLegend.Controls.Add(this.picInDirectDep);
            this.plnLegend.Controls.Add(this.lblDirectDep);
            this.plnLegend.Controls.Add(this.picDirectDep);
            resources.ApplyResources(this.plnLegend, "plnLegend");
            this.plnLegend.Name = "plnLegend";
            // 
            // lblInDirectDep
            // 
            resources.ApplyResources(this.lblInDirectDep, "lblInDirectDep");
            this.lblInDirectDep.Name = "lblInDirectDep";
            // 
            // picInDirectDep
            // 
            resources.ApplyResources(this.picInDirectDep, "picInDirectDep");
            this.picInDirectDep.Name = "picInDirectDep";
            this.picInDirectDep.TabStop = false;
            // 
            // lblDirectDep
            // 
            resources.ApplyResources(this.lblDirectDep, "lblDirectDep");
            this.lblDirectDep.Name = "lblDirectDep";
            // 
            // picDirectDep
            // 
            resources.ApplyResources(this.picDirectDep, "picDirectDep");
            this.picDirectDep.Name = "picDirectDep";
            this.picDirectDep.TabStop = false;
            // 
            // plnPlaceHolder
            // 
            resources.ApplyResources(this.plnPlaceHolder, "plnPlaceHolder");
            this.plnPlaceHolder.BackColor = System.Drawing.SystemColors.ControlDark;
            this.plnPlaceHolder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.plnPlaceHolder.Controls.Add(this.plnLegend);
            this.plnPlaceHolder.Name = "plnPlaceHolder";
            // 
            // ManageConfigurationDependencies
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.plnPlaceHolder);
            this.Controls.Add(this.lblHeader);
            this.MinimumSize = new System.Drawing.Size(300, 0);
            this.Name = "ManageConfigurationDependencies";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.uscManageConfigurationFiles_HelpRequested);
            this.plnLegend.ResumeLayout(false);
            this.plnLegend.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picInDirectDep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDirectDep)).EndInit();
            this.plnPlaceHolder.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
