/*
 * Gives an SsoCustomGroupManualGroup its history list, where each history entry is built by the
 * root's factory for the collection's root and parent.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    /// SsoCustomGroupManualGroup Collection.
    /// </summary>
	public class SsoCustomGroupManualGroupHistories : HistoryCollectionBase<SsoCustomGroupManualGroupHistory>
	{
		protected override SsoCustomGroupManualGroupHistory CreateHistory()
		{
			return this.Root.Factory.CreateSsoCustomGroupManualGroupHistory(this.Root, Parent);
		}
	}
}
