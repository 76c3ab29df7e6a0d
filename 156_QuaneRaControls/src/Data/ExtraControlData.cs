/*
 * Stores extra per-control settings as copyable data objects, with NumericData holding a numeric
 * range and step that Clone copies into a given or a new instance.
 */
namespace QuaneRaControls.Data
{
    internal class ExtraControlData
    {
        /// <summary>
        /// Holds no data itself and returns null; NumericData overrides it to copy its own fields.
        /// </summary>
        public virtual ExtraControlData Clone(ExtraControlData clone)
        {
            return null;
        }
    }

    internal class NumericData : ExtraControlData
    {
        private decimal _maximum;
        private decimal _minimum;
        private decimal _step;

        public NumericData()
        {
            _maximum = decimal.MaxValue;
            _minimum = decimal.MinValue;
            _step = 1;
        }

        public override ExtraControlData Clone(ExtraControlData clone)
        {
            // A non-null argument must be a NumericData, because the result of the as-cast is
            // written to directly.
            NumericData cl;
            if (clone == null)
                cl = new NumericData();
            else
                cl = clone as NumericData;
            cl._maximum = _maximum;
            cl._minimum = _minimum;
            cl._step = _step;
            return cl;
        }

        public decimal Maximum { get { return _maximum; } set { _maximum = value; } }
        public decimal Minimum { get { return _minimum; } set { _minimum = value; } }
        public decimal Step { get { return _step; } set { _step = value; } }
    }
}
