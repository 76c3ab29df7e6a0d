/*
 * Keeps, for one engine, the report currently in use, the page currently shown and one report
 * context per page. GetReportContext and the PageID indexer create a page's context on first
 * request and reuse it afterwards. Each new context is bound to whatever report is actual at that
 * moment. Assigning ActualReport empties every context's variables, drops all contexts and returns
 * to the definition view, so contexts should be fetched after the report is set. Page and report
 * changes are announced through the two events.
 */
using System;
using System.Collections.Generic;

using QuateTo.ObjectModel;
using QuateTo.Tools;
using Torvodex.Olap.ObjectModel;
using EltaNor;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.Common;
using EltaNor.CommonObjectModel;

using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor.Engine
{
    /// <summary>
    /// Encapsulates engine context.
    /// </summary>
    internal class EngineContext : IEngineContext, IDisposable
    {
        #region Data/State of EngineContext
        /// <summary>
        /// Filled lazily by GetReportContext and emptied whenever ActualReport is assigned; its
        /// keys are what Pages exposes.
        /// </summary>
        private Dictionary<PageID, IReportContext> _pages;
        private EngineID _engineid;
        private ReportBase _actual_report;
        private PageID _actual_page;
        private IEngineCallback _cb;
        #endregion

        #region Ctor/dtor
        #region Ctor
        public EngineContext(EngineID engineid, IEngineCallback cb)
        {
            _engineid = engineid;
            _pages = new Dictionary<PageID, IReportContext>();
            _cb = cb;
        }
        #endregion
        #region Dtor
        /// <summary>
        /// Only releases the callback, so Callback returns null afterwards; the page contexts are
        /// left as they are.
        /// </summary>
        public void Dispose()
        {
            _cb = null;

            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion

        #region Properties of IEngineContext
        public IEngineCallback Callback
        {
            get
            {
                return _cb;
            }
        }
        public EngineID ID
        {
            get
            {
                return _engineid;
            }
        }
        #endregion

        #region Properties of IEngineContext
        /// <summary>
        /// The report captured here is the one actual at the first call for this page; later calls
        /// return that same context until a new report clears the dictionary.
        /// </summary>
        public IReportContext GetReportContext( PageID pageid )
        {
            if( _pages.ContainsKey(pageid) == false )
                _pages.Add( pageid, new ReportContext( _actual_report, new EngineContextID( _engineid, pageid ) ) );

            return _pages[pageid];
        }
        #endregion

        #region Public Properties
        #region Properties of Engine Events
        public event EventHandler<ReportChangedEventArgs> OnReportChanged;
        public event EventHandler<PageChangedEventArgs> OnPageChanged;
        #endregion
        #region Properties of active(default) ReportContext&Actual Report
        public PageID ActualPage
        {
            get
            {
                return _actual_page;
            }
            // The event fires only when the new page differs from the old one by Equals, so
            // assigning the current page again is silent.
            set
            {
                PageID oldpage = _actual_page;
                _actual_page = value;

                if (!oldpage.Equals(_actual_page) && OnPageChanged != null)
                    OnPageChanged(this, new PageChangedEventArgs(this, oldpage, _actual_page));
            }
        }
        /// <summary>
        /// To provide ReportContext for each page.
        /// </summary>
        public IReportContext this[PageID pageid]
        {
            get
            {
                return GetReportContext(pageid);
            }
        }
        public IReportBase ActualReport
        {
            get
            {
                return _actual_report;
            }
            set
            {
                // Each context's variables are cleared before the dictionary is emptied, so a
                // context still held elsewhere no longer carries the old report's variables.
                foreach (IReportContext context in _pages.Values)
                {
                    context.ReportVariables.RemoveAll();
                }
                _pages.Clear();

                IReportBase oldreport = _actual_report;
                _actual_report = value as ReportBase;
                // The page is reset without raising OnPageChanged; only OnReportChanged fires
                // below, and it fires even when the same report is assigned again.
                _actual_page = PageID.DefinitionView;

                if (OnReportChanged != null)
                    OnReportChanged(this, new ReportChangedEventArgs(this, oldreport, _actual_report));
            }
        }
        public System.Collections.Generic.Dictionary<PageID, IReportContext>.KeyCollection Pages
        {
            get
            {
                return _pages.Keys;
            }
        }
        #endregion
        #endregion
    }
}
