/*
 * Provides a drop-down property-grid editor that lets the user pick either a style sheet or a
 * report from a report browser control. EditValue gets the editor service, sets up and fills the
 * browser for the editor type, subscribes to selection changes, preselects the current value and
 * then shows the drop-down. The selection handler closes the drop-down once a single report or a
 * style-report item is chosen. The result is null for a style-report selection, a captioned Item
 * wrapper for a single report, and otherwise the unchanged value. The handler reads
 * _editorService, so it depends on EditValue having stored it first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectProperties.ReportCatalog;
using Report = EltaNor.ObjectProperties.ReportCatalog.Report;
using ReportLink = EltaNor.ObjectProperties.ReportCatalog.ReportLink;
using ReportTemplate = EltaNor.ObjectProperties.ReportCatalog.ReportTemplate;

namespace EltaNor.ObjectProperties.Common
{
  class ReportBrowserEditor : UITypeEditor
  {
    private readonly IApplicationConnection _connection;
    private readonly EditorType _editorType;
    /// <summary>
    /// Replaced on every EditValue call and shared with OnBrowserControlSelectionChanged, which
    /// uses it to close the drop-down.
    /// </summary>
    private IWindowsFormsEditorService _editorService;

    public ReportBrowserEditor(EditorType editorType, IApplicationConnection connection)
    {
      _editorType = editorType;
      _connection = connection;
    }

    /// <summary>
    /// Lets the user enlarge the browser beyond its initial 200 by 150 size.
    /// </summary>
    public override bool IsDropDownResizable
    {
      get { return true; }
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.DropDown;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      _editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
      // A drop-down editor cannot be shown without the editor service, so the edit fails instead
      // of returning a value.
      if (_editorService == null)
      {
        throw new InvalidOperationException();
      }

      var browserControl = new ReportBrowser
        {
          Size = new Size(200, 150),
          BorderStyle = BorderStyle.None,
          ApplicationConnection = _connection,
          SelectionMode = SelectionMode.One
        };

      switch (_editorType)
      {
        // The style-sheet editor shows all items but only allows style sheets to be selected,
        // while the report editor shows and allows reports only.
        case EditorType.StyleSheetBrowser:
          browserControl.Document.StructureMode = ReportingStructureMode.AccessBrowser | ReportingStructureMode.All;
          browserControl.Document.SelectionStructureMode = ReportingStructureMode.StyleSheetSelectionBrowser;
          break;
        case EditorType.ReportBrowser:
          browserControl.Document.StructureMode = ReportingStructureMode.AccessBrowser | ReportingStructureMode.Report;
          browserControl.Document.SelectionStructureMode = ReportingStructureMode.ReportSelectionBrowser;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }

      // The browser is reloaded before Preselect so that the items to select are present, and the
      // handler is attached before Preselect runs.
      browserControl.Reload(false);
      browserControl.SelectionChanged += OnBrowserControlSelectionChanged;

      Preselect(browserControl, context);

      // Returns once the drop-down is closed, either by the selection handler or by the user
      // dismissing it.
      _editorService.DropDownControl(browserControl);

      // A selection that includes the StyleReport flag yields null, which clears the property
      // value.
      if ((browserControl.SelectedItemsTypes & ReportingStructureMode.StyleReport) == ReportingStructureMode.StyleReport)
      {
        return null;
      }

      // Exactly one selected entry is wrapped with its localized name as caption; an entry of the
      // wrong interface for the editor type throws.
      if (browserControl.SelectedReports.Count == 1)
      {
        switch (_editorType)
        {
          case EditorType.StyleSheetBrowser:
            var reportStyle = browserControl.SelectedReports[0] as IReportStyle;
            if (reportStyle == null)
            {
              throw new InvalidOperationException();
            }

            return new Item<IReportStyle> { Value = reportStyle, Caption = reportStyle.LocalizedName };
          case EditorType.ReportBrowser:
            var report = browserControl.SelectedReports[0] as IReport;
            if (report == null)
            {
              throw new InvalidOperationException();
            }

            return new Item<IReport> { Value = report, Caption = report.LocalizedName };
          default:
            throw new ArgumentOutOfRangeException();
        }
      }

      // With no selection or several, the property keeps its previous value.
      return value;
    }

    private void Preselect(ReportBrowser browserControl, ITypeDescriptorContext context)
    {
      // The style-sheet editor looks for the current style sheet on a report, template or link
      // page, in that order; the report editor only reads the link of a link page.
      bool itemSelected = false;
      switch (_editorType)
      {
        case EditorType.StyleSheetBrowser:

          var reportPage = context.Instance as ItemProperties<Report>;
          if (reportPage != null)
          {
            if (reportPage.Inner.StyleSheet.Value != null)
            {
              itemSelected = browserControl.SelectItem(reportPage.Inner.StyleSheet.Value);
            }
          }
          else
          {
            var templatePage = context.Instance as ItemProperties<ReportTemplate>;
            if (templatePage != null)
            {
              if (templatePage.Inner.StyleSheet.Value != null)
              {
                itemSelected = browserControl.SelectItem(templatePage.Inner.StyleSheet.Value);
              }
            }
            else
            {
              var linkPage = context.Instance as ItemProperties<ReportLink>;
              if (linkPage != null && linkPage.Inner.StyleSheet != null)
              {
                itemSelected = browserControl.SelectItem(linkPage.Inner.StyleSheet.Value);
              }
            }
          }

          break;
        case EditorType.ReportBrowser:
          var propertyPanelItem = context.Instance as ItemProperties<ReportLink>;
          if (propertyPanelItem!= null && propertyPanelItem.Inner.Link != null)
          {
            itemSelected = browserControl.SelectItem(propertyPanelItem.Inner.Link.Value);
          }
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
      // If nothing matched, the first StyleReport item is selected as a default.
      if (!itemSelected)
      {
        browserControl.SelectFirstItem(ReportingStructureMode.StyleReport);
      }
    }

    private void OnBrowserControlSelectionChanged(object sender, EventArgs e)
    {
      var browserControl = sender as ReportBrowser;
      if (browserControl == null)
      {
        throw new InvalidOperationException();
      }

      // Either condition closes the drop-down, so a click on a single report or a style-report
      // entry ends editing immediately.
      if ((browserControl.SelectedItemsTypes & ReportingStructureMode.StyleReport) == ReportingStructureMode.StyleReport)
      {
        _editorService.CloseDropDown();
      }

      if (browserControl.SelectedReports.Count == 1)
      {
        _editorService.CloseDropDown();
      }
    }
  }
}
