/*
 * Event arguments whose only data is the settable OlapSettingsPath that handlers receive.
 */
namespace EltaNor.OlapObjectModel
{
    using System;

    public class OlapSettingsChangedEventArgs : EventArgs
    {
        public OlapSettingsPath Path { get; set; }
    }
}
