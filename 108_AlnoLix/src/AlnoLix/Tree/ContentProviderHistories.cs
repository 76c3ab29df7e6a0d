/*
 * Typed history collection for content providers: CreateHistory builds each entry through the
 * root's factory, passing the root and the parent object.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    /// ContentProvider history collection class.
    /// </summary>
    public class ContentProviderHistories : HistoryCollectionBase<ContentProviderHistory>
    {
        protected override ContentProviderHistory CreateHistory()
        {
            return Root.Factory.CreateContentProviderHistory(Root, Parent);
        }
    }
}
