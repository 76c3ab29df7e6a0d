/*
 * Overrides the one creation hook of its history base collection so each row it makes is a
 * RegisterredApplicationHistory.
 */
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents collection of <see cref="RegisterredApplicationHistory"/> objects.
    /// </summary>
    public class RegisterredApplicationHistories : HistoryCollectionBase<RegisterredApplicationHistory>
    {

        #region Overriden methods

        protected override RegisterredApplicationHistory CreateHistory()
        {
            // Passes the repository and the owning Parent object to the factory.
            return Repository.Factory.CreateRegisterredApplicationHistory(Repository, Parent);
        }

        #endregion
    }
}
