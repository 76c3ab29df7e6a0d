/*
 * Event arguments carrying one dimension settings object, set in the constructor and read-only to
 * handlers afterward.
 */
using System;

namespace EltaNor.OlapObjectModel
{
    public class DimensionAttributeEventArgs : EventArgs
    {
        #region Properties

        public IDimensionSettings DimensionAttribute { get; private set; }

        #endregion

        public DimensionAttributeEventArgs(IDimensionSettings attribute)
        {
            DimensionAttribute = attribute;
        }
    }
}
