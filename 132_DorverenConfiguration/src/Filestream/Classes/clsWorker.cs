/*
 * Holds a web application item and a site collection item through plain get/set properties. These
 * are the same two item types that the FileStreamConfiguration constructor takes.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Dorveren.Configuration.classes;

namespace Dorveren.Configuration.Filestream.Classes
{
    /// <summary>
    /// Has no logic of its own. Callers set both items and read them back.
    /// </summary>
    public class clsWorker
    {
        private Dorveren.Configuration.classes.DorverenWebApplicationItem _wItem;
        private Dorveren.Configuration.classes.DorverenSiteCollectionItem _sItem;

        public Dorveren.Configuration.classes.DorverenWebApplicationItem wItem
        {
            get
            {
                return _wItem;
            }
            set
            {
                _wItem = value;
            }
        }

        public Dorveren.Configuration.classes.DorverenSiteCollectionItem sItem
        {
            get
            {
                return _sItem;
            }
            set
            {
                _sItem = value;
            }
        }
    }
}
