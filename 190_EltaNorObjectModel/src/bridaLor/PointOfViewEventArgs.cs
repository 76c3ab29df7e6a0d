/*
 * Declares the exception raised when a named point of view is corrupted, with the name in its
 * message, and the event data that announces an added point of view.
 */
using System;

using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    public class CorruptedPointOfViewException : ApplicationException
    {
        internal CorruptedPointOfViewException(string name) : base(string.Format("Point Of View '{0}' is corrupted and will not work.", name)) { }
    }

    public class PointOfViewEventArgs : AddedEventArgs<IPointOfView>
    {
        internal PointOfViewEventArgs(IPointOfView pov) : base(pov) { }
    }
}
