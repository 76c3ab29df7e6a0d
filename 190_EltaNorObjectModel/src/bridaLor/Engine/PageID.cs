using System;

namespace EltaNor.ObjectModel.bridaLor.Engine
{
    /// <summary>
    /// Enumerated values to indicate which page's data should be affected by the method.
    /// </summary>
    public struct PageID
    {
        /// <summary>
        /// Raw page number as the unmanaged side expects it; 0 is the definition view and 1 the
        /// report view.
        /// </summary>
        private UInt32 _pageid;

        /// <summary>
        /// Specific pageID;
        /// </summary>
        /// <param name="pageid">The unmanaged enumerated value.</param>
        [CLSCompliant(false)]
        public PageID(UInt32 pageid) { _pageid = pageid; }

        /// <summary>
        /// Return unamnaged representation of the enumeration.
        /// </summary>
        [CLSCompliantAttribute(false)]
        public UInt32 ToUnmanaged()
        {
            return _pageid;
        }

        /// <summary>
        /// Defines view mode designer
        /// </summary>
        public static PageID DefinitionView = new PageID(0);

        /// <summary>
        /// Defines view mode report
        /// </summary>
        public static PageID ReportView = new PageID(1);
    }
}
