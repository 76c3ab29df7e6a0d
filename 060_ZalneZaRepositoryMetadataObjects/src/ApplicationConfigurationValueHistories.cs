using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;

// This class has been generated automatically. Don't modify it. Derive from it, if you do want to custom it.
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// History entries for a configuration value, each created against the same parent.
    /// </summary>
    public class ApplicationConfigurationValueHistories : ZalneZa.Repository.Metadata.Objects.HistoryCollectionBase<ApplicationConfigurationValueHistory>
    {
        /// <summary>
        /// The factory builds each entry so it is tied to this collection's repository and parent.
        /// </summary>
        protected override ApplicationConfigurationValueHistory CreateHistory()
        {
            return this.Repository.Factory.CreateApplicationConfigurationValueHistory(this.Repository, this.Parent);
        }
    }
}
