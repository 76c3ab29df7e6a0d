/*
 * Render data whose range fills itself in lazily. Each bound getter calls FindMinMax the first
 * time it is read and caches the matching item of the computed tuple. Display bounds default to
 * the same data min and max. The setters replace the cached values, so the computed ones are then
 * skipped.
 */
using EvroLix.SpreadsheetDialogs.Sparklines.RenderData;


namespace EvroLix.SpreadsheetDialogs.Sparklines.RenderData
{
    public class RenderDataNormalized : RenderData
    {
        public override double Min
        {
            get
            {
                // A null backing field means no value has been computed or set yet.
                if (m_min == null)
                {
                    FindMinMax();
                    m_min = m_minMaxTuple.Item1;
                }
                return (double)m_min;
            }
            set { m_min = value; }
        }

        public override double Max
        {
            get
            {
                if (m_max == null)
                {
                    FindMinMax();
                    m_max = m_minMaxTuple.Item2;
                }
                return (double)m_max;
            }
            set { m_max = value; }
        }

        public override double DisplayMin
        {
            get
            {
                if (m_displayMin == null)
                {
                    FindMinMax();
                    // The display minimum comes from the same tuple item as Min, so the two match
                    // unless one of them is set.
                    m_displayMin = m_minMaxTuple.Item1;
                }
                return (double)m_displayMin;
            }
            set { m_displayMin = value; }
        }

        public override double DisplayMax
        {
            get
            {
                if (m_displayMax == null)
                {
                    FindMinMax();
                    m_displayMax = m_minMaxTuple.Item2;
                }
                return (double)m_displayMax;
            }
            set { m_displayMax = value; }
        }
    }
}
