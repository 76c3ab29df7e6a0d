namespace ZalneZa.Common.UserInterface.Controls {
    using System;

    /// <summary>Specifies the alignment or position of ErrorProvider.</summary>
    [Flags]
    public enum ErrorAlignment {
        /// <summary>Control is aligned to left border of control described in ErrorSource.</summary>
        Left = 1,
        /// <summary>Control is aligned to center alligment of control described in ErrorSource.</summary>
        VCenter = 2,
        /// <summary>Control is aligned to right border of control described in ErrorSource.</summary>
        Right = 4,
        /// <summary>Control is aligned to bottom of control described in ErrorSource.</summary>
        Bottom = 16,
        /// <summary>Control is aligned to horizontal center alligment of control described in ErrorSource.</summary>
        HCenter = 32,
        /// <summary>Control is aligned to top of control described in ErrorSource.</summary>
        Top = 64,
        /// <summary>Control is aligned to left or right border of control described in ErrorSource according to ErrorIcon location.</summary>
        Inner = 256,
        /// <summary>Control is aligned to right or left border of control described in ErrorSource according to ErrorIcon location.</summary>
        Outer = 512,
    }
}
