/*
 * Supplies the history collection's item factory: the root's factory builds each
 * ProjectContentWidgetTemplate history entry with this collection's Root and Parent.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    ///	Collection class for ProjectContentWidgetTemplateHistory objects.
    /// </summary>
    public class ProjectContentWidgetTemplateHistories : HistoryCollectionBase<ProjectContentWidgetTemplateHistory>

    {
        protected override ProjectContentWidgetTemplateHistory CreateHistory()
        {
            return Root.Factory.CreateProjectContentWidgetTemplateHistory(Root, Parent);
        }
    }
}
