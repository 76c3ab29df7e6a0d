using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Data;
using ZalneZa.Common.Data.Interfaces;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Query;
using AlnoLix.ServerAPI.Database.Entities;
using AlnoLix.AcCo;
using AlnoLix.Security;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of SsoCustomUserHistory. You can use this class to find and return collection of SsoCustomUserHistory.
    /// </summary>

    public class SsoCustomUserHistories : HistoryCollectionBase<SsoCustomUserHistory>
    {
        #region Methods

        /// <summary>
        /// Creates and returns new instances of SsoCustomUserHistory.
        /// </summary>
        protected override SsoCustomUserHistory CreateHistory()
        {
            // New history entries come from the root factory and are tied to the collection's root
            // and parent.
            return this.Root.Factory.CreateSsoCustomUserHistory(this.Root, this.Parent);
        }

        #endregion
    }
}
