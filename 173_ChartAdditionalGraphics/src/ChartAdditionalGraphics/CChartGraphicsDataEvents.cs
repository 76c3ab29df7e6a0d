/*
 * Keeps a raw pointer to an additional-chart-graphics callback given at construction.
 * Dispose(bool) has an empty body, so disposing frees neither the pointer nor its target.
 */
using System;

namespace ChartAdditionalGraphics
{
    internal class CChartGraphicsDataEvents : IDisposable
    {
        private unsafe IAdditionalChartGraphicsCallback* m_pCallback;
        public unsafe CChartGraphicsDataEvents(IAdditionalChartGraphicsCallback* pCallback)
        {
            m_pCallback = pCallback;
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
           Dispose(true);
           GC.SuppressFinalize(this);
        }
        #endregion
    }
}
