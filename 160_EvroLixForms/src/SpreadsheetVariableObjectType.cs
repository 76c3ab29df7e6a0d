/*
 * Lists spreadsheet variable object types, with Unknown last.
 */
namespace EvroLix.Forms
{
	public enum SpreadsheetVariableObjectType
	{
		Alias,
		Cube,
		Member,
		Hierarchy,
		Dimension,
		Unknown
	}
}
