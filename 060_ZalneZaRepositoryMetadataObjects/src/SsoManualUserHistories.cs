
/*
 * Makes the generic history collection hold SsoManualUserHistory entries, whose getters read the
 * manual user's descriptor properties from raw data. The only behaviour added here is how each new
 * entry is built.
 */
namespace ZalneZa.Repository.Metadata.Objects {
    //-------------------------------------------------------------------------
    /// <summary>
    /// Collection of historical SsoManualUserHistory objects
    /// </summary>
    //-------------------------------------------------------------------------
    public class SsoManualUserHistories : HistoryCollectionBase< SsoManualUserHistory>
    {
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the history.
        /// </summary>
        /// <returns>SsoManualUserHistory</returns>
        //-------------------------------------------------------------------------
        protected override SsoManualUserHistory CreateHistory()
        {
            // Hands Repository and this collection's Parent to the factory, so each new entry is
            // built for the same repository and owner as this collection.
            return Repository.Factory.CreateSsoManualUserHistory( Repository, Parent );
        }
    }
}
