/*
 * Holds three import switches: by default the root object is not ignored, it is overwritten, and
 * objects are matched by ID. Callers change them through the setters.
 */
using System;

namespace EltaNor.Common
{
    public class ImportOptions
    {
        #region Constructors

        public ImportOptions()
        {
            IgnoreRootObject = false;
            OverwriteRootObject = true;
            UseIdComparison = true;
        }

        #endregion

        #region Properties

        public Boolean IgnoreRootObject { get; set; }
        public Boolean OverwriteRootObject { get; set; }
        public Boolean UseIdComparison { get; set; }

        #endregion
    }
}
