/*
 * Lists the possible button outcomes, including None and the Keep/Delete pair.
 */
namespace Torvodex.Dorveren.SsoProvider
{
	public enum CommonBoxResult
	{
		Abort,
		Cancel,
		Ignore,
		No,
		None,
		OK,
		Retry,
		Yes,
		Keep,
		Delete,
	}
}
