/*
 * Supplies the history collection base with application attachment histories, each built by the
 * root's factory for this root and parent.
 */
using AlnoLix;
using AlnoLix.Tree;

namespace AlnoLix.Tree
{
public class ApplicationAttachmentHistories : HistoryCollectionBase<ApplicationAttachmentHistory>
{
    protected override ApplicationAttachmentHistory CreateHistory()
	{
		return this.Root.Factory.CreateApplicationAttachmentHistory(this.Root, Parent);
    }
} 
}
