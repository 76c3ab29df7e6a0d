
/*
 * Makes the generic history collection hold SsoManualUserManualGroupHistory entries, each exposing
 * the IDManualUser and IDManualGroup values recorded for one user-to-group link. The only
 * behaviour added here is how each new entry is built.
 */
namespace ZalneZa.Repository.Metadata.Objects {
    //-------------------------------------------------------------------------
    /// <summary>
    /// Collection of historical SsoManualUserManualGroupHistory objects
    /// </summary>
    //-------------------------------------------------------------------------
    public class SsoManualUserManualGroupHistories : HistoryCollectionBase< SsoManualUserManualGroupHistory>
    {
        //-------------------------------------------------------------------------
        /// <summary>
        /// Creates the history.
        /// </summary>
        /// <returns>SsoManualUserManualGroupHistory</returns>
        //-------------------------------------------------------------------------
        protected override SsoManualUserManualGroupHistory CreateHistory()
        {
            // Hands Repository and this collection's Parent to the factory, so each new entry is
            // built for the same repository and owner as this collection.
            return Repository.Factory.CreateSsoManualUserManualGroupHistory( Repository, Parent );
        }
    }
}
