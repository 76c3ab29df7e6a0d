using System;

namespace EltaNor.Panes.DatabasePane.BridaLor
{
    /// <summary>
    /// Asks the host to open the settings window on the page of the given settings control.
    /// </summary>
    public class EditSettingsEventArgs : EventArgs
    {
        public Type ControlType { get; set; }
    }
}
