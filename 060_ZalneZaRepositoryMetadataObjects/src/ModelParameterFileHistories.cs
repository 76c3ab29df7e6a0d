/*
 * Supplies the history list of a ModelParameterFile; its only override, CreateHistory, builds each
 * entry through the repository factory.
 */
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Container for history data for each <see cref="ModelParameterFile"/>
    /// </summary>
    public class ModelParameterFileHistories : HistoryCollectionBase<ModelParameterFileHistory>
    {
        protected override ModelParameterFileHistory CreateHistory()
        {
            // Entries are built for this collection's Parent object, not for the collection.
            return Repository.Factory.CreateModelParameterFileHistory(Repository, this.Parent);
        }
    }
}
