namespace EvroLix.SpreadsheetDialogs.Common
{
    using System;

    /// <summary>
    /// Represents a class AreaEventArgs. 
    /// </summary>
    public class AreaEventArgs : EventArgs
    {
        private string _area;

        private bool _valid;

        /// <summary>
        /// Represents a constructor for AreaEventArgs.
        /// </summary>
        /// <param name="area">Argument to get the area.</param>
        public AreaEventArgs(string area)
        {
            // A null area becomes an empty string, so handlers never get null from Area.
            _area = area ?? string.Empty;
            // Starts valid; handlers set IsValid to false to reject the chosen area.
            _valid = true;
        }

        /// <summary>
        /// Represents Area property.
        /// </summary>
        public string Area
        {
            get
            {
                return _area;
            }
        }

        /// <summary>
        /// Represents IsValid property.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return _valid;
            }

            set
            {
                _valid = value;
            }
        }
    }
}
