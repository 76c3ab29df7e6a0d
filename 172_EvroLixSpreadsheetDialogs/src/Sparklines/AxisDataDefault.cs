/*
 * Default axis that numbers render-data values by position. It yields 0 through Count-1, and Count
 * is the value count, or 0 when no render data is set.
 */
using System.Collections;


namespace EvroLix.SpreadsheetDialogs.Sparklines
{
    public class AxisDataDefault : AxisData
    {
        #region [Properties] Count

        public override int Count
        {
            get
            {
                return this.RenderData == null ? 0 : this.RenderData.Values.Count;
            }
        }
        #endregion

        #region IndexOf

        /// <summary>
        /// A non-int argument, null included, throws. An int comes back unchanged without a range
        /// check, so IndexOf(7) returns 7 even with 3 values.
        /// </summary>
        public override int IndexOf(object value)
        {
            if (!(value is int))
                throw new System.ArgumentException("Value has to be int");

            return (int)value;
        }
        #endregion

        #region GetEnumerator

        public override IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return i;
            }
        }
        #endregion
    }
}
