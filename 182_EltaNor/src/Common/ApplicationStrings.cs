/*
 * Compile-time string constants that identify the plain client's features, toolbars, menu and
 * product names; each value equals the constant's name without its ID_ prefix.
 */
using System;

namespace EltaNor.Common
{
  /// <summary>
  /// String constants used at the OlapStudio.
  /// </summary>
  public static class ApplicationStrings
  {
    // Used by plain client
    public const string ID_PLAIN_FEATURES = "PLAIN_FEATURES";
    public const string ID_PLAIN_TOOLBAR_NAME = "PLAIN_TOOLBAR_NAME";
    public const string ID_PLAIN_DATALINK_TOOLBAR_NAME = "PLAIN_DATALINK_TOOLBAR_NAME";
    public const string ID_PLAIN_BIS_TOOLBAR_NAME = "PLAIN_BIS_TOOLBAR_NAME";
    public const string ID_PLAIN_ALEA_TOOLBAR_NAME = "PLAIN_ALEA_TOOLBAR_NAME";
    public const string ID_PLAIN_VIEW_TOOLBAR_NAME = "PLAIN_VIEW_TOOLBAR_NAME";
    public const string ID_PLAIN_STANDARD_TOOLBAR_NAME = "PLAIN_STANDARD_TOOLBAR_NAME";
    public const string ID_PLAIN_MENU_NAME = "PLAIN_MENU_NAME";
    public const string ID_PLAIN_FORMULA_TOOLBAR_NAME = "PLAIN_FORMULA_TOOLBAR_NAME";
    /// <summary>
    /// Because these are const, their values are copied into calling assemblies at compile time, so
    /// changing one means rebuilding those assemblies.
    /// </summary>
    public const string ID_PLAIN_PRODUCT_SHORT_DESCRIPTION = "PLAIN_PRODUCT_SHORT_DESCRIPTION";
    public const string ID_PLAIN_PRODUCT_NAME = "PLAIN_PRODUCT_NAME";
    public const string ID_PLAIN_PRODUCT_NAME_LONG = "PLAIN_PRODUCT_NAME_LONG";
  }
}
