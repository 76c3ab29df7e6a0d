using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;

using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Panes;
using EvroLix.Panes.ContentPane;
using EvroLix.Panes.ReportBookExecution;
using EvroLix.Forms;

#region Documentation
/// \file
/// \brief
///   Provides report viewer control.
#endregion

namespace EltaNor.ApplicationStudio.ReportViewer
{
  /// <summary>
  ///   Represents report viewer control.
  /// </summary>
  public sealed class ReportViewer: Control, IReportViewer
  {
    /// <summary>
    /// Set once by the ApplicationStudio setter and cleared only in Dispose.
    /// </summary>
    private ApplicationStudio studio;
    /// <summary>
    /// Exists only while the studio is logged in: created on LoggedIn and disposed and set to null
    /// on LoggedOut.
    /// </summary>
    private Spreadsheet _spreadsheet;
    private BorderStyle border;

    /// <summary>
    ///   Initializes a new instance of the <see cref="ReportViewer"/> class.
    /// </summary>
    public ReportViewer()
    {
      // initialize control

      SetStyle(ControlStyles.UserPaint, true);
      SetStyle(ControlStyles.ResizeRedraw, true);
      border = BorderStyle.FixedSingle;
    }

    #region event handlers

    /// <summary>
    /// Raises the <see cref="E:Paint"/> event.
    /// </summary>
    /// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      // With no visible spreadsheet covering the client area, the background is filled so stale
      // pixels are not left behind.
      if (_spreadsheet == null || !_spreadsheet.Visible) {
        e.Graphics.FillRectangle(SystemBrushes.Control, ClientRectangle);
      }

      // draw border
      if (border != BorderStyle.None) {
        // This pen is created on every paint and is not disposed here.
        Pen pen = new Pen(ForeColor, 1.0f);
        Rectangle rect = ClientRectangle;

        // substract one pixel from each dimension
        rect.Width--;
        // DrawRectangle covers Width+1 by Height+1 pixels, so a 200x100 client area needs a 199x99
        // rectangle to keep the right and bottom edges visible.
        rect.Height--;
        e.Graphics.DrawRectangle(pen, rect);
      }
    }

    /// <summary>
    /// Raises the <see cref="M:Control.OnSizeChanged"/> event.
    /// </summary>
    /// <param name="e">An <see cref="EventArgs"/> that contains the event data. </param>
    protected override void OnSizeChanged(EventArgs e)
    {
      // update from default
      base.OnSizeChanged(e);

      // resize spreadsheet
      if (_spreadsheet != null) {
        if (border != BorderStyle.None) {
          // The spreadsheet is inset by one pixel on each side so it does not cover the border
          // drawn in OnPaint; a 200x100 client gives a 198x98 spreadsheet at (1,1).
          _spreadsheet.Location = new Point(1, 1);
          _spreadsheet.Size = new Size(ClientRectangle.Width-2, ClientRectangle.Height-2);
        } else {
          _spreadsheet.Location = ClientRectangle.Location;
          _spreadsheet.Size = ClientRectangle.Size;
        }
      }
    }

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="T:Control"/> and its child controls and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      // Guards against a second Dispose call unsubscribing and disposing again.
      if (IsDisposed) {
        return;
      }

      if (disposing) {
        // Unsubscribing first stops a later studio login from recreating a spreadsheet on a
        // disposed control.
        if (studio != null) {
          studio.LoggedIn -= studio_LoggedIn;
          studio.LoggedOut -= studio_LoggedOut;
        }
        // Reuses the logout handler to dispose and null the spreadsheet; it does not use sender or
        // e, so nulls are fine.
        studio_LoggedOut(null, null);
        studio = null;

        // force garbage collection to dispose spreadsheet
        GC.Collect();
        GC.WaitForPendingFinalizers();
      }

