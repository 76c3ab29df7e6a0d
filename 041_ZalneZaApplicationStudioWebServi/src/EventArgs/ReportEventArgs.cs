/*
 * Carries one SimpleReport as event data. The constructor fills Report with a new SimpleReport
 * instance, so the property starts non-null.
 */
using System;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.EventArgs {
    public class ReportEventArgs : System.EventArgs {
        private SimpleReport _report;

        public SimpleReport Report {
            get { return _report; }
            set { _report = value; }
        }

        public ReportEventArgs() {
            Report = new SimpleReport();
        }
    }
}
