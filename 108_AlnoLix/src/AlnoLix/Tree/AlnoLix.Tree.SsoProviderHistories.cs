/*
 * Produces each SsoProviderHistory through the Root's Factory, passing Root and Parent.
 */
namespace AlnoLix.Tree
{
	public class SsoProviderHistories : HistoryCollectionBase<SsoProviderHistory>
	{
		protected override SsoProviderHistory CreateHistory ()
		{
			return Root.Factory.CreateSsoProviderHistory (Root, Parent);
		}
	}
}
