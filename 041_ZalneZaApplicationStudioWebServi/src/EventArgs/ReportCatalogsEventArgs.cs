/*
 * Carries a list of SimpleReportCatalog items as event data. The constructor creates an empty
 * list, so a handler can enumerate ReportCatalogs without a null check unless the setter later
 * assigns null.
 */
using System;
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.EventArgs {
    public class ReportCatalogsEventArgs : System.EventArgs {
        private List<SimpleReportCatalog> _reportCatalogs;

        public List<SimpleReportCatalog> ReportCatalogs {
            get { return _reportCatalogs; }
            set { _reportCatalogs = value; }
        }

        public ReportCatalogsEventArgs() {
            ReportCatalogs = new List<SimpleReportCatalog>();
        }
    }
}
