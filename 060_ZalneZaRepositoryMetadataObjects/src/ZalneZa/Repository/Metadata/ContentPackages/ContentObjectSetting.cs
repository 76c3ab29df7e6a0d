/*
 * Immutable holder for a data object's link to project content: the content, its state and a
 * protection flag, all fixed by the constructor because every setter is private.
 */
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages
{
    class ContentObjectSetting
    {
        public ContentObjectSetting(ProjectContent projectContent,
            ProjectContentState projectContentState,
            bool isProtected)
        {
            ProjectContent = projectContent;
            ProjectContentState = projectContentState;
            IsProtected = isProtected;
        }

        public ProjectContent ProjectContent { get; private set; }
        public ProjectContentState ProjectContentState { get; private set; }
        public bool IsProtected { get; private set; }
    }
}
