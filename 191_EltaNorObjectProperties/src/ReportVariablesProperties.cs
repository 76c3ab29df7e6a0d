/*
 * Adapts a report-variables object for the property grid, with IReportVariablesTypeConverter
 * describing it, and forwards the object's Refreshed event as its own Refresh event. The
 * constructor subscribes at once and marks the wrapper attached. Detach removes the subscription
 * so the wrapper stops forwarding.
 */
using System;
using ReportObjectModel = EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
    [System.ComponentModel.TypeConverter(typeof(IReportVariablesTypeConverter))]
    internal class ReportVariablesProperties : IObjectProperties
    {
        private bool _attached;
        public EltaNor.ObjectModel.bridaLor.IReportVariables IReportVariables;

        public ReportVariablesProperties(EltaNor.ObjectModel.bridaLor.IReportVariables variables)
        {
            IReportVariables = variables;
            IReportVariables.Refreshed += OnEventVariablesRefreshed;
            _attached = true;
        }

        public event EventHandler Refresh;

        #region Public Methods

        public void Detach()
        {
            // The flag makes repeated Detach calls remove the handler only once.
            if (_attached)
            {
                IReportVariables.Refreshed -= OnEventVariablesRefreshed;
                _attached = false;
            }
        }

        #endregion

        #region Event Handlers

        private void OnEventVariablesRefreshed(object sender, EventArgs e)
        {
            // The original sender and arguments are dropped; listeners receive this wrapper and
            // EventArgs.Empty.
            OnRefresh(EventArgs.Empty);
        }

        #endregion

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
                Refresh(this, e);
        }

        #region IObjectProperties Members

        public string ObjectName
        {
            // No name is reported for the variables collection.
            get { return null; }
        }

        public bool Attached
        {
            get { return _attached; }
        }

        #endregion
    }

}
