using System;

/// <summary>
/// Describes a project language which the user can select on login page.
/// </summary>
public class CosProjectLanguage
{
    #region Public properties.

    /// <summary>
    /// Culture of the project language.
    /// </summary>
    public string Culture { get; set; }

    /// <summary>
    /// Description of the project language.
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Name of the project language.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// ID of the project language entry.
    /// </summary>
    public Guid ID { get; internal set; }

    #endregion Public properties.
}
