namespace QuateTo.Controls
{
  /// <summary>
  /// Die Buttons einer <see cref="CommonBox"/>.
  /// </summary>
  public enum CommonBoxButtons
  {
    /// <summary>
    /// The values are explicit, so the numbering stays stable if members are reordered.
    /// </summary>
    AbortRetryIgnore = 0,
    RetryCancel = 1,
    OK = 2,
    OKCancel = 3,
    YesNo = 4,
    YesNoCancel = 5,
    DeleteKeep = 6,
    DeleteKeepCancel = 7,
    Continue = 8,
    OkCancel = OKCancel,
    // The names the spreadsheet dialogs (172) use.
    Cancel = 9,
  }

  /// <summary>
  /// Der Default Button einer <see cref="CommonBox"/>.
  /// </summary>
  public enum CommonBoxDefaultButton
  {
    /// <summary>
    /// Selects the default button by its position in the dialog, counted from zero.
    /// </summary>
    Button1 = 0,
    Button2 = 1,
    Button3 = 2,
    First = Button1,
  }

  /// <summary>
  /// Das Ergebnis einer <see cref="CommonBox"/>.
  /// </summary>
  public enum CommonBoxResult
  {
    /// <summary>
    /// Messages.ShowQuestionInternal maps only OK, Yes, No, Delete and Keep. A new member added
    /// here would reach callers as Cancel.
    /// </summary>
    Abort = 0,
    Cancel = 1,
    Ignore = 2,
    No = 3,
    None = 4,
    OK = 5,
    Retry = 6,
    Yes = 7,
    Keep = 8,
    Delete = 9,
  }

  /// <summary>
  /// Die allgemein verfuegbaren Bilder.
  /// </summary>
  public enum CommonImages
  {
    /// <summary>
    /// Explicit values keep each image's number stable when members are reordered.
    /// </summary>
    QuestionWarning = 0,
    Question = 1,
    ExclamationInfo = 2,
    Exclamation = 3,
    Error = 4,
    Dorveren = 5,
    DropDownArrow = 6,
    CheckOff = 7,
    CheckOn = 8,
    CheckSemi = 9,
    Minus = 10,
    MinusStandard = 11,
    Plus = 12,
    PlusStandard = 13,
    SizeLock = 14,
    SortDown = 15,
    SortDownStandard = 16,
    SortLock = 17,
    SortUp = 18,
    SortUpStandard = 19,
    ErrorProvider = 20,
    /// <summary>No image; it has no place in the strips and is never drawn.</summary>
    None = -1,
    Blank = None,
  }
}
