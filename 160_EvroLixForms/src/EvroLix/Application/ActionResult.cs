namespace EvroLix.Application
{
    /// <summary>
    /// The outcome of an editor, import or pane action. The callers name each outcome in more
    /// than one way; the other names stand for the same three values.
    /// </summary>
    public enum ActionResult
    {
        OK,
        Error,
        Canceled,

        Ok = OK,
        Okay = OK,
        Success = OK,
        Succeeded = OK,
        Completed = OK,
        Failed = Error,
        Failure = Error,
        Cancel = Canceled,
        Cancelled = Canceled,
        UserCancel = Canceled
    }
}
