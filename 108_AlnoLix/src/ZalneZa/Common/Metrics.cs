/*
 * Five static readonly GUIDs serve as metric identifiers: MemoryUsageMetricId,
 * ProcessorLoadMetricId, TheadCountMetricId, RequestCountMetricId and CustomMetricId; each is
 * parsed once when the class is first used.
 */
namespace ZalneZa.Common
{
    using System;

    /// <summary>
    /// Class with common metric IDs
    /// </summary>
    public static class Metrics
    {
        public static readonly Guid MemoryUsageMetricId = new Guid("ca1c5fa5-19a5-4e17-b983-af7a55f17261");
        public static readonly Guid ProcessorLoadMetricId = new Guid("68d4c4f8-97f2-4fda-bd32-f4cd768511f4");
        public static readonly Guid TheadCountMetricId = new Guid("21b7de6b-21ef-4966-88e9-944e904203c6");
        public static readonly Guid RequestCountMetricId = new Guid("9fedf0a7-2257-4ff1-a8e7-b0e78eb4ddeb");
        public static readonly Guid CustomMetricId = new Guid("559b163a-b09e-41a5-b7dc-2abc563f4c94");
    }
}
