using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AxEvroLix.InteropPOV;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EvroLix.Utilities;
using EvroLix.Panes.Resources;
using EvroLix.Application;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// Base implementation of a Point of View GUI component.
    /// </summary>
    /// <remarks>
    /// The point of view component is a GUI component that provide means to specify default selections
    /// over lists. Due to the complex nature of the component, and its close binding to the onVision layout, 
    /// and Olap cube implementations via COM, the persistent layout of the object is to be considered to be
    /// implemented at the UI level of the application.
    /// </remarks>
    internal class PointOfViewBase : Control
    {
        /// <summary>
        /// Creates a new instance bound to the given spreadsheet.
        /// </summary>
        public PointOfViewBase(Spreadsheet adapt)
        {
            // The spreadsheet must be set before Init, which reads it to decide whether to bind
            // the OLAP object.
            spreadsheet = adapt;
            session = spreadsheet.Session;
            Init();
        }

        /// <summary>
        /// Creates a new instance bound to the given session.
        /// </summary>
        public PointOfViewBase(OVSession ovSession)
        {
            // No spreadsheet here, so Init skips the OLAP binding.
            session = ovSession;
            Init();
        }

        /// <summary>
        /// Initializes the POV control associated with the report or definition.
        /// </summary>
        /// <remarks>
        /// This method creates the native POV objects and controls and configures them.
        /// This method should be called only once.
        /// </remarks>
        private void Init()
        {
            // The ActiveX wrapper is initialised and its window created before it is parented and
            // before any methods are called on it.
            pov = new AxPointOfViewControl();
            ((System.ComponentModel.ISupportInitialize)(this.pov)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pov)).EndInit();

            CreateControl();
            pov.Parent = this;
            pov.Dock = DockStyle.Fill;
            this.Controls.Add(pov);

            // 1st step allows the usage of olap queries in PointOfView
            pov.SetSession(session.Application.Callbacks.Native.GetNativeSession().ToInt32());

            // The spreadsheet's OLAP COM object is released right after being handed over; on this
            // path the POV control is left holding the reference.
            object olap;
            if (spreadsheet != null)
            {
                olap = spreadsheet.Olap;
                try
                {
                    pov.AdaptOlap = olap;
                }
                finally
                {
                    // Runs even when the assignment throws, so the local COM reference is always
                    // released.
                    Marshal.ReleaseComObject(olap);
                }
            }
        }

        #region Base implementation

        /// <summary>
        /// Releases all resources used by this <see cref="PointOfViewBase"/> instance.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Templates and data points are removed before the native control is disposed,
                // while it can still take calls.
                pov.DeleteAll();
                pov.RemoveDataPoints();
                pov.Dispose();
                pov = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Gets a pointer to the actual native OLE control.
        /// </summary>
        public object Control
        {
            get { return pov.GetOcx(); }
        }

        /// <summary>
        /// Gets the ideal height for the POV control for the given width.
        /// </summary>
        /// <remarks>This functionality is used when the visibility of the POV changes.</remarks>
        public int GetHeight(ViewMode mode, int width)
        {
            return pov.CalculateHeight(width, (int)mode);
        }

        /// <summary>
        /// Loads the POV from the specified folder (point of view editor).
        /// </summary>
        public virtual bool Load(IFolder folder)
        {
            // Updates are turned off while the layout is rebuilt, so the spreadsheet is not
            // refreshed for each intermediate change.
            var result = true;
            var state = AllowUpdate;
            AllowUpdate = false;

            try
            {
                pov.DeleteAll();
                pov.RemoveDataPoints();

                // Only a public root folder has a layout to load; any other folder leaves the POV
                // empty and still counts as success.
                if (folder.IsRootFolder && folder.Type == FolderType.Public)
                    result = pov.Load(folder.ID.ToString());
            }
            catch (CorruptedPointOfViewException)
            {
                result = false;
            }
            finally
            {
                // The previous update state is restored even on a corrupt layout or any other
                // exception.
                AllowUpdate = state;
            }

            // A corrupt layout is reported here once, after updates are restored.
            if (result == false)
                session.Application.Context.Messages.Error(Strings.Error_LoadPovLayout, folder.LocalizedName);
            return result;
        }

        /// <summary>
        /// Loads the POV from the specified base object (point of view definition or report).
        /// </summary>
        public virtual bool Load(IReportBase report)
        {
            // Every failure path ends at the generic Error_ShowPov message; list or layout errors
            // are stacked first, so the user sees both.
            try
            {
                var result = true;
                pov.DeleteAll();
                pov.RemoveDataPoints();

                // Add user editable POV.
                if (report != null && report.Type == ReportType.User && report.Parent.IsBuiltIn == false)
                {
                    // Load the user POV
                    var layouts = report.Parent.RootFolder;
                    // A failed layout load returns straight away and skips the generic message
                    // further down.
                    if (pov.Load(layouts.ID.ToString()) == false)
                    {
                        session.Application.Context.Messages.Stack.Add(Strings.Error_LoadPovLayout, layouts.LocalizedName);
                        return false;
                    }

                    string selection;
                    var dataPoints = pov.DataPoints(null);
                    // Templates are added in position order, so that order sets the order shown in
                    // the POV.
                    foreach (var userPOV in ((IReport)report).PointOfViews.SortedByPosition)
                    {
                        // Verify if the Point Of View is being used over a list
                        if (userPOV.List == null)
                        {
                            session.Application.Context.Messages.Stack.Add(Strings.Error_PovListNotFound, userPOV.UniqueName);
                            result = false;
                            // A POV whose list is missing is skipped so the rest still load, but
                            // the whole load is reported as failed.
                            continue;
                        }

                        // Selection
                        switch (userPOV.SelectionMode)
                        {
                            case POVSelectionMode.Current:
                                selection = userPOV.Selection;
                                break;
                            case POVSelectionMode.Global:
                                selection = session.Application.Callbacks.Calculations.GetGlobalListSelection(userPOV.List);
                                break;
                            case POVSelectionMode.All:
                                selection = string.Empty;
                                break;
                            default:
                                selection = string.Empty;
                                break;
                        }

                        // A hidden Global POV gets no template but writes the global selection
                        // back; hidden Current or All POVs have no effect.
                        if (userPOV.Visible)
                        {
                            dataPoints.AddTemplate(
                                userPOV.UniqueName, 
                                userPOV.LocalizedName,
                                userPOV.List.UniqueName,
                                selection,
                                true,
                                userPOV.ContextObject.ID.ToString(),
                                (int)userPOV.Format,
                                userPOV.List.ID.ToString());
                        }
                        else if (userPOV.SelectionMode == POVSelectionMode.Global)
                            session.Application.Callbacks.Calculations.SetGlobalListSelection(userPOV.List, selection);
                    }
                }

                // A non-user or built-in report shows an empty POV and counts as success.
                if (result)
                    return true;
            }
            catch (CorruptedPointOfViewException)
            { }
            session.Application.Context.Messages.Stack.Add(Strings.Error_ShowPov);
            return false;
        }

        /// <summary>
        /// Gets or sets the flag that allows the POV to execute refresh events over the spreadsheet.
        /// </summary>
        public bool AllowUpdate
        {
            // Reads and writes the native control directly; setting it is skipped when the value
            // is unchanged.
            get
            {
                return pov.UpdateControl;
            }
            set
            {
                if (pov.UpdateControl != value)
                    pov.UpdateControl = value;
            }
        }

        /// <summary>
        /// Clears the POV by removing all templates.
        /// </summary>
        public void Clear()
        {
            var state = AllowUpdate;
            AllowUpdate = false;
            try
            {
                pov.DeleteAll();
                pov.RemoveDataPoints();
            }
            catch (CorruptedPointOfViewException)
            { }
            finally
            {
                AllowUpdate = state;
            }
        }

        /// <summary>
        /// The control editor.
        /// </summary>
        protected OVSession session;

        /// <summary>
        /// The spreadsheet to associate.
        /// </summary>
        protected Spreadsheet spreadsheet;

        /// <summary>
        /// The native POV control.
        /// </summary>
        protected AxPointOfViewControl pov;
    }
}
