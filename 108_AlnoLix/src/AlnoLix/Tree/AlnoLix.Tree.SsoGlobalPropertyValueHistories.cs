/*
 * Creates each SsoGlobalPropertyValueHistory through the Root's Factory, bound to Root and Parent.
 */
namespace AlnoLix.Tree
{
	public class SsoGlobalPropertyValueHistories : HistoryCollectionBase<SsoGlobalPropertyValueHistory>
	{
		protected override SsoGlobalPropertyValueHistory CreateHistory ()
		{
			return Root.Factory.CreateSsoGlobalPropertyValueHistory (Root, Parent);
		}
	}
}
