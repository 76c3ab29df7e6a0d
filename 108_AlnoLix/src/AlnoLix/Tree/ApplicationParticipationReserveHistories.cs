/*
 * Holds the historic entries of ApplicationParticipationReserveHistory on top of
 * HistoryCollectionBase, adding only how one entry is built.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI;


namespace AlnoLix.Tree
{
    #region class ApplicationParticipationReserveHistories
	
    /// <summary>
    /// This class represents a historic collection of ApplicationParticipationReserveHistory.
    /// </summary>
    /// <remarks>
    /// </remarks>
    public class ApplicationParticipationReserveHistories : HistoryCollectionBase<ApplicationParticipationReserveHistory>
    {
        #region constructor parts

        protected override ApplicationParticipationReserveHistory CreateHistory()
        {
            // Construction goes through the root's factory, which receives both the root and this
            // collection's parent.
            return this.Root.Factory.CreateApplicationParticipationReserveHistory(this.Root, this.Parent);
        }

        #endregion

    }
    #endregion


}
