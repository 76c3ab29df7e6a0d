/*
 * Carries an integer command code as event data; any handler can change it after construction.
 */
using System;

namespace QuaneRa.Designers.Bis
{
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(int command)
        {
            Command = command;
        }

        #region Properties
        public int Command { get; set; }
        #endregion
    }
}
