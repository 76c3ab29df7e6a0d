/*
 * Chooses no formatting, provider formatting, or client formatting.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum FormattingType
	{
		NoFormatting,
		UseProviderFormatting,
		UseClientFormatting,
	}
}
