using System;

namespace ZalneZa.Common
{
    /// <summary>
    /// Standard metrics returned by <see cref="IMetricsInfo.GetMetrics"/>.
    /// </summary>
    public static class Metrics
    {
        /// <summary>
        /// Memory usage metric GUID.
        /// </summary>
        public static readonly Guid MemoryUsageMetricId = new Guid("CA1C5FA5-19A5-4e17-B983-AF7A55F17261");

        /// <summary>
        /// Processor load metric GUID.
        /// </summary>
        public static readonly Guid ProcessorLoadMetricId = new Guid("68D4C4F8-97F2-4fda-BD32-F4CD768511F4");

        /// <summary>
        /// Threads count metric GUID.
        /// </summary>
        public static readonly Guid TheadCountMetricId = new Guid("21B7DE6B-21EF-4966-88E9-944E904203C6");

        /// <summary>
        /// Request count metric GUID.
        /// </summary>
        public static readonly Guid RequestCountMetricId = new Guid("9FEDF0A7-2257-4ff1-A8E7-B0E78EB4DDEB");

        /// <summary>
        /// Custom metric GUID.
        /// </summary>
        public static readonly Guid CustomMetricId = new Guid("559b163a-b09e-41a5-b7dc-2abc563f4c94");
    }
}
