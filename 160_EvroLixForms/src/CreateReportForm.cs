/*
 * A modal dialog that gathers a new report's display name, unique name, its source (blank, a
 * template, or a copy of an existing report) and a style sheet. The constructor configures the
 * three report browsers for the requested report type and then picks an initial style once setup
 * is done. Text and selection events funnel into UpdateControls, which enables OK only when the
 * chosen source has a report and both names are non-blank. Template and source changes also
 * rebuild the style list through UpdateReportStyles, which ends by reselecting a style in
 * SelectLastStyle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms
{
  public partial class CreateReportForm : Form
  {
    #region Inner types

    /// <summary>
    /// Returned by TemplateSelection; OtherReport means the new report is a copy of the report
    /// chosen in browserCopyReport.
    /// </summary>
    public enum TemplateSelectionType
    {
      BlankReport,
      ReportTemplate,
      OtherReport,
      // The names the client's panes (169) use.
      Empty = BlankReport, Template = ReportTemplate
    }

    #endregion

    #region Private fields
    /// <summary>
    /// Stays null when the private constructor is used, and SelectLastStyle's non-template branch
    /// reads the report catalog through it.
    /// </summary>
    private readonly IApplicationConnection _applicationConnection;
    /// <summary>
    /// While true, SelectLastStyle returns at once, so the constructor can load and select browser
    /// items without style selection running part-way through setup.
    /// </summary>
    private bool _skipSelectingLastStyle;
    /// <summary>
    /// Set once the user types into the unique-name box; from then on, edits to the display name no
    /// longer overwrite the unique name.
    /// </summary>
    private bool _uniqueNameManuallyEdited;
    #endregion

    #region Constructor

    private CreateReportForm()
    {
      InitializeComponent();
    }

    public CreateReportForm(IApplicationConnection applicationConnection, ReportType reportToCreate)
    {
      _applicationConnection = applicationConnection;

      InitializeComponent();

      // Runs while the designer default (blank report) is checked, so both source browsers start
      // disabled until a radio button is clicked.
      UpdateControls();

      // The finally block clears the skip flag even if setup throws, so later style selection is
      // not suppressed for good.
      try
      {
        _skipSelectingLastStyle = true;

        // Style reports take no style sheet and no template, so ReportStyle returns null for them
        // and the style browser is never loaded.
        if (reportToCreate == ReportType.Style)
        {
          this.txStyleSheet.Enabled = false;
          this.browserStyleSheet.Enabled = false;

          rbTemplate.Enabled = false;
          browserTemplate.Enabled = false;
        }
        if (reportToCreate == ReportType.Template)
        {
          rbTemplate.Enabled = false;
        }

        if (reportToCreate != ReportType.Style)
        {
          browserTemplate.Document.StructureMode = ReportingStructureMode.Folder | ReportingStructureMode.Report | ReportingStructureMode.None;
          browserTemplate.Document.SelectionStructureMode = ReportingStructureMode.Report;
          browserTemplate.ApplicationConnection = _applicationConnection;
          browserTemplate.Reload(true);
          browserTemplate.SelectFirstItem(ReportingStructureMode.Report);

          browserStyleSheet.Document.StructureMode = ReportingStructureMode.Folder | ReportingStructureMode.StyleReport | ReportingStructureMode.StyleFolder | ReportingStructureMode.None;
          browserStyleSheet.Document.SelectionStructureMode = ReportingStructureMode.StyleReport | ReportingStructureMode.StyleFolder;
          browserStyleSheet.ApplicationConnection = _applicationConnection;
          browserStyleSheet.Reload(true);
        }

        browserCopyReport.ApplicationConnection = _applicationConnection;

        switch (reportToCreate)
        {
          case ReportType.Standard:
            browserCopyReport.Document.StructureMode = ReportingStructureMode.Folder | ReportingStructureMode.StandardReport | ReportingStructureMode.StandardReport | ReportingStructureMode.StandardReport | ReportingStructureMode.StandardFolder;
            browserCopyReport.Document.SelectionStructureMode = ReportingStructureMode.StandardReport;
            break;
          case ReportType.Style:
            browserCopyReport.Document.StructureMode = ReportingStructureMode.Folder | ReportingStructureMode.None | ReportingStructureMode.StyleReport;
            browserCopyReport.Document.SelectionStructureMode = ReportingStructureMode.StyleReport;
            break;
          case ReportType.Template:
            browserCopyReport.Document.StructureMode = ReportingStructureMode.Folder | ReportingStructureMode.Report | ReportingStructureMode.None;
            browserCopyReport.Document.SelectionStructureMode = ReportingStructureMode.Report;
            break;
          // Any report type other than Standard, Style or Template cannot be created here.
          default:
            throw new InvalidOperationException();
        }

        browserCopyReport.Reload(true);
        browserCopyReport.SelectFirstItem(ReportingStructureMode.StandardReport | ReportingStructureMode.StandardReport | ReportingStructureMode.StandardReport | ReportingStructureMode.StyleReport | ReportingStructureMode.Report);
      }
      finally
      {
        _skipSelectingLastStyle = false;
      }

      // Runs once, after every browser has loaded, so the style choice sees the final radio state.
      SelectLastStyle();
    }

    #endregion

    #region Public properties

    public String ReportName
    {
      get
      {
        return tbName.Text.Trim();
      }

      set
      {
        // Setting the text raises TextChanged, so OnNameChanged may regenerate the unique name
        // before UpdateControls runs.
        tbName.Text = value;
        this.UpdateControls();
      }
    }

    public bool SetDefaultStyle
    {
      get
      {
        // False whenever SelectLastStyle has disabled the check box, which it does in template
        // mode, even if it was checked earlier.
        return this.checkDefaultStyleSheet.Enabled && this.checkDefaultStyleSheet.Checked;
      }
    }

    public String ReportUniqueName
    {
      get
      {
        return tbUniqueName.Text.Trim();
      }
    }

    public TemplateSelectionType TemplateSelection
    {
      get
      {
        if (rbBlankReport.Checked)
          return TemplateSelectionType.BlankReport;

        if (rbTemplate.Checked)
          return TemplateSelectionType.ReportTemplate;

        if (rbCopyReport.Checked)
          return TemplateSelectionType.OtherReport;

        // Unreachable while one radio button stays checked; the designer checks rbBlankReport by
        // default.
        throw new InvalidOperationException();
      }
    }

    public IReportStyle ReportStyle
    {
      get
      {
        if (!browserStyleSheet.Enabled)
          return null;
        return browserStyleSheet.ActiveReport as IReportStyle;
      }
    }

    public IReportTemplate ReportTemplate
    {
      get
      {
        return browserTemplate.ActiveReport as IReportTemplate;
      }
    }

    public IReportBase OtherReport
    {
      get
      {
        return browserCopyReport.ActiveReport;
      }
    }

    #endregion

    #region Private methods

    private void UpdateControls()
    {
      browserTemplate.Enabled = rbTemplate.Checked;
      browserCopyReport.Enabled = rbCopyReport.Checked;

      bool allowOk = true;

      // The source check comes before the name checks: with "copy" checked and no report selected,
      // OK stays disabled even when both names are filled in.
      if (rbTemplate.Checked && browserTemplate.ActiveReport == null)
        allowOk = false;
      else if (rbCopyReport.Checked && browserCopyReport.ActiveReport == null)
        allowOk = false;
      else if (String.IsNullOrEmpty(tbName.Text.Trim()))
        allowOk = false;
      else if (String.IsNullOrEmpty(tbUniqueName.Text.Trim()))
        allowOk = false;

      bOK.Enabled = allowOk;
    }

    private void UpdateReportStyles()
    {
      if (!browserStyleSheet.Enabled)
        return;

      // In template mode the picked list is refilled from the active template's available styles;
      // in other modes it is left empty before the reload.
      browserStyleSheet.Document.PickedReports.Clear();

      if (rbTemplate.Checked)
      {
        var template = browserTemplate.ActiveReport as IReportTemplate;
        if (template != null)
        {
          browserStyleSheet.Document.PickedReports.AddRange(template.ReportParameters.AvailableStyles);
        }
      }

      browserStyleSheet.Reload(false);

      SelectLastStyle();
    }

    private void SelectLastStyle()
    {
      if (_skipSelectingLastStyle)
        return;
      if (!browserStyleSheet.Enabled)
        return;

      if ( rbTemplate.Checked)
      {
        // A style that comes from a template cannot also be marked as the default style, so the
        // check box is cleared and locked.
        this.checkDefaultStyleSheet.Enabled = this.checkDefaultStyleSheet.Checked = false;
        browserStyleSheet.SelectFirstItem(ReportingStructureMode.StyleReport);

        // If selecting the first style report picked no style, the first style folder is selected
        // instead.
        var manStyle = browserStyleSheet.SelectedReports.FirstOrDefault(x => x.Type == ReportType.Style) as IReportStyle;
        if (manStyle == null)
        {
          // если его нет, то берем просто из списка
          browserStyleSheet.SelectFirstItem(ReportingStructureMode.StyleFolder);
        }
      }
      else
      {
        this.checkDefaultStyleSheet.Enabled = true;
        // Looks up the catalog's configured default style by its unique name; if it is not found,
        // the first style folder is selected.
        var style = _applicationConnection.ReportCatalog.RealReporting.FindReport(_applicationConnection.ReportCatalog.RealReporting.Settings.DefaultStyleUName);
        if (style != null)
          browserStyleSheet.SelectItem(style);
        else
          browserStyleSheet.SelectFirstItem(ReportingStructureMode.StyleFolder);
      }
    }

    #endregion

    #region Event handlers

    private void OnNameChanged(object sender, EventArgs e)
    {
      if (_uniqueNameManuallyEdited)
        return;

      try
      {
        int maxLength;
        tbUniqueName.Text = UniqueNameValidator.MakeValid(tbName.Text, UniqueNameType.ReportObjectName, out maxLength);
      }
      finally
      {
        _uniqueNameManuallyEdited = false;
      }
      UpdateControls();
    }

    private void OnUniqueNameChanged(object sender, EventArgs e)
    {
      // Also reached by the programmatic assignment in OnNameChanged, whose finally block resets
      // this flag.
      _uniqueNameManuallyEdited = true;
      UpdateControls();
    }

    private void OnReportTemplateBrowserContentChanged(object sender, EventArgs e)
    {
      this.UpdateControls();
      // A different template can offer a different set of styles, so the style list is rebuilt
      // after the OK state is updated.
      this.UpdateReportStyles();
    }


    private void OnReportBrowserContentChanged(object sender, EventArgs e)
    {
      this.UpdateControls();
    }

    private void OnSourceTemplateChanged(object sender, EventArgs e)
    {
      this.UpdateControls();
      // Switching between blank, template and copy changes which browser is enabled and whether
      // styles come from a template, so both updates are needed.
      this.UpdateReportStyles();
    }
    #endregion
  }
}
