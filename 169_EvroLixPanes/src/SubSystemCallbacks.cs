/*
 * Registers itself with the session's connection as the reporting subsystem callback and serves
 * its requests through one lazily created SpreadsheetBase. Each request follows the same sequence:
 * turn off message display, load the raw report, perform the operation, and in finally unload the
 * report with LoadRawReport(null) and switch message display back on. Any exception is swallowed
 * and turns into a false result.
 */
using QuateTo.Controls;
using AlnoLix.ObjectModel;
using EvroLix.Application;
using EvroLix.Panes.ContentPane;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using System;

namespace EvroLix.Panes
{
    public sealed class SubSystemCallbacks : IReportingSubSystemCallback, ISubSystemCallback
    {
        private OVSession _session;
        private Lazy<SpreadsheetBase> _spreadsheet;

        public SubSystemCallbacks(OVSession session)
        {
            _session = session;

            _session.Connection.Connection.SetSubSystemCallback(AlnoLix.ObjectModel.SubSystemType.Reporting, this);

            // The spreadsheet is created on first use only; Dispose checks IsValueCreated so that
            // an unused spreadsheet is never constructed just to be disposed.
            _spreadsheet = new Lazy<SpreadsheetBase>(() => new SpreadsheetBase(_session, Spreadsheets.ServiceEngineID));
        }

        public void Dispose()
        {
            if (_spreadsheet.IsValueCreated)
            {
                _spreadsheet.Value.Dispose();
            }

            _spreadsheet = null;
        }

        internal SpreadsheetBase Spreadsheet
        {
            get { return _spreadsheet.Value; }
        }

        public bool UpdateReportStream(IReportBase report, ContextObjectIDManager updater, bool generateNewObjectIDs)
        {
            try
            {
                _session.Application.Context.Messages.ShowMessages = false;

                // Saving happens only after both loading and the dependency update succeed;
                // success means SaveReport returned OK.
                if ((_spreadsheet.Value.LoadRawReport(report)) && (_spreadsheet.Value.UpdateReportDependencies(updater,generateNewObjectIDs)))
                {
                    return _spreadsheet.Value.SaveReport(true) == ActionResult.OK;
                }
            }
            catch { }
            finally
            {
                _spreadsheet.Value.LoadRawReport(null);
                // Message display is set back to true, not to whatever value it had before the
                // call.
                _session.Application.Context.Messages.ShowMessages = true;
            }

            return false;
        }

        public bool GetDependencies(IReportBase report, ContextObjectIDManager updater)
        {
            try
            {
                _session.Application.Context.Messages.ShowMessages = false;

                if (_spreadsheet.Value.LoadRawReport(report))
                {
                    // Returns GetReportDependencies' result directly; the finally block still
                    // unloads the report before the method returns.
                    return _spreadsheet.Value.GetReportDependencies(updater);
                }
            }
            catch { }
            finally
            {
                _spreadsheet.Value.LoadRawReport(null);
                _session.Application.Context.Messages.ShowMessages = true;
            }

            return false;
        }

        public bool GetXmlDefinition(IReportBase report, out string xml)
        {
            xml = null;

            try
            {
                _session.Application.Context.Messages.ShowMessages = false;

                if (_spreadsheet.Value.LoadRawReport(report))
                {
                    xml = _spreadsheet.Value.GetReportXml();
                }
            }
            catch { }
            finally
            {
                _spreadsheet.Value.LoadRawReport(null);
                _session.Application.Context.Messages.ShowMessages = true;
            }

            // Success means non-empty XML; a failed load or an exception leaves xml null.
            return !string.IsNullOrEmpty(xml);
        }
    }
}
