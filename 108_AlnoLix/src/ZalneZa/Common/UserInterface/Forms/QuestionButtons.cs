namespace ZalneZa.Common.UserInterface.Forms {
    /// <summary>Specifies identifiers to indicate which buttons are displayed on a question message.</summary>
    public enum QuestionButtons {
        /// <summary>No buttons are shown.</summary>
        None,
        /// <summary>Yes and No buttons are displayed.</summary>
        YesNo,
        /// <summary>Yes, No and Cancel buttons are displayed.</summary>
        YesNoCancel,
        /// <summary>OK and Cancel buttons are displayed.</summary>
        OkCancel,
        /// <summary>Delete and Keep buttons are displayed.</summary>
        DeleteKeep,
        /// <summary>Delete and Keep and Cancel buttons are displayed.</summary>
        DeleteKeepCancel,
    }
}
