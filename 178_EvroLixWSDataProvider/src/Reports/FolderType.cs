/*
 * Kinds of report folder; Unknown is the zero default.
 */
namespace EvroLix.WSDataProvider.Reports
{
  public enum FolderType
  {
    Unknown,
    Standard,
    Style,
    Template,
    Common
  }
}
