using System.Xml.Serialization;
using System.Data.Common;
using ZalneZa.Common;
using ZalneZa.Common.Data;
using ZalneZa.Common.Data.Interfaces;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.Query;
using AlnoLix.ServerAPI.Database.Entities;
using AlnoLix.AcCo;
using AlnoLix.Security;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Collection of SsoManualUserPropertyValueHistory. You can use this class to find and return collection of SsoManualUserPropertyValueHistory.
    /// </summary>

    public class SsoManualUserPropertyValueHistories : HistoryCollectionBase<SsoManualUserPropertyValueHistory>
    {


        #region Methods

        /// <summary>
        /// Creates and returns new instances of SsoManualUserPropertyValueHistory.
        /// </summary>
        protected override SsoManualUserPropertyValueHistory CreateHistory()
        {
            // The history object is created through the root factory, with the collection's root
            // and parent passed in.
            return this.Root.Factory.CreateSsoManualUserPropertyValueHistory(this.Root, this.Parent);
        }

        #endregion
    }
}
