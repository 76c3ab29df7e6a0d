/*
 * Abstract base for sparkline data that holds the plotted values and a benchmark value. Assigning
 * Values computes a cached min/max pair through FindMinMax, while Min, Max and the display bounds
 * are virtual for derived classes to define.
 */
using System;
using System.Collections.Generic;

namespace EvroLix.SpreadsheetDialogs.Sparklines.RenderData
{
    public abstract class RenderData
    {
        protected Tuple<double, double> m_minMaxTuple;
        protected double? m_min;
        protected double? m_max;
        protected double? m_displayMin;
        protected double? m_displayMax;
        
        protected double m_benchmarkValue;
        public double BenchmarkValue
        {
            // A NaN benchmark is reported as 0.
            get { return double.IsNaN(m_benchmarkValue) ? 0 : m_benchmarkValue; }
            set { m_benchmarkValue = value; }
        }

        private IList<double> m_values = new List<double>(0);
        public IList<double> Values
        {
            get { return m_values; }
            set
            {
                if(value == null)
                    throw new ArgumentNullException("Values has to be present!");
                
                m_values = value;
                FindMinMax();
            }
        }

        public bool IsValid
        {
            get { return !double.IsNaN(m_min.Value) && !double.IsNaN(m_max.Value); }
        }
        public virtual double Min { get; set; }
        public virtual double Max { get; set; }
        public virtual double DisplayMin { get; set; }
        public virtual double DisplayMax { get; set; }

        /// <summary>
        /// Computes the pair only once: when m_minMaxTuple is already set it returns at once, so
        /// later Values assignments keep the first result. An empty list gives (0, 0).
        /// </summary>
        protected void FindMinMax()
        {
            if (m_minMaxTuple != null)
                return;

            if (m_values.Count == 0)
            {
                m_minMaxTuple = new Tuple<double, double>(0, 0);
                return;
            }

            double min = double.MaxValue;
            double max = double.MinValue;
            foreach (double value in m_values)
            {
                if (value < min)
                    min = value;
                if (value > max)
                    max = value;
            }

            // A flat series is widened to include zero: all values 5 give (0, 5), all values -3
            // give (-3, 0), and all zeros give (0, 0).
            if (min == max)
            {
                if (max > 0)
                    min = 0;
                else
                    max = 0;
            }

            m_minMaxTuple = new Tuple<double, double>(min, max);
        }
    }
}