      base.Dispose(disposing);
    }

    #endregion

    #region IReportViewer Members

    #region properties

    /// <summary>
    ///   Gets or sets the border Style of the control.
    /// </summary>
    /// <value>
    ///   The border style of the control.
    ///   The default value is <see cref="BorderStyle.FixedSingle"/>.
    /// </value>
    [Description("Style of the border of viewer control.")]
    [DefaultValue(BorderStyle.FixedSingle)]
    [Browsable(true)]
    public BorderStyle BorderStyle
    {
      get { return border; }

      set
      {
        border = value;
        // Calling the resize logic moves the spreadsheet in or out of the one-pixel border inset.
        OnSizeChanged(EventArgs.Empty);
        Invalidate();
      }
    }

    /// <summary>
    ///   Gets or sets the instance of Application Studio parent.
    /// </summary>
    /// <value>
    ///   Instance of Application Studio parent. This value must not be null.
    /// </value>
    /// <exception cref="InvalidOperationException">
    ///   The value: <br/>
    ///   * is null<br/>
    ///   * this instance is already assigned to another instance of Application Studio control.
    /// </exception>
    [Browsable(false)]
    public IApplicationStudio ApplicationStudio
    {
      get { return studio; }

      set
      {
        // Assignment is one-time only: null is rejected, and so is any second assignment once a
        // studio is set.
        if (value == null) {
          throw new InvalidOperationException("Application Studio instance assigned cannot be null.");
        }
        if (studio != null) {
          throw new InvalidOperationException("This instance is already assigned to another Application Studio.");
        }

        // If value implements IApplicationStudio but is not an ApplicationStudio, studio becomes
        // null and the subscription below throws.
        studio = value as ApplicationStudio;

        // subscribe for login/logout
        studio.LoggedIn += studio_LoggedIn;
        studio.LoggedOut += studio_LoggedOut;
        // When the studio is already connected no LoggedIn event will come, so the handler is
        // called directly to create the spreadsheet.
        if (studio.Connected) {
          studio_LoggedIn(null, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    ///   Gets or sets a value indicating whether viewer is visible.
    /// </summary>
    [Browsable(false)]
    public bool ViewerVisible
    {
      // Throws NullReferenceException when not logged in, unlike the setter, which ignores the
      // value then.
      get { return _spreadsheet.Visible; }

      set
      {
        if (_spreadsheet != null) {
          _spreadsheet.Visible = value;

          // force repaint
          this.Invalidate();
        }
      }
    }

    /// <summary>
    ///   Gets or sets a value indicating whether loaded report will be automatically calculated, when refres needed.
    /// </summary>
    [Browsable(false)]
    public bool AutoCalculate
    {
      get
      {
        // Reads the spreadsheet directly, so it fails when not logged in.
        return _spreadsheet.AutoCalculate;
      }

      set
      {
        if (studio == null || _spreadsheet == null) {
          throw new NotInitializedException();
        }
        _spreadsheet.AutoCalculate = value;
        // recalculate report immediately if we switched it on
        if (value && studio.Connected && _spreadsheet.CurrentReport != null) {
          OnReportCalculated(_spreadsheet.CurrentReport);
        }
      }
    }
    #endregion

    #region methods

    /// <summary>
    ///   Shows specified report in the control.
    /// </summary>
    /// <param name="report">GUID of the report.</param>
    /// <returns>
    ///   <c>true</c> if the report was shown successfuly; <c>false</c> if the report is empty
    ///   or with invalid value.
    /// </returns>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    /// <exception cref="NotLoggedInException">
    ///   Application studio is not logged in to any repository.
    /// </exception>
    public bool ShowReport(Guid report)
    {
      if (studio == null || _spreadsheet == null) {
        throw new NotInitializedException();
      }
      if (!studio.Connected) {
        throw new NotLoggedInException();
      }

      // Guid.Empty clears the viewer; it returns true but raises no ReportLoaded event.
      if (report == Guid.Empty) {
        // load empty report
        _spreadsheet.LoadReport(null, ViewMode.Data);
      } else {
        // find report in repository
        IReportBase rep = studio.Session.Connection.Connection.ReportCatalog.RealReporting.FindReport(report);
        // An unknown id returns false and leaves the current report untouched.
        if (rep == null) {
          // failed to find report
          return false;
        }

        // Turning off updates during loading keeps the spreadsheet's own jump logic quiet; finally
        // restores it even when loading throws.
        try {
          // temporarily turn off any jump logic from here using our custom jump handler
          _spreadsheet.AllowUpdate = false;
          // load report, force calculation
          if (!_spreadsheet.LoadReport(rep, ViewMode.Data)) {
            // A failed load or calculation throws instead of returning false, so false means only
            // "report not found".
            throw new ReportCalcErrorException();
          }
        } finally {
          _spreadsheet.AllowUpdate = true;
        }

        // call events
        OnReportLoaded(rep);
      }

      // done
      return true;
    }

    /// <summary>
    ///   Shows specified report in the control.
    /// </summary>
    /// <param name="report">A technical name of the report.</param>
    /// <returns>
    ///   <c>true</c> if the report was shown successfuly; <c>false</c> if the report was not 
    ///   found or the given name is empty.
    /// </returns>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    /// <exception cref="NotLoggedInException">
    ///   Application studio is not logged in to any repository.
    /// </exception>
    public bool ShowReport(string report)
    {
      // Guard checks follow ShowReport(Guid): initialization first, then connection.
      if (studio == null || _spreadsheet == null) {
        throw new NotInitializedException();
      }
      if (!studio.Connected) {
        throw new NotLoggedInException();
      }

      // A null or empty name clears the viewer and returns true without raising ReportLoaded.
      if (String.IsNullOrEmpty(report)) {
        // load empty report
        _spreadsheet.LoadReport(null, ViewMode.Data);
      } else {
        // find report in repository
        IReportBase rep = studio.Session.Connection.Connection.ReportCatalog.RealReporting.FindReport(report);
        if (rep == null) {
          // failed to find report
          return false;
        }

        // Updates stay off while loading and are restored in finally, matching the Guid overload.
        try {
          // temporarily turn off any jump logic from here using our custom jump handler
          _spreadsheet.AllowUpdate = false;
          // load report, force calculation
          if (!_spreadsheet.LoadReport(rep, ViewMode.Data)) {
            throw new ReportCalcErrorException();
          }
        } finally {
          _spreadsheet.AllowUpdate = true;
        }

        // call events
        OnReportLoaded(rep);
      }

      // done
      return true;
    }

    /// <summary>
    ///   Re-calculates currently loaded report.
    /// </summary>
    /// <returns><c>true</c> if the report was successfuly re-calculated.</returns>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    /// <exception cref="NotLoggedInException">
    ///   Application studio is not logged in to any repository.
    /// </exception>
    public bool CalculateReport()
    {
      if (studio == null || _spreadsheet == null) {
        throw new NotInitializedException();
      }
      if (!studio.Connected) {
        throw new NotLoggedInException();
      }

      // With no report loaded there is nothing to calculate and no event is raised.
      if (_spreadsheet.CurrentReport == null) {
        return false;
      }

      try {
        // temporarily turn off any jump logic from here using our custom jump handler
        _spreadsheet.AllowUpdate = false;

        // recalculate current report
        // we need to do this in two steps, because otherwise it is not working
        if (!_spreadsheet.SetMode(ViewMode.Run)) {
          throw new ReportCalcErrorException();
        }
        if (!_spreadsheet.SetMode(ViewMode.Data)) {
          throw new ReportCalcErrorException();
        }
      } finally {
        _spreadsheet.AllowUpdate = true;
      }

      // call event
      OnReportCalculated(_spreadsheet.CurrentReport);

      // done
      return true;
    }

    /// <summary>
    ///   Sends loaded report to print.
    /// </summary>
    /// <param name="options">Printing options to use.</param>
    /// <returns>Result of printing operation.</returns>
    /// <exception cref="ArgumentNullException">
    ///   Object with printer options is <c>null</c>.
    /// </exception>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    /// <exception cref="NotLoggedInException">
    ///   Application studio is not logged in to any repository.
    /// </exception>
    public PrintResult PrintReport(PrinterSettings options)
    {
      // Uses the report's own page settings, not the printer's defaults.
      return PrintReport(options, false);
    }

    /// <summary>
    ///   Sends loaded report to print.
    /// </summary>
    /// <param name="options">Printing options to use.</param>
    /// <param name="overridePageSettings"><c>true</c> if default page setting will be used.</param>
    /// <returns>Result of printing operation.</returns>
    /// <exception cref="ArgumentNullException">
    ///   Object with printer options is <c>null</c>.
    /// </exception>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    /// <exception cref="NotLoggedInException">
    ///   Application studio is not logged in to any repository.
    /// </exception>
    public PrintResult PrintReport(PrinterSettings options, bool overridePageSettings)
    {
      // Options are checked before initialization, so a null argument is reported even on an
      // uninitialized viewer.
      if (options == null) {
        throw new ArgumentNullException("options");
      }

      if (studio == null || _spreadsheet == null) {
        throw new NotInitializedException();
      }
      if (!studio.Connected) {
        throw new NotLoggedInException();
      }

      // call print report method
      return (PrintResult)_spreadsheet.PrintReport(options, overridePageSettings ? options.DefaultPageSettings : null);
    }

    /// <summary>
    ///   Returns currently loaded report in XML format.
    /// </summary>
    /// <returns><c>true</c> if the report was exported successfuly.</returns>
    /// <param name="xml">On return contains XML of the currently loaded report.</param>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    /// <exception cref="NotLoggedInException">
    ///   Application studio is not logged in to any repository.
    /// </exception>
    public bool ExportReportToXml(ref string xml)
    {
      if (studio == null || _spreadsheet == null) {
        throw new NotInitializedException();
      }
      if (!studio.Connected) {
        throw new NotLoggedInException();
      }

      // set mode to recalculate the report before exporting, in case of later change
      if (! _spreadsheet.SetMode(ViewMode.Data)) {
        throw new ReportCalcErrorException();
      }

      try {
        // On failure xml keeps whatever the caller passed in.
        xml = _spreadsheet.GetReportXml();
        return true;
      }
      catch (Exception) {
        return false;
      }
    }

    /// <summary>
    ///   Shows modal dialog containing page setup settings.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if the user clicked OK button; <c>false</c> if the user
    ///   clicked cancel or closed the dialog.
    /// </returns>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    public bool ShowPageSetupDialog()
    {
      // Page setup needs no connection check, unlike the other print operations.
      if (studio == null || _spreadsheet == null) {
        throw new NotInitializedException();
      }

      ExportAndPrintManager manager = new ExportAndPrintManager(studio.Session, _spreadsheet.Callback);
      return manager.ShowPageSetupDialog(_spreadsheet);
    }

    /// <summary>
    ///   Shows print wizard.
    /// </summary>
    /// <param name="print">
    ///   <c>true</c> if the report should be printed immediatelly instead of showing settings.
    /// </param>
    /// <returns>
    ///   <c>true</c> if the wizard finished successfuly; <c>false</c> if the user
    ///   cancelled it or closed the wizard form.
    /// </returns>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    /// <exception cref="NotLoggedInException">
    ///   Application studio is not logged in to any repository.
    /// </exception>
    public bool ShowPrintDialog(bool print)
    {
      if (studio == null || _spreadsheet == null) {
        throw new NotInitializedException();
      }
      if (!studio.Connected) {
        throw new NotLoggedInException();
      }

      ExportAndPrintManager manager = new ExportAndPrintManager(studio.Session, _spreadsheet.Callback);
      return manager.ShowPrintWizard(_spreadsheet);
    }

    /// <summary>
    ///   Opens print preview.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if print preview was opened successfuly.
    /// </returns>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    /// <exception cref="NotLoggedInException">
    ///   Application studio is not logged in to any repository.
    /// </exception>
    public bool ShowPrintPreview()
    {
      if (studio == null || _spreadsheet == null) {
        throw new NotInitializedException();
      }
      if (!studio.Connected) {
        throw new NotLoggedInException();
      }

      _spreadsheet.PrintPreview = true;

      // Always returns true once the guards pass.
      return true;
    }

    /// <summary>
    ///   Closes print preview if it was opened.
    /// </summary>
    /// <exception cref="NotInitializedException">
    ///   Application Studio instance is not assigned to viewer control.
    /// </exception>
    /// <exception cref="NotLoggedInException">
    ///   Application studio is not logged in to any repository.
    /// </exception>
    public void ClosePrintPreview()
    {
      if (studio == null || _spreadsheet == null) {
        throw new NotInitializedException();
      }
      if (!studio.Connected) {
        throw new NotLoggedInException();
      }

      _spreadsheet.PrintPreview = false;
    }

    #endregion

    #region events

    /// <summary>
    ///   Occurs when new report was loaded in the viewer.
    /// </summary>
    public event ReportActionDelegate ReportLoaded;

    /// <summary>
    ///   Occurs when currently loaded report was recalculated.
    /// </summary>
    public event ReportActionDelegate ReportCalculated;

    /// <summary>
    ///   Occurs when report loaded in the viewer is going to be changed.
    /// </summary>
    public event JumpDelegate JumpExecuted;
    #endregion

    /// <summary>
    ///   Exports currently loaded report in the given format.
    /// </summary>
    /// <param name="format">Export format.</param>
    /// <param name="outputData">Exported output.</param>
    /// <returns><c>true</c> if the export was done successfully.</returns>
    public bool ExportReport(ExportFormat format, out string outputData)
    {
      // The output is null for unknown formats, and also when export fails before setting it.
      outputData = null;
      switch (format) {
      case ExportFormat.Xml:
        return ExportReportToXml(ref outputData);
      case ExportFormat.ExcelFormula:
        // Only the Xml case goes through the guard checks; the Excel and HTML cases call the
        // spreadsheet directly and throw NullReferenceException when not logged in.
        return _spreadsheet.ExportReport(ScheduleOutputFormat.ExcelR1C1WithoutMerge, null, out outputData);
      case ExportFormat.ExcelValue:
        return _spreadsheet.ExportReport(ScheduleOutputFormat.ExcelValueWithoutMerge, null, out outputData);
      case ExportFormat.MimeHtml:
        return _spreadsheet.ExportReport(ScheduleOutputFormat.Html, new TaskExportOptions(null) { EmbeddedHtml = true }, out outputData);
      default:
        return false;
      }
    }

    #endregion

    /// <summary>
    ///   Raises the <see cref="ReportViewer.JumpExecuted"/> event.
    /// </summary>
    /// <param name="report">Target report of the jump.</param>
    private void OnReportJump(IReportBase report)
    {
      // Copying the delegate to a local first would close the gap between the null check and the
      // call if a handler unsubscribes from another thread.
      if (JumpExecuted != null) {
        JumpExecuted(this, new JumpEventArgs(report.ID, report.UniqueName));
      }
    }

    /// <summary>
    ///   Raises the <see cref="ReportViewer.ReportLoaded"/> event.
    /// </summary>
    /// <param name="report">GUID of the just loaded report.</param>
    private void OnReportLoaded(IReportBase report)
    {
      if (ReportLoaded != null) {
        ReportLoaded(this, new ReportActionEventArgs(report.ID, report.UniqueName));
      }
    }

    /// <summary>
    ///   Raises the <see cref="ReportViewer.ReportCalculated"/> event.
    /// </summary>
    /// <param name="report">GUID of the report that was recalculated.</param>
    private void OnReportCalculated(IReportBase report)
    {
      if (ReportCalculated != null) {
        ReportCalculated(this, new ReportActionEventArgs(report.ID, report.UniqueName));
      }
    }

    /// <summary>
    ///   Handles LoggedIn event of parent ApplicationStudio
    /// </summary>
    private void studio_LoggedIn(object sender, EventArgs e)
    {
      // Created only once per login; a second LoggedIn keeps the existing instance.
      if (_spreadsheet == null) {
        // create reporting control
        _spreadsheet = new Spreadsheet(this, new EltaNor.ObjectModel.bridaLor.Engine.EngineID(0), studio.Session,
          studio.ScriptManager, new JumpHandler(this));
        // Applies the border inset to the new spreadsheet right away, without waiting for a
        // resize.
        OnSizeChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    ///   Handles LoggedOut event of parent ApplicationStudio
    /// </summary>
    private void studio_LoggedOut(object sender, EventArgs e)
    {
      // Safe to call repeatedly; Dispose depends on this when the studio is already logged out.
      if (_spreadsheet != null) {
        _spreadsheet.Dispose();
        _spreadsheet = null;
      }
    }

    /// <summary>
    ///   Gets the name of loaded report.
    /// </summary>
    internal string ReportName
    {
      get
      {
        if (studio == null || !studio.Connected) {
          return null;
        }
        // Throws when connected but the spreadsheet has not been created.
        if (_spreadsheet.CurrentReport == null) {
          return null;
        }
        return _spreadsheet.CurrentReport.LocalizedName;
      }
    }


    /// <summary>
    ///   Gets the engine identifier used.
    /// </summary>
    internal UInt32 EngineID
    {
      get
      {
        // Valid only while logged in; otherwise _spreadsheet is null.
        return _spreadsheet.Engine.ToUnmanaged();
      }
    }

    #region Internal helper classes
    /// <summary>
    ///   Helper logic for custom report jump events
    /// </summary>
    private class JumpHandler: IJumpHandler
    {
      /// <summary>
      /// This handler is passed to the Spreadsheet and is what routes in-report jumps through the
      /// viewer's events.
      /// </summary>
      private ReportViewer _viewer;

      /// <summary>
      ///   Initializes new instance of <see cref="JumpHandler"/>
      /// </summary>
      public JumpHandler(ReportViewer viewer)
      {
        this._viewer = viewer;
      }

      #region IJumpHandler Members
      /// <summary>
      ///   Handles jump method call
      /// </summary>
      public bool SelectAndLoadReport(IReportBase report)
      {
        // call event
        _viewer.OnReportJump(report);

        // load report client-side
        if (!_viewer._spreadsheet.LoadReport(report, ViewMode.Data)) {
          // Unlike ShowReport, updates are not turned off here because this call already comes
          // from the spreadsheet's jump logic.
          throw new ReportCalcErrorException();
        }

        // call events
        _viewer.OnReportLoaded(report);

        // done
        return true;
      }
      #endregion
    }
    #endregion
  }
}
