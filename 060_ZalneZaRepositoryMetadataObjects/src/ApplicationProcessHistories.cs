/*
 * Lists the history entries of one application process; each entry is made through the repository
 * factory with this collection's Parent.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a collection of application process histories.
	/// </summary>
    public class ApplicationProcessHistories : HistoryCollectionBase<ApplicationProcessHistory>
    {
        protected override ApplicationProcessHistory CreateHistory()
        {
            return Repository.Factory.CreateApplicationProcessHistory(Repository, Parent);
        }
    }
}
