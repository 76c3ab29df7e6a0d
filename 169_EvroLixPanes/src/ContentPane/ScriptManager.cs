using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EvroLix.InteropScripting;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// Fixed engine identifiers shared by every caller that talks to the scripting engine; each
    /// value selects a separate engine instance, so two features must not reuse the same ID.
    /// </summary>
    public class Spreadsheets
    {
        /// <summary>
        /// The engine for the standard spreadsheet instance.
        /// </summary>
        public static EltaNor.ObjectModel.bridaLor.Engine.EngineID StandardEngineID = new EltaNor.ObjectModel.bridaLor.Engine.EngineID(0);

        /// <summary>
        /// The engine associated to action scripts.
        /// </summary>
        public static EltaNor.ObjectModel.bridaLor.Engine.EngineID ActionsEngineID = new EltaNor.ObjectModel.bridaLor.Engine.EngineID(2);

        /// <summary>
        /// The engine associated to service layer.
        /// </summary>
        public static EltaNor.ObjectModel.bridaLor.Engine.EngineID ServiceEngineID = new EltaNor.ObjectModel.bridaLor.Engine.EngineID(5);

        /// <summary>
        /// The engine associated to task execution.
        /// </summary>
        public static EltaNor.ObjectModel.bridaLor.Engine.EngineID TaskExecutionEngineID = new EltaNor.ObjectModel.bridaLor.Engine.EngineID(10);

        /// <summary>
        /// The engine associated to export.
        /// </summary>
        public static EltaNor.ObjectModel.bridaLor.Engine.EngineID ExportEngineID = new EltaNor.ObjectModel.bridaLor.Engine.EngineID(11);
    }
    /// <summary>
    /// Encapsulates spreadsheet scripting-related functionality.
    /// </summary>
    /// <remarks>
    /// This class is essentially a wrapper over the ScriptManager interops. For the time being this class
    /// has been encapsulated in the Pane namespace, but may be moved to its own namespace when other components
    /// may require communication with the engine.
    /// </remarks>
    public class ScriptManager
    {/// <summary>
     /// Represents the available object registering modes.
     /// </summary>
        private enum RegisteredObject
        {
            /// <summary>
            /// No object type.
            /// </summary>
            Adapt,

            /// <summary>
            /// Any partial form of pov.
            /// </summary>
            PovControl
        }

        /// <summary>
        /// Represents the available notification messages.
        /// </summary>
        private enum NotifyMessage
        {
            /// <summary>
            /// Save initiated.
            /// </summary>
            SaveStart,

            /// <summary>
            /// Save completed.
            /// </summary>
            SaveEnd,

            /// <summary>
            /// Select checkbutton to modify check status.
            /// </summary>
            CheckStatusChanged,

            /// <summary>
            /// On Logout or Login.
            /// </summary>
            Logout,

            /// <summary>
            /// Executing on close.
            /// </summary>
            AppClosing
        }

        /// <summary>
        /// Represents the available scripting modes.
        /// </summary>
        private enum ScriptMode
        {
            /// <summary>
            /// In report view.
            /// </summary>
            ReportView,

            /// <summary>
            /// In definition view.
            /// </summary>
            DefinitionView,

            /// <summary>
            /// In quickview mode.
            /// </summary>
            QuickView,

            /// <summary>
            /// No mode selected.
            /// </summary>
            None
        }

        // The script manager.
        private IScriptManager _manager;

        // The spreadsheet to register.
        private List<Spreadsheet> _pendingRegistrations;

        /// <summary>
        /// Creates a new instance of the <see cref="ScriptManager"/> type.
        /// </summary>
        public ScriptManager()
        {
            // Holds spreadsheets registered before a manager is attached; Attach replays them in
            // order and then empties the list.
            _pendingRegistrations = new List<Spreadsheet>();
        }

        /// <summary>
        /// Initializes the script manager.
        /// </summary>
        /// <param name="pUnknown">Unmanaged pointer to the interface to use as the scripting manager.</param>
        /// <remarks>This method should be called only once.</remarks>
        /// <param name="povControl">The POV that is to be used by default when calculating.</param>
        public void Init(IntPtr pUnknown, object povControl)
        {
            // Attach must run first, because it sets _manager and flushes pending registrations
            // before the POV control is registered.
            Attach(pUnknown);
            // The POV control is registered only on the standard engine, so scripts running on
            // other engine IDs do not get this default POV.
            _manager.RegisterObject(Spreadsheets.StandardEngineID.ToUnmanaged(), (short)RegisteredObject.PovControl, povControl);
        }

        /// <summary>
        /// Attaches a scripting manager.
        /// </summary>
        public void Attach(IntPtr pUnknown)
        {
            // The "as" cast yields null if the pointer does not expose IScriptManager, and the
            // RegisterSpreadsheet calls that follow would then fail.
            _manager = Marshal.GetTypedObjectForIUnknown(pUnknown, typeof(IScriptManager)) as IScriptManager;
            foreach (Spreadsheet spreadsheet in _pendingRegistrations)
            {
                // _manager is already set at this point, so each call registers directly instead
                // of adding back to the list being enumerated.
                RegisterSpreadsheet(spreadsheet);
            }
            // Cleared only after the loop, because changing a List while a foreach walks it
            // throws.
            _pendingRegistrations.Clear();
        }


        /// <summary>
        /// Detaches from the manager, releasing any references.
        /// </summary>
        public void Detach()
        {
            // Detach leaves _pendingRegistrations untouched, so spreadsheets registered after this
            // call are queued until the next Attach.
            Marshal.ReleaseComObject(_manager);
            _manager = null;
        }

        /// <summary>
        /// Releases the resources of the manager.
        /// </summary>
        public void Dispose()
        {
            // Registering null unbinds the POV control before the engine restarts, so the
            // restarted engine holds no reference to a control that is being torn down.
            _manager.RegisterObject(Spreadsheets.StandardEngineID.ToUnmanaged(), (short)RegisteredObject.PovControl, null);
            _manager.Restart();
            Marshal.ReleaseComObject(_manager);
            _manager = null;
        }

        /// <summary>
        /// Registers the specified spreadsheet in the engine.
        /// </summary>
        /// <remarks>Registering the spreadsheet allows it to receive interop events from the Action scripts.</remarks>
        [CLSCompliant(false)]
        public void RegisterSpreadsheet(Spreadsheet spreadsheet)
        {
            // Registrations made before Attach are queued instead of failing, because the engine
            // may be created later than the spreadsheets.
            if (_manager == null)
            {
                _pendingRegistrations.Add(spreadsheet);
                return;
            }
            // Spreadsheets are registered under their own engine ID, not the standard one.
            _manager.RegisterObject(spreadsheet.Engine.ToUnmanaged(), (short)RegisteredObject.Adapt, spreadsheet.Control);
        }


        /// <summary>
        /// Removes the specified spreadsheet from the engine.
        /// </summary>
        [CLSCompliant(false)]
        public void UnregisterSpreadsheet(Spreadsheet spreadsheet)
        {
            // With no manager, removing the spreadsheet from the queue keeps Attach from
            // registering a spreadsheet that is already gone; removing one that is not queued does
            // nothing.
            if (_manager == null)
            {
                _pendingRegistrations.Remove(spreadsheet);
                return;
            }
            // Registering null under the spreadsheet's engine ID is what unregisters it.
            _manager.RegisterObject(spreadsheet.Engine.ToUnmanaged(), (short)RegisteredObject.Adapt, null);
        }

        /// <summary>
        /// Sets the selection on the static scripting engine.
        /// </summary>
        /// <remarks>This essentially executes the on set selection script, and compiles the scripts if needed.</remarks>
        public void SetSelection()
        {
            // Unlike Deselect, this has no null check and needs an attached manager.
            _manager.OnSelectionChange(Spreadsheets.StandardEngineID.ToUnmanaged(), (short)ScriptMode.None);
        }

        /// <summary>
        /// Maps the public ViewMode to the engine's own ScriptMode codes; any other mode sends no
        /// notification.
        /// </summary>
        public void SetSelection(EngineID engine, ViewMode mode)
        {
            switch (mode)
            {
                case ViewMode.ReportView:
                    _manager.OnSelectionChange(engine.ToUnmanaged(), (short)ScriptMode.ReportView);
                    break;
                case ViewMode.QuickView:
                    _manager.OnSelectionChange(engine.ToUnmanaged(), (short)ScriptMode.QuickView);
                    break;
                case ViewMode.DefinitionView:
                    _manager.OnSelectionChange(engine.ToUnmanaged(), (short)ScriptMode.DefinitionView);
                    break;
            }
        }

        /// <summary>
        /// Deselect does nothing when no manager is attached, so it can run during teardown after
        /// Detach or Dispose.
        /// </summary>
        public void Deselect(EngineID engine)
        {
            if (_manager != null)
            {
                _manager.OnSelectionChange(engine.ToUnmanaged(), (short)ScriptMode.None);
            }
        }

        /// <summary>
        /// Represents the available script types.
        /// </summary>
        /// <remarks>This enumeration may be used in bit-wise operations.</remarks>
        [Flags]
        public enum ScriptType
        {
            /// <summary>
            /// No script file selected.
            /// </summary>
            None = 0x01,

            /// <summary>
            /// The definition local scripts.
            /// </summary>
            LocalDefinition = 0x02,
            /// <summary>
            /// The report local scripts.
            /// </summary>
            LocalReport = 0x04,

            /// <summary>
            /// The application scripts.
            /// </summary>
            Application = 0x08,

            /// <summary>
            /// The user scripts.
            /// </summary>
            User = 0x10,

            /// <summary>
            /// The current context scripts.
            /// </summary>
            Current = 0x20,

    // Scope combinations.

            /// <summary>
            /// All local scripts.
            /// </summary>
            Local = LocalDefinition | LocalReport,

            /// <summary>
            /// All global scripts.
            /// </summary>
            Global = Application | User,

            /// <summary>
            /// All scripts.
            /// </summary>
            All = LocalDefinition | LocalReport | Application | User | Current
        }

        /// <summary>
        /// ScriptType is passed as a bit mask, so Local (0x02|0x04 = 0x06) checks both local script
        /// sets in one call.
        /// </summary>
        public bool HasScriptChanges(ScriptType script)
        {
            return _manager.IsScriptDirty(Spreadsheets.StandardEngineID.ToUnmanaged(), (uint)script);
        }

        /// <summary>
        /// Saves only the script sets whose flags are in the mask, always on the standard engine.
        /// </summary>
        public bool SaveScripts(ScriptType script)
        {
            return _manager.SaveScript(Spreadsheets.StandardEngineID.ToUnmanaged(), (uint)script);
        }

        /// <summary>
        /// Marks the selected script sets clean without saving them.
        /// </summary>
        public void CancelScriptChanges(ScriptType script)
        {
            _manager.SetScriptClean(Spreadsheets.StandardEngineID.ToUnmanaged(), (uint)script);
        }

        /// <summary>
        /// Sends the before save notification.
        /// </summary>
        public void BeforeSave()
        {
            // BeforeSave and AfterSave should be sent as a pair around a save, so scripts see the
            // start and the end of it.
            _manager.SendNotify(Spreadsheets.StandardEngineID.ToUnmanaged(), (short)NotifyMessage.SaveStart, null);
        }

        /// <summary>
        /// Sends the after save notification.
        /// </summary>
        public void AfterSave()
        {
            _manager.SendNotify(Spreadsheets.StandardEngineID.ToUnmanaged(), (short)NotifyMessage.SaveEnd, null);
        }
    }
}
