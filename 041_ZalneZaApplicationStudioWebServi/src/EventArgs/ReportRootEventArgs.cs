/*
 * Carries a list of SimpleReport items as event data. The constructor creates an empty list, so
 * Reports is non-null unless a caller sets it to null.
 */
using System;
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.EventArgs {
    public class ReportRootEventArgs : System.EventArgs {
        private List<SimpleReport> _reports;

        public List<SimpleReport> Reports {
            get { return _reports; }
            set { _reports = value; }
        }

        public ReportRootEventArgs() {
            Reports = new List<SimpleReport>();
        }
    }
}
