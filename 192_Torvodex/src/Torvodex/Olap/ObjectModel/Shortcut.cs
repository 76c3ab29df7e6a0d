/*
 * Wraps a data-provider shortcut as a typed value of an export service parameter: the shortcut
 * goes to the TypedValue base, and UniqueName and Description are forwarded to the wrapped object.
 */
using DorverenData = Dorveren.Reporting.DataProvider;

namespace Torvodex.Olap.ObjectModel
{
    internal class Shortcut : TypedValue, IShortcut
    {
        DorverenData.IShortcut shortcut;
        
        public Shortcut(ExportServiceParameter _parent, DorverenData.IShortcut _shortcut)
            : base(_parent, _shortcut)
        {
            shortcut = _shortcut;
        }
        
        #region IShortcut Members

        public string UniqueName
        {
            get { return shortcut.UniqueName; }
        }

        public string Description
        {
            get { return shortcut.Description; }
        }

        #endregion
    }
}
