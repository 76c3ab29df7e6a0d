/*
 * Unique-name styles numbered 0 to 3, with Unknown set apart at 255.
 */
namespace Torvodex.Olap.ObjectModel
{
	public enum UniqueNameStyleType
	{
		Default		= 0,
		KeyPath		= 1,
		NamePath	= 2,
		Version7X	= 3,

		Unknown		= 255,
	}
}
