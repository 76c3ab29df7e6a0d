/*
 * Supplies the history collection for a participation change record, creating each history entry
 * through the repository factory with the owning record.
 */
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Common.Validation;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationParticipationChangeHistories : HistoryCollectionBase<ApplicationParticipationChangeHistory>
    {
        #region Hidden methods

        /// <summary>
        /// Gets ApplicationParticipationChangeHistory member (proper version for this class).
        /// </summary>
        /// <returns>ApplicationParticipationChangeHistory member</returns>
        protected override ApplicationParticipationChangeHistory CreateHistory()
        {
            // Each call asks the factory for a new entry and passes the repository and this
            // collection's Parent, so entries are created against that record.
            return Repository.Factory.CreateApplicationParticipationChangeHistory(Repository, Parent);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ApplicationParticipationChangeHistories()
        {
        }
        #endregion
    }
}
