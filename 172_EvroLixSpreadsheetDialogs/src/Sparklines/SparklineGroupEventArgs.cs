/*
 * Event arguments that carry a sparkline group. Unlike the other argument classes, handlers can
 * replace the group through the setter.
 */
using System;

namespace EvroLix.SpreadsheetDialogs.Sparklines
{
    public class SparklineGroupEventArgs : EventArgs
    {
        private EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup sparklineGroup;
        public SparklineGroupEventArgs(EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup sparklineGroup)
        {
            this.sparklineGroup = sparklineGroup;
        }

        /// <summary>
        /// Returns the sparkline group
        /// </summary>
        public EvroLix.SpreadsheetDialogs.Sparklines.Model.SparklineGroup SparklineGroup
        {
            get { return this.sparklineGroup;}
            // Lets a handler swap in a different group, which the code that raised the event can
            // read back.
            set { this.sparklineGroup = value; }
        }
    }
}
