/*
 * Plain holder pairing a site collection's display name with its Guid; both properties only read
 * and write backing fields, with no checks.
 */
using System;

namespace Dorveren.PropertyBagConfiguration.Tool
{
    public class DorverenSiteCollectionItem
    {
        #region Variables declaration

        private string _item;
        private Guid _guid;

        #endregion

        #region Properties

        public string SiteCollectionName
        {
            get { return _item; }
            set { _item = value; }
        }

        public Guid SiteCollectionGuid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        #endregion
    }
}
