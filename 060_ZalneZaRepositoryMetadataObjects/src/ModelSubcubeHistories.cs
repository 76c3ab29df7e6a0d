using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.View;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Container for the history records of the ModelSubcube object.
	/// </summary>
    /// <seealso cref="ModelSubcube.History"/>
    public class ModelSubcubeHistories : HistoryCollectionBase<ModelSubcubeHistory>
    {
		#region Overriden methods

        /// <inheritdoc />
        protected override ModelSubcubeHistory CreateHistory()
        {
            // Each history record is built for the parent subcube that owns this container.
            return Repository.Factory.CreateModelSubcubeHistory(Repository, Parent);
        }
		
		#endregion
    }
}
