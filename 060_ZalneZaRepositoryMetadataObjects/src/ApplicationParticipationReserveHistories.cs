namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Common.Metadata;
	using PostSharp.Aspects;

	/// <summary>
	/// A collection class managing history of an instance of <see cref="ApplicationParticipationReserve"/> object. </summary>
    [BIOnAccessContext]
	public partial class ApplicationParticipationReserveHistories : HistoryCollectionBase<ApplicationParticipationReserveHistory>
	{

        #region History Creation
        /// <summary>
        /// Each history record is bound to the reserve that owns this collection.
        /// </summary>
        protected override ApplicationParticipationReserveHistory CreateHistory()
        {
            return this.Repository.Factory.CreateApplicationParticipationReserveHistory(this.Repository, this.Parent);
        }

        #endregion

    }
}
