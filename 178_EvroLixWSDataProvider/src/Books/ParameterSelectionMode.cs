/*
 * Enums for how a parameter's elements are chosen and what kind of selection is made.
 */
namespace EvroLix.WSDataProvider.Books
{
  public enum ParameterSelectionMode
  {
    None,
    Automatic,
    AllElements,
    Selection,
    CurrentElement,
    Manual,
  }

  public enum ParameterSelectionType
  {
    Member,
    Level,
    Children,
    Descendants,
    RangeOnLevel,
    RangeOverLevels,
  }
}
