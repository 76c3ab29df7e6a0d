/*
 * Saves and restores the per-user sort settings of one Windows Forms control in a registry subkey
 * under HKEY_CURRENT_USER, named by the MD5 text of a caller-supplied key. Each instance is bound
 * to one control at construction, and optionally hooks that control so its sort state is written
 * automatically: a ListView on focus loss, a ListViewTree on each column sort. SaveControlState
 * writes a Type value plus, for a sorted ListView, the column and direction. RestoreControlState
 * reads them back and reapplies them. Save, Restore and instance Remove each raise an event
 * afterwards, catch every exception and report failure as false.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using QuaneRaControls;
using AlnoLix;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Die Klasse kann bel. Windows Forms Controls Automatisch beim Schliessen des Dialoges  speichern und diese
    /// beim Start wieder laden. 
    /// Es wird die Registry zum speichern der Controls verwendet. Hierfür wird ein Schlüssel unter den Schlüssel 
    /// HKEY_CURRENT_USER\Software\TORVODEX AG\DecisionWare Common Object Store Administration\Controls erstellt. 
    /// Im Standarteinstellungen werden folgende Properties von folgenden Controls persistent in der Registry gespeichert:
    /// 
    ///     Datentyp System.Windows.Forms.ListView:
    ///     - schreibt bei LostFocus folgende Werte in die Registry, für die zuletzt stattgefundenen Sortierung
    ///     - <Column-ID>
    ///     - <ListView Sorting>
    /// 
    /// Kurzanleitung um Persistenz von Controls zu erreichen
    ///  1) Referenz auf Persist-Assembly erstellen
    ///  1) using AlnoLix.Controls; Namespace für den Dialog mit dem Persist Control einbinden
    ///  2) 
    ///     Dialog Konstruktor erstellen
    ///     private PersistControlState m_UpdateControlState = null;
    ///     private PersistControlState m_RestoreControlState = null;
    ///      
    ///     public Form(string sUniqueControlKey)
    ///     {
    ///         InitializeComponent();
    ///         m_UpdateControlState = new PersistControlState(sUniqueControlKey, listViewObject, true);
    ///         m_RestoreControlState = new PersistControlState(sUniqueControlKey, listViewObject, false);
    ///         m_RestoreControlState.RestoreControlState();
    ///     }
    /// 
    ///     3) OnClosing kann bspw. so implementiert werden
    ///     private void OnClosing(object sender, System.ComponentModel.CancelEventArgs args)
    ///     {
    ///         if (m_UpdateControlState != null)
    ///         {
    ///             m_UpdateControlState.SaveControlState();
    ///         }	
    ///     }
    /// </summary>
    public class PersistControlState : System.ComponentModel.Component
    {
        /// <summary>
        /// Definiert Eventhandler zur Behandlung vom Wiederherstellen von Controldaten 
        /// </summary>
        public delegate void ControlState(object sender, PersistEventArgs e);

        /// <summary>
        /// Definiert EventArgs zur Behandlung vom Persistieren von Controldaten
        /// </summary>
        public class PersistEventArgs : EventArgs
        {
            /// <summary>
            /// Only one of these two fields is set, depending on which constructor is used, and the
            /// other stays null.
            /// </summary>
            private RegistryKey m_RegistryKey;
            private string m_UniqueControlKey;

            /// <summary>
            /// Used by save and restore. Handlers get the open subkey and may read or write further
            /// values in it only while the event runs, because the raising method disposes the key
            /// when it leaves its using block.
            /// </summary>
            public PersistEventArgs(RegistryKey registryKey)
            {
                m_RegistryKey = registryKey;
            }

            /// <summary>
            /// Used by the instance RemoveControlState, which passes the complete registry path of
            /// the deleted key here, not just the hashed control key.
            /// </summary>
            public PersistEventArgs(string sUniqueControlKey)
            {
                m_UniqueControlKey = sUniqueControlKey;
            }

            public RegistryKey RegistryKey
            {
                get
                {
                    return m_RegistryKey;
                }
            }

            public string UniqueControlKey
            {
                get
                {
                    return m_UniqueControlKey;
                }
            }
        }

        /// <summary>
        /// Each event fires only after the built-in work has succeeded. An exception thrown by a
        /// handler is caught by the raising method, which then returns false.
        /// </summary>
        public event ControlState RestoreStateEvent;
        public event ControlState SaveStateEvent;
        public event ControlState DeleteStateEvent;

        #region Privater Member
        private const string Const_RegistryPath = "Software\\TORVODEX AG\\DecisionWare Common Object Store Administration\\Controls";

        private Control m_ControlObject = null;

        /// <summary>
        /// This field is static, so a RegistryPath set through any instance applies to all
        /// instances and to the static RemoveControlState. Every construction resets it to
        /// Const_RegistryPath, because both constructors run the default one.
        /// </summary>
        private static string m_regPath = Const_RegistryPath;
        /// <summary>
        /// Holds the MD5 result of the caller's key, never the key itself, and this value names the
        /// subkey.
        /// </summary>
        private string m_UniqueControlKey = null;
        #endregion

        #region C'Tor
        public PersistControlState()
            : base()
        {
            RegistryPath = Const_RegistryPath;
        }

        public PersistControlState(string sUniqueControlKey, Control oControl, bool bRegisterEvents)
            : this()
        {
            // Hashing goes through DWCryptography, so construction throws if the cryptography type
            // is unavailable.
            m_UniqueControlKey = DWCryptography.GetMD5(sUniqueControlKey);
            m_ControlObject = oControl;
            // oControl must not be null, because its runtime type is read immediately. Types are
            // compared exactly, so a subclass of ListView, TextBox, CheckBox or ListViewTree
            // matches no branch. With bRegisterEvents false, no handler is attached for any type.
            InitByControlType(bRegisterEvents);
        }
        #endregion

        #region Public Properties
        public Control ControlObject
        {
            get
            {
                return m_ControlObject;
            }
        }

        public string UniqueControlKey
        {
            get
            {
                return m_UniqueControlKey;
            }

            set
            {
                // Setting stores the hash of the value, so assigning the getter's result back
                // hashes it a second time and points to a different subkey.
                m_UniqueControlKey = DWCryptography.GetMD5(value);
            }
        }

        public string RegistryPath
        {
            get
            {
                return m_regPath;
            }

            set
            {
                m_regPath = value;
            }
        }
        #endregion

        #region Private Operations
        /// <summary>
        /// Generiert pfad für registry key
        /// </summary>
        /// <returns></returns>
        private string CompleteRegistryPath()
        {
            string m_registryKeyPath = string.Empty;
            // For example, with the default path and a hashed key H, the result is the Controls
            // path followed by a backslash and H. All callers open it relative to
            // HKEY_CURRENT_USER.
            m_registryKeyPath = m_regPath + "\\" + m_UniqueControlKey;
            return m_registryKeyPath;
        }

        /// <summary>
        /// Inititiale Registrierung der Controls in Abhängigkeit vom Controltype
        /// </summary>
        /// <param name="blnRegisterEvents"></param>
        private void InitByControlType(bool blnRegisterEvents)
        {
            // register control state functions sortable controls
            if (ControlObject.GetType() == typeof(System.Windows.Forms.ListView))
            {
                if (blnRegisterEvents)
                {
                    ListView widget = ControlObject as ListView;
                    // Saves the sort state whenever the list loses focus, so a later
                    // RestoreControlState sees the last sort the user chose.
                    widget.LostFocus += new EventHandler(OnLostFocus_ListView);
                    return;
                }
            }
            else if (ControlObject.GetType() == typeof(System.Windows.Forms.TextBox))
            {
                if (blnRegisterEvents)
                {
                    // TextBox and CheckBox get no handler, so their Type value is written only by
                    // an explicit SaveControlState call.
                    return;
                }
            }
            else if (ControlObject.GetType() == typeof(System.Windows.Forms.CheckBox))
            {
                if (blnRegisterEvents)
                {
                    return;
                }
            }
            else if (ControlObject.GetType() == typeof(QuaneRaControls.ListViewTree))
            {
                if (blnRegisterEvents)
                {
                    ListViewTree widget = ControlObject as ListViewTree;
                    // For ListViewTree, the sort state is written from the event arguments at each
                    // column sort instead of on focus loss.
                    widget.ColumnSorted += new EventHandler<ListControlBoxSortEventArgs>(
                        OnColumnSorted_ListViewTree);
                }
            }
        }

        #endregion

        #region Persist State Operations
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool SaveControlState()
        {
            bool bOperationResult = true;

            // save control sort state of controls to registry
            try
            {
                // CreateSubKey opens the subkey for writing, and on the first save it creates the
                // subkey and any missing parent keys.
                using (RegistryKey registry = Registry.CurrentUser.CreateSubKey(CompleteRegistryPath()))
                {
                    // save sort state for ListView controls
                    if (ControlObject.GetType() == typeof(System.Windows.Forms.ListView))
                    {
                        ListView widget = ControlObject as ListView;

                        // When the ListView has no sorter, only the empty key is created and no
                        // Type value is written.
                        if (widget.ListViewItemSorter != null)
                        {
                            // A sorter of any other type yields null here. The SetValue calls
                            // below then throw, the exception is caught, and the method returns
                            // false.
                            ListViewItemSorter sorter = widget.ListViewItemSorter as ListViewItemSorter;

                            registry.SetValue("Type", "System.Windows.Forms.ListView");
                            // The int column is stored as a DWORD, and the bool direction is
                            // stored as the string "True" or "False". This is the same text the
                            // ListViewTree handler writes, and Convert.ToBoolean reads both back.
                            registry.SetValue("SortColumn", sorter.ColumnIndex);
                            registry.SetValue("SortAscending", sorter.SortAscending);
                        }
                    }
                    else if (ControlObject.GetType() == typeof(System.Windows.Forms.TextBox))
                    {
                        // For TextBox, CheckBox and ListViewTree, this method records only the
                        // control type. The ListViewTree sort values come from
                        // OnColumnSorted_ListViewTree.
                        registry.SetValue("Type", "System.Windows.Forms.TextBox");
                    }
                    else if (ControlObject.GetType() == typeof(System.Windows.Forms.CheckBox))
                    {
                        registry.SetValue("Type", "System.Windows.Forms.CheckBox");
                    }
                    else if (ControlObject.GetType() == typeof(QuaneRaControls.ListViewTree))
                    {
                        registry.SetValue("Type", "QuaneRaControls.ListViewTree");
                    }

                    // event fire
                    if (SaveStateEvent != null)
                    {
                        // Handlers receive the key while it is still open, after the built-in
                        // values have been written, and can add their own values.
                        PersistEventArgs args = new PersistEventArgs(registry);
                        SaveStateEvent(this, args);
                    }
                }
            }
            catch (Exception)
            {
                bOperationResult = false;
            }

            return bOperationResult;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool RestoreControlState()
        {
            bool bOperationResult = true;
            // These defaults apply when a value is absent: column -1 and ascending.
            int iSortColumn = -1;
            bool bSortAscending = true;

            // restore sort state of controls
            try
            {
                // OpenSubKey opens the key read-only and returns null if nothing has been saved
                // yet. In that case the method returns true without touching the control or
                // raising the event.
                using (RegistryKey registry = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(CompleteRegistryPath()))
                {
                    if (registry != null)
                    {
                        // restore sort state for ListView controls
                        if (ControlObject.GetType() == typeof(System.Windows.Forms.ListView))
                        {
                            ListView widget = ControlObject as ListView;

                            // Stored values are applied only to an existing sorter, and a ListView
                            // without one is left unchanged.
                            if (widget.ListViewItemSorter != null)
                            {
                                ListViewItemSorter sorter = widget.ListViewItemSorter as ListViewItemSorter;

                                // The cast needs a DWORD value, as SaveControlState writes it. For
                                // example, a stored 2 with "False" sets column 2 descending and
                                // then re-sorts.
                                iSortColumn = (int)registry.GetValue("SortColumn", -1);
                                bSortAscending = Convert.ToBoolean(registry.GetValue("SortAscending", true));

                                sorter.ColumnIndex = iSortColumn;
                                sorter.SortAscending = bSortAscending;
                                // Sort is needed because changing the sorter's fields does not
                                // reorder the items on its own.
                                widget.Sort();
                            }
                        }
                        else if (ControlObject.GetType() == typeof(System.Windows.Forms.TextBox))
                        {
                        }
                        else if (ControlObject.GetType() == typeof(System.Windows.Forms.CheckBox))
                        {
                        }
                        else if (ControlObject.GetType() == typeof(QuaneRaControls.ListViewTree))
                        {
                            // A missing SortColumn defaults to 0 here, not -1 as for ListView.
                            // UsedDocument must be a ListDocBox, otherwise the cast below throws
                            // and the method returns false.
                            ListViewTree widget = ControlObject as ListViewTree;

                            // Reads the text written by OnColumnSorted_ListViewTree, and a missing
                            // value counts as ascending.
                            if (Convert.ToBoolean(registry.GetValue("SortAscending", true)))
                            {
                                widget.UsedDocument.SortingOrder = QuaneRaControls.SortOrder.Ascending;
                            }
                            else
                            {
                                widget.UsedDocument.SortingOrder = QuaneRaControls.SortOrder.Descending;
                            }

                            // SortColumnID auf InternalId gesetzt!
                            ((ListDocBox)(widget.UsedDocument)).SortColumnID =
                                (int)registry.GetValue("SortColumn", 0);
                        }

                        // event fire
                        if (RestoreStateEvent != null)
                        {
                            PersistEventArgs args = new PersistEventArgs(registry);
                            RestoreStateEvent(this, args);
                        }
                    }
                }
            }
            catch (Exception)
            {
                bOperationResult = false;
            }

            return bOperationResult;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sUniqueControlName"></param>
        /// <returns></returns>
        public static bool RemoveControlState(string sUniqueControlName)
        {
            bool bOperationResult = true;

            // delete registry entries
            try
            {
                // The name is appended as given, without GetMD5, so callers must pass the stored
                // subkey name, such as an instance's UniqueControlKey. DeleteSubKey throws if the
                // key is missing or still has subkeys, and both cases return false.
                Registry.CurrentUser.DeleteSubKey(m_regPath + "\\" + sUniqueControlName);
            }
            catch (Exception)
            {
                bOperationResult = false;
            }

            return bOperationResult;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool RemoveControlState()
        {
            bool bOperationResult = true;

            // delete registry entries
            try
            {
                // A missing key throws, so a second call returns false and raises no event.
                Registry.CurrentUser.DeleteSubKey(CompleteRegistryPath());

                // event fire
                if (DeleteStateEvent != null)
                {
                    PersistEventArgs args = new PersistEventArgs(CompleteRegistryPath());
                    DeleteStateEvent(this, args);
                }
            }
            catch (Exception)
            {
                bOperationResult = false;
            }

            return bOperationResult;
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLostFocus_ListView(object sender, EventArgs e)
        {
            try
            {
                // The return value is ignored, so a failed save on focus loss stays silent.
                SaveControlState();
            }
            catch (Exception)
            {
            }
        }

        private void OnColumnSorted_ListViewTree(object sender, ListControlBoxSortEventArgs arg)
        {
            try
            {
                // This column ID is what RestoreControlState later writes back into SortColumnID.
                int iSortColumn = arg.CurrentColumnID;
                string sortAsc = "True";
                if (arg.SortingOrder != QuaneRaControls.SortOrder.Ascending)
                {
                    sortAsc = "False";
                }

                // Writes immediately on every column sort. Exceptions are swallowed, so a registry
                // failure does not disturb the sort itself.
                using (RegistryKey registry = Registry.CurrentUser.CreateSubKey(CompleteRegistryPath()))
                {
                    registry.SetValue("Type", "QuaneRaControls.ListViewTree");
                    registry.SetValue("SortColumn", iSortColumn);
                    registry.SetValue("SortAscending", sortAsc);
                }
            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
