namespace Dorveren.CompanyOn.WebParts
{
    public partial class FavoritesUserControl
    {
        /// <summary>
        /// favoriteUpdatePanel control.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel favoriteUpdatePanel;

        /// <summary>
        /// divMessage control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMessage;

        /// <summary>
        /// repFavorite control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Repeater repFavorite;

        /// <summary>
        /// hidIDs control.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hidIDs;

        /// <summary>
        /// hidCurrent control.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hidCurrent;
    }
}
