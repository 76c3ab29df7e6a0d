/*
 * Gives an SsoManualGroup its history list, where each history entry is built by the root's
 * factory.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    /// SsoManualGroup Collection.
    /// </summary>
	public class SsoManualGroupHistories : HistoryCollectionBase<SsoManualGroupHistory>
	{
		protected override SsoManualGroupHistory CreateHistory()
		{
			return this.Root.Factory.CreateSsoManualGroupHistory(this.Root, Parent);
		}
	}
}
