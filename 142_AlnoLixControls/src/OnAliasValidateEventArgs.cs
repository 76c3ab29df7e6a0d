using System;

namespace AlnoLix.Controls {
  /// <summary>
  /// The Event args class for Alias Validate
  /// </summary>
  public class OnAliasValidateEventArgs : EventArgs {
    /// <summary>
    /// Constructor for the Alias Event Args
    /// </summary>
    /// <param name="someAliasName">A name of the alias in question</param>
    public OnAliasValidateEventArgs(string someAliasName) {
      aliasName = someAliasName;
    }

    private string aliasName;
    /// <summary>
    /// Gets the name of the alias in question
    /// </summary>
    public string AliasName { get { return aliasName; } }

    /// <summary>
    /// This stays null until a handler sets it. Despite the summary, it holds error text rather
    /// than a flag.
    /// </summary>
    private string errorDescription;
    /// <summary>
    /// Gets or Sets whether the alias in question is valid
    /// </summary>
    public string ErrorDescription { get { return errorDescription; } set { errorDescription = value; } }

    /// <summary>
    /// This defaults to true, so a handler that ignores the event leaves the alias visible.
    /// </summary>
    private bool visible = true;
    /// <summary>
    /// Gets or Sets whether the alias in question is a column visible
    /// </summary>
    public bool Visible { get { return visible; } set { visible = value; } }
  }

  /// <summary>
  /// Event handler for Alias Validation
  /// </summary>
  public delegate void OnAliasValidate(object sender, OnAliasValidateEventArgs e);
}
