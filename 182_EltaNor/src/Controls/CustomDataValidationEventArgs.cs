/*
 * Event arguments for validating a custom data collection. The handler sets Valid and, if it
 * wants, ErrorMessage, and the raiser reads them back after the event.
 */
namespace EltaNor.Controls
{
    using System;

    public class CustomDataValidationEventArgs : EventArgs
    {
        private readonly ICustomDataCollection _customDataCollection;

        /// <summary>
        /// Stays null unless a handler sets it.
        /// </summary>
        private string _errorMessage;

        /// <summary>
        /// Starts as true, so the collection counts as valid when no handler sets Valid to false.
        /// </summary>
        private bool _valid = true;

        public CustomDataValidationEventArgs(ICustomDataCollection customDataCollection)
        {
            _customDataCollection = customDataCollection;
        }

        public ICustomDataCollection CustomDataCollection
        {
            get
            {
                return _customDataCollection;
            }
        }

        /// <summary>
        /// must be set by the bound event
        /// </summary>
        public bool Valid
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

        /// <summary>
        /// optional
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
            }
        }
    }
}
