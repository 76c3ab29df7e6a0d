/*
 * Exception with a fixed localized message, built without constructor arguments.
 */
namespace EvroLix.WebServices
{
    public class DirectLinkSingleReportCatalogException : WSException
    {
        #region WSException Members

        public override string Message
        {
            get
            {
                // Returned without string.Format, so braces in the resource appear as written.
                return (Resources.Strings.Message_DirectLink_SingleReportCatalogException);
            }
        }

        #endregion
    }
}
