using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.View;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Container for the history records of the ModelStoredProcedureParameter object.
	/// </summary>
    /// <seealso cref="ModelStoredProcedureParameter.History"/>
    public class ModelStoredProcedureParameterHistories : HistoryCollectionBase<ModelStoredProcedureParameterHistory>
    {
		#region Overriden methods

        /// <inheritdoc />
        protected override ModelStoredProcedureParameterHistory CreateHistory()
        {
            // Each history record is built for the same parent object that owns this container.
            return Repository.Factory.CreateModelStoredProcedureParameterHistory(Repository, Parent);
        }
		
		#endregion
    }
}
