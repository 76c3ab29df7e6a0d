namespace ZalneZa.Common.UserInterface.Forms {
    /// <summary>Specifies identifiers to indicate the result of a question message.</summary>
    public enum QuestionResult {
        /// <summary>The result value of the question message is a positive (Yes, OK or Delete) button.</summary>
        Positive,
        /// <summary>The result value of the question message is a negative (No or Keep) button.</summary>
        Negative,
        /// <summary>The result value of the question message is the Cancel button.</summary>
        Cancel
    }
}
