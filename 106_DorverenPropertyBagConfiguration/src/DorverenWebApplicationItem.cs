/*
 * Plain holder pairing a web application's display name with its Guid; both properties read and
 * write backing fields without validation, so unset values stay null and Guid.Empty.
 */
using Microsoft.SharePoint;
using System;

namespace Dorveren.PropertyBagConfiguration.Tool
{
    public class DorverenWebApplicationItem
    {
        #region Variables declaration

        private string _item;
        private Guid _guid;

        #endregion

        #region Properties

        public string WebApplicationName
        {
            get { return _item; }
            set { _item = value; }
        }

        public Guid WebApplicationGuid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        #endregion
    }
}
