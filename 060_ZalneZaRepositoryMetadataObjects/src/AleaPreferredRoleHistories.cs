#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using ZalneZa.Common;
	using ZalneZa.Repository.Common;
	using ZalneZa.Repository.Common.Metadata;

	/// <summary>
	///	An object representing a collection of AleaPreferredRoleHistories.
	/// </summary>
	public class AleaPreferredRoleHistories : HistoryCollectionBase<AleaPreferredRoleHistory>
	{
        #region Create Methods
        protected override AleaPreferredRoleHistory CreateHistory()
        {
            // Entries are bound to the role whose history is read.
            return Repository.Factory.CreateAleaPreferredRoleHistory(Repository, Parent);
        }
        #endregion
    }//End of Class
}//End of NameSpace
