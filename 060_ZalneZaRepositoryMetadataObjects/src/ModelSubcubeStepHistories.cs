/*
 * Creates ModelSubcubeStepHistory entries for the history collection base, using the repository
 * factory with this collection's parent.
 */
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="ModelSubcubeStepHistory"/> objects
    /// </summary>
    public class ModelSubcubeStepHistories : HistoryCollectionBase<ModelSubcubeStepHistory>
    {
        protected override ModelSubcubeStepHistory CreateHistory()
        {
            // The factory gets this collection's Repository and Parent, so each created entry
            // refers to the same parent object.
            return Repository.Factory.CreateModelSubcubeStepHistory(Repository, Parent);
        }
    }
}
