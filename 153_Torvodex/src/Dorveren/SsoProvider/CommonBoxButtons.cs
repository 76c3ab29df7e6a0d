/*
 * Lists button sets, from a single OK up to delete, keep and cancel choices.
 */
namespace Torvodex.Dorveren.SsoProvider
{
	public enum CommonBoxButtons
	{
		AbortRetryIgnore,
		RetryCancel,
		OK,
		OKCancel,
		YesNo,
		YesNoCancel,
		DeleteKeep,
		DeleteKeepCancel,
	}
}
