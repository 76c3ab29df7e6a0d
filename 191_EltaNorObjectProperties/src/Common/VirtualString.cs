/*
 * Holds a display string that prefers a localizable value when one is attached, falling back to a
 * plain stored string.
 */
using System;

namespace EltaNor.ObjectProperties.Common
{
    public class VirtualString
    {
        public event EventHandler<EventArgs> LocalizableValueNeeded;
        private string _simpleValue;

        public QuateTo.ObjectModel.IString LocalizableValue
        {
            get;
            set;
        }

        public string SimpleValue
        {
            get
            {
                // Once a localizable value is attached, its localized text hides whatever was
                // stored through the setter.
                if (LocalizableValue != null)
                    return LocalizableValue.LocalizedText;
                return _simpleValue;
            }
            set
            {
                _simpleValue = value;
            }
        }

        /// <summary>
        /// Raises LocalizableValueNeeded so a handler can attach LocalizableValue; with no
        /// subscribers nothing happens.
        /// </summary>
        public void EnsureLocalizableValue()
        {
            if (LocalizableValueNeeded != null)
                LocalizableValueNeeded(this, EventArgs.Empty);
        }

        public bool ValueCanBeEmpty
        {
            get;
            set;
        }
    }
}
