/*
 * Builds history entries for an equity row: CreateHistory asks the repository factory for an
 * ApplicationParticipationEquityHistory bound to this collection's Parent.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    #region History data: ApplicationParticipationEquityHistories

    public class ApplicationParticipationEquityHistories : HistoryCollectionBase<ApplicationParticipationEquityHistory>
    {
        protected override ApplicationParticipationEquityHistory CreateHistory()
        {
            return this.Repository.Factory.CreateApplicationParticipationEquityHistory(this.Repository, Parent);
        }
    }

    #endregion
}
