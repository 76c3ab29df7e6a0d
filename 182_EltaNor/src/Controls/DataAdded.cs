using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// Represents the method that handles the event raised when data was added.
    /// </summary>
    public delegate void DataAdded(object sender, EventArgs e);

}
