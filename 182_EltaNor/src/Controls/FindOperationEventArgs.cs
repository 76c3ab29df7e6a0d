using System;

namespace EltaNor.Controls
{
    /// <summary>
    /// The search operation the search bar requests.
    /// </summary>
    public class FindOperationEventArgs : EventArgs
    {
        private readonly FindOperation _operation;

        public FindOperation Operation
        {
            get { return _operation; }
        }

        public FindOperationEventArgs(FindOperation operation)
        {
            _operation = operation;
        }
    }
}
