using System;

namespace AlnoLix.ObjectModel
{
    [Flags]
    public enum CheckStatus
    {
        /// <summary>
        /// Error is 0, so it cannot be tested with HasFlag; compare for equality instead.
        /// </summary>
        Error = 0,
        CheckedIn = 1,
        CheckedOutByMe = 2,
        CheckedOutByOther = 4,
    }
}
