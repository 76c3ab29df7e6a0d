/*
 * Lets the user edit a report book's print layout: paper size, orientation, centering, margins,
 * scaling, heading and grid printing, and, in single report mode, the print area and the rows and
 * columns to repeat. Initialize builds the child controls and fills the paper size list.
 * LoadContent copies ReportBook.ReportLayout into the controls, ValidateContent checks the address
 * texts through the spreadsheet callback, and SaveContent writes the control values back into the
 * same layout object. SinkFieldChangedEvents ties each scale number box and each first-page box to
 * the option that governs it. ApplyMode and UpdateContent decide what is shown and whether the
 * page can be edited.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using EvroLix.Application;
using EvroLix.Forms.Resources;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using DBCommonObjectModel = EvroLix.ObjectModel;

namespace EvroLix.Forms.ReportBooks
{
  /// <summary>
  /// Report book layout settings control
  /// </summary>
  internal class LayoutSettingsControl : BaseControl
  {
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the component container is released here. The child controls are left to
      // base.Dispose.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutSettingsControl));
      this.groupPaper = new System.Windows.Forms.GroupBox();
      this.label1 = new System.Windows.Forms.Label();
      this.comboPaperSize = new System.Windows.Forms.ComboBox();
      this.radioPortrait = new System.Windows.Forms.RadioButton();
      this.groupOrientation = new System.Windows.Forms.GroupBox();
      this.radioLandscape = new System.Windows.Forms.RadioButton();
      this.groupMargins = new System.Windows.Forms.GroupBox();
      this.numericFooter = new System.Windows.Forms.NumericUpDown();
      this.numericHeader = new System.Windows.Forms.NumericUpDown();
      this.numericBottom = new System.Windows.Forms.NumericUpDown();
      this.numericTop = new System.Windows.Forms.NumericUpDown();
      this.numericRight = new System.Windows.Forms.NumericUpDown();
      this.numericLeft = new System.Windows.Forms.NumericUpDown();
      this.label8 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.checkCenterHorizontally = new System.Windows.Forms.CheckBox();
      this.checkCenterVertically = new System.Windows.Forms.CheckBox();
      this.groupCentering = new System.Windows.Forms.GroupBox();
      this.groupScaling = new System.Windows.Forms.GroupBox();
      this.radioScaleVerticalPage = new System.Windows.Forms.RadioButton();
      this.label9 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.numericScaleVertical = new System.Windows.Forms.NumericUpDown();
      this.numericScaleHorizontal = new System.Windows.Forms.NumericUpDown();
      this.radioScaleHorizontalPage = new System.Windows.Forms.RadioButton();
      this.numericScalePercentage = new System.Windows.Forms.NumericUpDown();
      this.radioScalePercentage = new System.Windows.Forms.RadioButton();
      this.label11 = new System.Windows.Forms.Label();
      this.groupGrid = new System.Windows.Forms.GroupBox();
      this.checkColumnHeading = new System.Windows.Forms.CheckBox();
      this.checkRowFirstPage = new System.Windows.Forms.CheckBox();
      this.checkGrid = new System.Windows.Forms.CheckBox();
      this.checkColumnFirstPage = new System.Windows.Forms.CheckBox();
      this.checkRowHeading = new System.Windows.Forms.CheckBox();
      this.groupPrintArea = new System.Windows.Forms.GroupBox();
      this.textRepeatColumns = new System.Windows.Forms.TextBox();
      this.label12 = new System.Windows.Forms.Label();
      this.textRepeatRows = new System.Windows.Forms.TextBox();
      this.label13 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.textPrintArea = new System.Windows.Forms.TextBox();
      this.groupPaper.SuspendLayout();
      this.groupOrientation.SuspendLayout();
      this.groupMargins.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericFooter)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericHeader)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericBottom)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericTop)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericRight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericLeft)).BeginInit();
      this.groupCentering.SuspendLayout();
      this.groupScaling.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericScaleVertical)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericScaleHorizontal)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericScalePercentage)).BeginInit();
      this.groupGrid.SuspendLayout();
      this.groupPrintArea.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupPaper
      // 
      this.groupPaper.Controls.Add(this.label1);
      this.groupPaper.Controls.Add(this.comboPaperSize);
      resources.ApplyResources(this.groupPaper, "groupPaper");
      this.groupPaper.Name = "groupPaper";
      this.groupPaper.TabStop = false;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // comboPaperSize
      // 
      this.comboPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboPaperSize.FormattingEnabled = true;
      resources.ApplyResources(this.comboPaperSize, "comboPaperSize");
      this.comboPaperSize.Name = "comboPaperSize";
      // 
      // radioPortrait
      // 
      resources.ApplyResources(this.radioPortrait, "radioPortrait");
      this.radioPortrait.Name = "radioPortrait";
      this.radioPortrait.UseVisualStyleBackColor = true;
      // 
      // groupOrientation
      // 
      this.groupOrientation.Controls.Add(this.radioLandscape);
      this.groupOrientation.Controls.Add(this.radioPortrait);
      resources.ApplyResources(this.groupOrientation, "groupOrientation");
      this.groupOrientation.Name = "groupOrientation";
      this.groupOrientation.TabStop = false;
      // 
      // radioLandscape
      // 
      resources.ApplyResources(this.radioLandscape, "radioLandscape");
      this.radioLandscape.Name = "radioLandscape";
      this.radioLandscape.UseVisualStyleBackColor = true;
      // 
      // groupMargins
      // 
      this.groupMargins.Controls.Add(this.numericFooter);
      this.groupMargins.Controls.Add(this.numericHeader);
      this.groupMargins.Controls.Add(this.numericBottom);
      this.groupMargins.Controls.Add(this.numericTop);
      this.groupMargins.Controls.Add(this.numericRight);
      this.groupMargins.Controls.Add(this.numericLeft);
      this.groupMargins.Controls.Add(this.label8);
      this.groupMargins.Controls.Add(this.label7);
      this.groupMargins.Controls.Add(this.label3);
      this.groupMargins.Controls.Add(this.label6);
      this.groupMargins.Controls.Add(this.label4);
      this.groupMargins.Controls.Add(this.label5);
      resources.ApplyResources(this.groupMargins, "groupMargins");
      this.groupMargins.Name = "groupMargins";
      this.groupMargins.TabStop = false;
      // 
      // numericFooter
      // 
      resources.ApplyResources(this.numericFooter, "numericFooter");
      this.numericFooter.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
      this.numericFooter.Name = "numericFooter";
      // 
      // numericHeader
      // 
      resources.ApplyResources(this.numericHeader, "numericHeader");
      this.numericHeader.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
      this.numericHeader.Name = "numericHeader";
      // 
      // numericBottom
      // 
      resources.ApplyResources(this.numericBottom, "numericBottom");
      this.numericBottom.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
      this.numericBottom.Name = "numericBottom";
      // 
      // numericTop
      // 
      resources.ApplyResources(this.numericTop, "numericTop");
      this.numericTop.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
      this.numericTop.Name = "numericTop";
      // 
      // numericRight
      // 
      resources.ApplyResources(this.numericRight, "numericRight");
      this.numericRight.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
      this.numericRight.Name = "numericRight";
      // 
      // numericLeft
      // 
      resources.ApplyResources(this.numericLeft, "numericLeft");
      this.numericLeft.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
      this.numericLeft.Name = "numericLeft";
      // 
      // label8
      // 
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // checkCenterHorizontally
      // 
      resources.ApplyResources(this.checkCenterHorizontally, "checkCenterHorizontally");
      this.checkCenterHorizontally.Name = "checkCenterHorizontally";
      this.checkCenterHorizontally.UseVisualStyleBackColor = true;
      // 
      // checkCenterVertically
      // 
      resources.ApplyResources(this.checkCenterVertically, "checkCenterVertically");
      this.checkCenterVertically.Name = "checkCenterVertically";
      this.checkCenterVertically.UseVisualStyleBackColor = true;
      // 
      // groupCentering
      // 
      this.groupCentering.Controls.Add(this.checkCenterHorizontally);
      this.groupCentering.Controls.Add(this.checkCenterVertically);
      resources.ApplyResources(this.groupCentering, "groupCentering");
      this.groupCentering.Name = "groupCentering";
      this.groupCentering.TabStop = false;
      // 
      // groupScaling
      // 
      this.groupScaling.Controls.Add(this.radioScaleVerticalPage);
      this.groupScaling.Controls.Add(this.label9);
      this.groupScaling.Controls.Add(this.label10);
      this.groupScaling.Controls.Add(this.numericScaleVertical);
      this.groupScaling.Controls.Add(this.numericScaleHorizontal);
      this.groupScaling.Controls.Add(this.radioScaleHorizontalPage);
      this.groupScaling.Controls.Add(this.numericScalePercentage);
      this.groupScaling.Controls.Add(this.radioScalePercentage);
      this.groupScaling.Controls.Add(this.label11);
      resources.ApplyResources(this.groupScaling, "groupScaling");
      this.groupScaling.Name = "groupScaling";
      this.groupScaling.TabStop = false;
      // 
      // radioScaleVerticalPage
      // 
      resources.ApplyResources(this.radioScaleVerticalPage, "radioScaleVerticalPage");
      this.radioScaleVerticalPage.Name = "radioScaleVerticalPage";
      this.radioScaleVerticalPage.UseVisualStyleBackColor = true;
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // 
      // label10
      // 
      resources.ApplyResources(this.label10, "label10");
      this.label10.Name = "label10";
      // 
      // numericScaleVertical
      // 
      resources.ApplyResources(this.numericScaleVertical, "numericScaleVertical");
      this.numericScaleVertical.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.numericScaleVertical.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericScaleVertical.Name = "numericScaleVertical";
      this.numericScaleVertical.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // numericScaleHorizontal
      // 
      resources.ApplyResources(this.numericScaleHorizontal, "numericScaleHorizontal");
      this.numericScaleHorizontal.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.numericScaleHorizontal.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericScaleHorizontal.Name = "numericScaleHorizontal";
      this.numericScaleHorizontal.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // radioScaleHorizontalPage
      // 
      resources.ApplyResources(this.radioScaleHorizontalPage, "radioScaleHorizontalPage");
      this.radioScaleHorizontalPage.Name = "radioScaleHorizontalPage";
      this.radioScaleHorizontalPage.UseVisualStyleBackColor = true;
      // 
      // numericScalePercentage
      // 
      resources.ApplyResources(this.numericScalePercentage, "numericScalePercentage");
      this.numericScalePercentage.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
      this.numericScalePercentage.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
      this.numericScalePercentage.Name = "numericScalePercentage";
      this.numericScalePercentage.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
      // 
      // radioScalePercentage
      // 
      resources.ApplyResources(this.radioScalePercentage, "radioScalePercentage");
      this.radioScalePercentage.Checked = true;
      this.radioScalePercentage.Name = "radioScalePercentage";
      this.radioScalePercentage.TabStop = true;
      this.radioScalePercentage.UseVisualStyleBackColor = true;
      // 
      // label11
      // 
      resources.ApplyResources(this.label11, "label11");
      this.label11.Name = "label11";
      // 
      // groupGrid
      // 
      this.groupGrid.Controls.Add(this.checkColumnHeading);
      this.groupGrid.Controls.Add(this.checkRowFirstPage);
      this.groupGrid.Controls.Add(this.checkGrid);
      this.groupGrid.Controls.Add(this.checkColumnFirstPage);
      this.groupGrid.Controls.Add(this.checkRowHeading);
      resources.ApplyResources(this.groupGrid, "groupGrid");
      this.groupGrid.Name = "groupGrid";
      this.groupGrid.TabStop = false;
      // 
      // checkColumnHeading
      // 
      resources.ApplyResources(this.checkColumnHeading, "checkColumnHeading");
      this.checkColumnHeading.Name = "checkColumnHeading";
      this.checkColumnHeading.UseVisualStyleBackColor = true;
      // 
      // checkRowFirstPage
      // 
      resources.ApplyResources(this.checkRowFirstPage, "checkRowFirstPage");
      this.checkRowFirstPage.Name = "checkRowFirstPage";
      this.checkRowFirstPage.UseVisualStyleBackColor = true;
      // 
      // checkGrid
      // 
      resources.ApplyResources(this.checkGrid, "checkGrid");
      this.checkGrid.Name = "checkGrid";
      this.checkGrid.UseVisualStyleBackColor = true;
      // 
      // checkColumnFirstPage
      // 
      resources.ApplyResources(this.checkColumnFirstPage, "checkColumnFirstPage");
      this.checkColumnFirstPage.Name = "checkColumnFirstPage";
      this.checkColumnFirstPage.UseVisualStyleBackColor = true;
      // 
      // checkRowHeading
      // 
      resources.ApplyResources(this.checkRowHeading, "checkRowHeading");
      this.checkRowHeading.Name = "checkRowHeading";
      this.checkRowHeading.UseVisualStyleBackColor = true;
      // 
      // groupPrintArea
      // 
      this.groupPrintArea.Controls.Add(this.textRepeatColumns);
      this.groupPrintArea.Controls.Add(this.label12);
      this.groupPrintArea.Controls.Add(this.textRepeatRows);
      this.groupPrintArea.Controls.Add(this.label13);
      this.groupPrintArea.Controls.Add(this.label14);
      this.groupPrintArea.Controls.Add(this.textPrintArea);
      resources.ApplyResources(this.groupPrintArea, "groupPrintArea");
      this.groupPrintArea.Name = "groupPrintArea";
      this.groupPrintArea.TabStop = false;
      // 
      // textRepeatColumns
      // 
      resources.ApplyResources(this.textRepeatColumns, "textRepeatColumns");
      this.textRepeatColumns.Name = "textRepeatColumns";
      // 
      // label12
      // 
      resources.ApplyResources(this.label12, "label12");
      this.label12.Name = "label12";
      // 
      // textRepeatRows
      // 
      resources.ApplyResources(this.textRepeatRows, "textRepeatRows");
      this.textRepeatRows.Name = "textRepeatRows";
      // 
      // label13
      // 
      resources.ApplyResources(this.label13, "label13");
      this.label13.Name = "label13";
      // 
      // label14
      // 
      resources.ApplyResources(this.label14, "label14");
      this.label14.Name = "label14";
      // 
      // textPrintArea
      // 
      resources.ApplyResources(this.textPrintArea, "textPrintArea");
      this.textPrintArea.Name = "textPrintArea";
      // 
      // LayoutSettingsControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupScaling);
      this.Controls.Add(this.groupGrid);
      this.Controls.Add(this.groupPrintArea);
      this.Controls.Add(this.groupCentering);
      this.Controls.Add(this.groupMargins);
      this.Controls.Add(this.groupOrientation);
      this.Controls.Add(this.groupPaper);
      this.Name = "LayoutSettingsControl";
      this.groupPaper.ResumeLayout(false);
      this.groupPaper.PerformLayout();
      this.groupOrientation.ResumeLayout(false);
      this.groupOrientation.PerformLayout();
      this.groupMargins.ResumeLayout(false);
      this.groupMargins.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericFooter)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericHeader)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericBottom)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericTop)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericRight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericLeft)).EndInit();
      this.groupCentering.ResumeLayout(false);
      this.groupCentering.PerformLayout();
      this.groupScaling.ResumeLayout(false);
      this.groupScaling.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericScaleVertical)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericScaleHorizontal)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numericScalePercentage)).EndInit();
      this.groupGrid.ResumeLayout(false);
      this.groupGrid.PerformLayout();
      this.groupPrintArea.ResumeLayout(false);
      this.groupPrintArea.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
    #region Fields
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The labels only show text taken from resources. Outside InitializeComponent the code never
    /// reads or changes them.
    /// </summary>
    private System.Windows.Forms.GroupBox groupPaper;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ComboBox comboPaperSize;
    private System.Windows.Forms.RadioButton radioPortrait;
    private System.Windows.Forms.GroupBox groupOrientation;
    private System.Windows.Forms.RadioButton radioLandscape;
    private System.Windows.Forms.GroupBox groupMargins;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    /// <summary>
    /// InitializeComponent caps the header and footer boxes at 50 and the left, right, top and
    /// bottom boxes at 200. TryToSetValue clamps stored margins to these limits.
    /// </summary>
    private System.Windows.Forms.NumericUpDown numericFooter;
    private System.Windows.Forms.NumericUpDown numericHeader;
    private System.Windows.Forms.NumericUpDown numericBottom;
    private System.Windows.Forms.NumericUpDown numericTop;
    private System.Windows.Forms.NumericUpDown numericRight;
    private System.Windows.Forms.NumericUpDown numericLeft;
    private System.Windows.Forms.CheckBox checkCenterVertically;
    private System.Windows.Forms.CheckBox checkCenterHorizontally;
    private System.Windows.Forms.GroupBox groupCentering;
    private System.Windows.Forms.GroupBox groupScaling;
    private System.Windows.Forms.RadioButton radioScaleVerticalPage;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    /// <summary>
    /// Each page-count box accepts 1 to 255 and starts at 1. The percentage box accepts 10 to 400
    /// and starts at 100.
    /// </summary>
    private System.Windows.Forms.NumericUpDown numericScaleVertical;
    private System.Windows.Forms.NumericUpDown numericScaleHorizontal;
    private System.Windows.Forms.RadioButton radioScaleHorizontalPage;
    private System.Windows.Forms.NumericUpDown numericScalePercentage;
    private System.Windows.Forms.RadioButton radioScalePercentage;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.GroupBox groupGrid;
    private System.Windows.Forms.CheckBox checkColumnHeading;
    private System.Windows.Forms.CheckBox checkRowFirstPage;
    private System.Windows.Forms.CheckBox checkGrid;
    private System.Windows.Forms.CheckBox checkColumnFirstPage;
    private System.Windows.Forms.CheckBox checkRowHeading;
    private System.Windows.Forms.GroupBox groupPrintArea;
    private System.Windows.Forms.TextBox textRepeatColumns;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.TextBox textRepeatRows;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.TextBox textPrintArea;

    /// <summary>
    /// SpreadsheetAPI.dll callback object interface
    /// </summary>
    private ISpreadsheetCallback _spreadsheetCallback;
    #endregion

    #region Initialization

    /// <summary>
    /// Designer mode constructor
    /// </summary>
    public LayoutSettingsControl()
    {
      // The parameterless constructor builds the controls at once. The runtime constructor leaves
      // that to the Initialize override.
      InitializeComponent();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="connection">Connection object</param>
    /// <param name="spreadsheetCallback">SpreadsheetAPI.dll service provider</param>
    /// <param name="mode">View mode</param>
    public LayoutSettingsControl(IApplicationConnection connection, ISpreadsheetCallback spreadsheetCallback, ReportBookEditorMode mode)
      : base(connection, mode)
    {
      // The callback may be null. ValidateContent then skips every address check.
      _spreadsheetCallback = spreadsheetCallback;
    }

    #endregion

    #region BaseControl overrides

    protected override void Initialize()
    {
      base.Initialize();

      // The controls are created here, after base.Initialize. Under the runtime constructor they
      // don't exist until Initialize has run, so InitializeComponent must not be called a second
      // time.
      InitializeComponent();

      // Populate paper sizes
      foreach (var paperSize in PaperSizes.Sizes)
      {
        // Each size is wrapped with PaperName as its display text. Turning Sorted on sorts the
        // items once, and turning it off again stops further sorting. That is why the default size
        // inserted at index 0 stays at the top instead of being sorted in among the others.
        comboPaperSize.Items.Add(new NodeItem<PaperSize>(paperSize, size => size.PaperName));
      }
      // sort skipping first item
      comboPaperSize.Sorted = true;
      // turn off sorting flag not to resort items
      comboPaperSize.Sorted = false;
      // insert default item
      comboPaperSize.Items.Insert(0, new NodeItem<PaperSize>(PaperSizes.DefaultSize, size => size.PaperName));
    }

    /// <summary>
    /// Page caption
    /// </summary>
    protected override string PageCaption
    {
      // The caption, title and description all come from the Strings resources.
      get { return Strings.PagePageSetup_Caption; }
    }

    /// <summary>
    /// Page title
    /// </summary>
    protected override string PageTitle
    {
      get { return Strings.PagePageSetup_Title; }
    }

    /// <summary>
    /// Page description
    /// </summary>
    protected override string PageDescription
    {
      get { return Strings.PagePageSetup_Desc; }
    }

    /// <summary>
    /// Page help ID
    /// </summary>
    protected override HelpIDs HelpContext
    {
      // This ID selects the help topic shown for this page.
      get { return HelpIDs.idhPageLayoutSettings; }
    }

    /// <summary>
    /// Loads data content
    /// </summary>
    protected override void LoadContent()
    {
      // In definition mode a layout taken from the report is not edited here. The controls keep
      // whatever values they already hold.
      if (IsDefinitionMode && ReportBook.ReportLayoutMode == ReportLayoutMode.FromReport) // Not supported
        return;

      // SaveContent changes this same layout object in place.
      var layout = ReportBook.ReportLayout;

      // Check if default paper size should be used
      this.SelectComboItem(comboPaperSize, layout.UseDefaultPaperSize ? PaperSizes.DefaultSize : layout.PaperSize);

      // Check if landscape should be used instead of portrait
      if (layout.Landscape)
      {
        // Both buttons share groupOrientation, so checking one clears the other.
        radioLandscape.Checked = true;
      }
      else
      {
        radioPortrait.Checked = true;
      }

      // Check if content should be aligned at page center
      checkCenterHorizontally.CheckState = layout.CenterHorizontally ? CheckState.Checked : CheckState.Unchecked;
      // Each box is set through CheckState from its flag.
      checkCenterVertically.CheckState = layout.CenterVertically ? CheckState.Checked : CheckState.Unchecked;

      // Set page margins
      TryToSetValue(numericLeft, layout.Margins.Left);
      // Out-of-range values are clamped. A stored right margin of 250 shows as 200, and a later
      // save writes back 200.
      TryToSetValue(numericRight, layout.Margins.Right);
      TryToSetValue(numericTop, layout.Margins.Top);
      TryToSetValue(numericBottom, layout.Margins.Bottom);
      TryToSetValue(numericHeader, layout.HeaderMargin);
      TryToSetValue(numericFooter, layout.FooterMargin);

      // Set page scale mode
      switch (layout.ScaleMode)
      {
        // Only the number box for the stored mode receives ScaleFactor. The other boxes keep their
        // previous values. A mode not listed here leaves the radio buttons unchanged.
        case ScalingMode.Percentage:
          radioScalePercentage.Checked = true;
          radioScaleHorizontalPage.Checked = false;
          radioScaleVerticalPage.Checked = false;
          numericScalePercentage.Value = layout.ScaleFactor;
          break;
        case ScalingMode.Horizontal:
          radioScalePercentage.Checked = false;
          radioScaleHorizontalPage.Checked = true;
          radioScaleVerticalPage.Checked = false;
          numericScaleHorizontal.Value = layout.ScaleFactor;
          break;
        case ScalingMode.Vertical:
          radioScalePercentage.Checked = false;
          radioScaleHorizontalPage.Checked = false;
          radioScaleVerticalPage.Checked = true;
          numericScaleVertical.Value = layout.ScaleFactor;
          break;
      }

      // Check if rows/columns headings and grid should be printed
      checkRowHeading.Checked = layout.PrintRowsHeader;
      // The heading boxes are set before the first-page boxes. Once the events are wired, checking
      // a heading box enables its first-page box, and clearing it unchecks and disables that box.
      checkColumnHeading.Checked = layout.PrintColumnsHeader;
      // A first-page flag is loaded only when its heading is printed. Otherwise the box keeps its
      // current state.
      if (layout.PrintRowsHeader)
      {
        checkRowFirstPage.Checked = layout.RowsHeaderOnFirstPage;
      }
      if (layout.PrintColumnsHeader)
      {
        checkColumnFirstPage.Checked = layout.ColumnsHeaderOnFirstPage;
      }
      checkGrid.Checked = layout.PrintGrid;

      // When single report mode
      if (IsSingleReportMode)
      {
        // Print area settings
        textPrintArea.Text = layout.CellArea;
        // The print area fields are filled only in single report mode, the only mode in which
        // ApplyMode shows their group.
        textRepeatRows.Text = layout.RowsToRepeat;
        textRepeatColumns.Text = layout.ColumnsToRepeat;
      }
    }

    protected override void UpdateContent()
    {
      // The page is editable only when it is outside definition mode or the editor isn't
      // read-only, and the layout comes from the book or the control is in single report mode. For
      // example, a read-only editor in definition mode always disables the page.
      Enabled = (!IsDefinitionMode || !Editor.ReadOnly) && (ReportBook.ReportLayoutMode == ReportLayoutMode.FromBook || IsSingleReportMode);
    }

    /// <summary>
    /// Validates data content
    /// </summary>
    /// <returns>true if validation was successful, and report should be saved...</returns>
    protected override bool ValidateContent()
    {
      if (IsDefinitionMode && ReportBook.ReportLayoutMode == ReportLayoutMode.FromReport) // Not supported
        return true;

      // Addresses are checked only when a callback exists and the control is in single report
      // mode. Empty texts are never sent for checking.
      if (_spreadsheetCallback != null && IsSingleReportMode)
      {
        // Validate addresses if applicable

        if (!string.IsNullOrEmpty(textPrintArea.Text) 
          && !_spreadsheetCallback.ValidatePrintArea(textPrintArea.Text, null, null))
        {
          // Each text goes into its own argument slot of ValidatePrintArea, with null in the other
          // two. Errors are collected rather than returned early, so all three fields can be
          // flagged in one pass.
          AddError(textPrintArea, Strings.PageExtras_InvalidArea);
        }

        if (!string.IsNullOrEmpty(textRepeatRows.Text)
          && !_spreadsheetCallback.ValidatePrintArea(null, textRepeatRows.Text, null))
        {
          AddError(textRepeatRows, Strings.PageExtras_InvalidArea);
        }

        if (!string.IsNullOrEmpty(textRepeatColumns.Text)
          && !_spreadsheetCallback.ValidatePrintArea(null, null, textRepeatColumns.Text))
        {
          AddError(textRepeatColumns, Strings.PageExtras_InvalidArea);
        }
      }


      // Validation succeeds only when ErrorsCount is zero after these checks.
      return ErrorsCount == 0;
    }

    /// <summary>
    /// Saves data content
    /// </summary>
    /// <returns>
    /// true - if data saved...
    /// </returns>
    protected override bool SaveContent(bool fullSave)
    {
      // Unlike LoadContent and ValidateContent, this method has no early return for FromReport
      // layouts. The control values are written in every mode.
      var layout = ReportBook.ReportLayout;

      // Check if default paper size should be used
      PaperSize paperSize = this.GetComboSelection<PaperSize>(comboPaperSize, null);
      // The default entry is recognised by reference identity. A size with the same values that is
      // a different object counts as an explicit paper size.
      layout.UseDefaultPaperSize = ReferenceEquals(paperSize, PaperSizes.DefaultSize);
      layout.PaperSize = paperSize;

      // Check if landscape should be used instead of portrait
      layout.Landscape = radioLandscape.Checked;

      // Check if content should be aligned at page center
      layout.CenterHorizontally = checkCenterHorizontally.Checked;
      layout.CenterVertically = checkCenterVertically.Checked;

      // Set page margins
      layout.Margins.Left = (int)numericLeft.Value;
      // Casting a decimal to int drops any fractional part.
      layout.Margins.Right = (int)numericRight.Value;
      layout.Margins.Top = (int)numericTop.Value;
      layout.Margins.Bottom = (int)numericBottom.Value;
      layout.HeaderMargin = (int)numericHeader.Value;
      layout.FooterMargin = (int)numericFooter.Value;

      // Set page scale mode
      if (radioScalePercentage.Checked)
      {
        // If no scale option is checked, ScaleMode and ScaleFactor keep their previous values.
        layout.ScaleMode = ScalingMode.Percentage;
        layout.ScaleFactor = (int)numericScalePercentage.Value;
      }
      else if (radioScaleVerticalPage.Checked)
      {
        layout.ScaleMode = ScalingMode.Vertical;
        layout.ScaleFactor = (int)numericScaleVertical.Value;
      }
      else if (radioScaleHorizontalPage.Checked)
      {
        layout.ScaleMode = ScalingMode.Horizontal;
        layout.ScaleFactor = (int)numericScaleHorizontal.Value;
      }

      // Check if rows/columns headings and grid should be printed
      layout.PrintRowsHeader = checkRowHeading.Checked;
      layout.PrintColumnsHeader = checkColumnHeading.Checked;
      // The first-page flags are saved as they are. When a heading box is cleared, the event
      // handlers have already unchecked its first-page box, so that flag is saved as false.
      layout.RowsHeaderOnFirstPage = checkRowFirstPage.Checked;
      layout.ColumnsHeaderOnFirstPage = checkColumnFirstPage.Checked;
      layout.PrintGrid = checkGrid.Checked;

      // When single report mode
      if (IsSingleReportMode)
      {
        // Print area settings
        layout.CellArea = textPrintArea.Text;
        // The print area strings are written only in single report mode. In other modes the stored
        // values stay as they were.
        layout.RowsToRepeat = textRepeatRows.Text;
        layout.ColumnsToRepeat = textRepeatColumns.Text;
      }

      // SaveContent always reports success and does no validation of its own.
      return true;
    }

    /// <summary>
    /// Clears content
    /// </summary>
    protected override void ClearContent()
    {
      // The defaults are margins of 25, header and footer margins of 10, portrait orientation and
      // percentage scaling at 100.
      base.ClearContent();

      // Reset to default values
      numericLeft.Value = 25;
      numericRight.Value = 25;
      numericTop.Value = 25;
      numericBottom.Value = 25;
      numericHeader.Value = 10;
      numericFooter.Value = 10;

      radioPortrait.Checked = true;
      radioScalePercentage.Checked = true;
      numericScalePercentage.Value = 100;
      // The page counts are reset through Text to 1, their minimum.
      numericScaleVertical.Text = @"1";
      numericScaleHorizontal.Text = @"1";

      // The first-page boxes start disabled. The heading handlers enable them again when a heading
      // box becomes checked.
      checkRowFirstPage.Enabled = false;
      checkColumnFirstPage.Enabled = false;
    }

    /// <summary>
    /// Sinks field changed events
    /// </summary>
    protected override void SinkFieldChangedEvents()
    {
      // Each scale number box is enabled only while its own option is checked. Checked states set
      // before this wiring don't raise these handlers.
      radioScalePercentage.CheckedChanged += (a, b) => { numericScalePercentage.Enabled = radioScalePercentage.Checked; };
      radioScaleVerticalPage.CheckedChanged += (a, b) => { numericScaleVertical.Enabled = radioScaleVerticalPage.Checked; };
      radioScaleHorizontalPage.CheckedChanged += (a, b) => { numericScaleHorizontal.Enabled = radioScaleHorizontalPage.Checked; };

      checkRowHeading.CheckedChanged += (a, b) =>
        {
          // When the heading box is cleared, its first-page box is disabled and unchecked, so no
          // first-page flag survives without a heading.
          checkRowFirstPage.Enabled = checkRowHeading.Checked;
          if (!checkRowFirstPage.Enabled)
            checkRowFirstPage.Checked = false;
        };

      // Same rule as for rows, applied to the column heading and its first-page box.
      checkColumnHeading.CheckedChanged += (a, b) =>
        {
          checkColumnFirstPage.Enabled = checkColumnHeading.Checked;
          if (!checkColumnFirstPage.Enabled)
            checkColumnFirstPage.Checked = false;
        };

      // The base wiring runs after this control's handlers are attached.
      base.SinkFieldChangedEvents();
    }

    /// <summary>
    /// Applies mode
    /// </summary>
    protected override void ApplyMode()
    {
      base.ApplyMode();

      // The print area group is visible only in single report mode, the same condition
      // LoadContent, ValidateContent and SaveContent use.
      groupPrintArea.Visible = IsSingleReportMode;
    }

    #endregion

    #region Off data

    /// <summary>
    /// The value is clamped to the control's own range before it is assigned. For example, a
    /// maximum of 200 with a value of 250 gives 200, and a minimum of 0 with a value of -5 gives 0.
    /// If the setter still throws ArgumentOutOfRangeException, the exception is swallowed and the
    /// previous value stays.
    /// </summary>
    private static void TryToSetValue(NumericUpDown numericControl, decimal value)
    {
      try
      {
        if (numericControl.Maximum < value)
        {
          numericControl.Value = numericControl.Maximum;
        }
        else if (numericControl.Minimum > value)
        {
          numericControl.Value = numericControl.Minimum;
        }
        else
        {
          numericControl.Value = value;
        }
      }
      catch (ArgumentOutOfRangeException)
      {
        // don't set out of max/min range values
      }
    }

    #endregion
  }
}
