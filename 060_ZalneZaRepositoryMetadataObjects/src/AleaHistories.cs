#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Metadata;

	/// <summary>
	///	An object representing a collection of AleaHistories.
	/// </summary>
	public class AleaHistories : HistoryCollectionBase<AleaHistory>
	{
        #region Create Methods
        /// <summary>
        /// Each history entry is created against the same parent object whose changes this
        /// collection lists.
        /// </summary>
        protected override AleaHistory CreateHistory()
        {
            return Repository.Factory.CreateAleaHistory(Repository, Parent);
        }
        #endregion
    }//End of Class
}//End of NameSpace
