/*
 * Picks which of up to three buttons is the default, by position.
 */
namespace Torvodex.Dorveren.SsoProvider
{
	public enum CommonBoxDefaultButton
	{
		Button1,
		Button2,
		Button3,
	}
}
