/*
 * Abstract enumerable axis tied to a RenderData object. Subclasses supply Count, IndexOf and the
 * enumeration, while this base stores the render data and fixes Step at 1.
 */
using System.Collections;

namespace EvroLix.SpreadsheetDialogs.Sparklines
{
    public abstract class AxisData : IEnumerable
    {
        private EvroLix.SpreadsheetDialogs.Sparklines.RenderData.RenderData _renderData;

        public abstract int Count { get; }
        public abstract int IndexOf(object value);
        public abstract IEnumerator GetEnumerator();

        public RenderData.RenderData RenderData
        {
            get { return _renderData; }
            set { _renderData = value; }
        }
        public int Step
        {
            get { return 1; }
        }
    }
}
