/*
 * Wraps an enum value and its display text as one combo box item. The item shows its Text through
 * ToString, and two items compare equal by their enum value alone. The one-argument constructor
 * builds an item flagged as empty, which IsEmpty reports.
 */
using System;
using QuaneRaControls;

namespace QuaneRa.Designers.Helpers
{
    internal struct ComboItemEnum
    {
        private bool _empty;
        public string Text;
        public Enum UserValue;

        public ComboItemEnum(string text, Enum userValue)
        {
            Text = text;
            UserValue = userValue;
            _empty = false;
        }

        /// <summary>
        /// Builds an empty item: it stores ListViewCommands.None as its value and sets the flag
        /// that IsEmpty returns.
        /// </summary>
        public ComboItemEnum(string text)
        {
            Text = text;
            UserValue = ListViewCommands.None;
            _empty = true;
        }

        public bool IsEmpty
        {
            get
            {
                return ( _empty );
            }
        }

        /// <summary>
        /// Two items are equal when their UserValue values are equal; Text and the empty flag play
        /// no part, so "A" and "B" holding the same enum value are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return ( obj is ComboItemEnum && UserValue.Equals(((ComboItemEnum)obj).UserValue) );
        }

        public override string ToString()
        {
            return Text;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
