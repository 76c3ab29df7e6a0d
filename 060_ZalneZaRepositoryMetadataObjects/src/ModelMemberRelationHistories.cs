/*
 * Supplies the history list of a ModelMemberRelation by overriding only CreateHistory, which
 * builds each entry through the repository factory.
 */
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Container for history data for each <see cref="ModelMemberRelation"/>
    /// </summary>
    public class ModelMemberRelationHistories : HistoryCollectionBase<ModelMemberRelationHistory>
    {
        protected override ModelMemberRelationHistory CreateHistory()
        {
            // Each entry is built for this collection's Parent object, not for the collection
            // itself.
            return Repository.Factory.CreateModelMemberRelationHistory(Repository, this.Parent);
        }
    }
}
