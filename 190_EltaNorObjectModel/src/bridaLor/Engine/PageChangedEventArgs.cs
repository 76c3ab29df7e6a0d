/*
 * Event data for a page change: it carries the previous and the new PageID together with the
 * engine context, all set by the internal constructor and exposed read-only.
 */
using System;

namespace EltaNor.ObjectModel.bridaLor.Engine
{
    public class PageChangedEventArgs : System.EventArgs
    {
        PageID _oldpage;
        PageID _newpage;
        IEngineContext _engine;

        internal PageChangedEventArgs(IEngineContext engine, PageID oldpage, PageID newpage)
            : base()
        {
            _engine = engine;
            _oldpage = oldpage;
            _newpage = newpage;
        }

        public PageID OldPage
        {
            get { return _oldpage; }
        }

        public PageID NewPage
        {
            get { return _newpage; }
        }

        public IEngineContext Engine { get { return _engine; } }
    }
}
