using System;
using System.Drawing.Printing;
using System.Linq;

namespace EltaNor.Common
{
    /// <summary>
    /// Paper sources by their raw kind, beside PaperSizes: a stored source is its RawKind, and the
    /// default sentinel (RawKind -1) stands for the printer's default source.
    /// </summary>
    public sealed class PaperSources
    {
        private static readonly PaperSource defaultSource = new PaperSource() { SourceName = "<Default>", RawKind = -1 };

        public static PaperSource DefaultSource
        {
            get { return defaultSource; }
        }

        /// <summary>
        /// -1 gives the default sentinel; any other raw kind a source of that kind (sources are
        /// printer-specific, so there is no fixed catalogue to look them up in).
        /// </summary>
        public static PaperSource FindOrCreate(int rawKind)
        {
            if (rawKind == defaultSource.RawKind)
                return defaultSource;
            return new PaperSource() { RawKind = rawKind, SourceName = ((PaperSourceKind)rawKind).ToString() };
        }

        /// <summary>
        /// The default sentinel maps to the printer's default source; any other value to the
        /// printer's source of the same RawKind, or null when the printer lacks it.
        /// </summary>
        public static PaperSource Resolve(PrinterSettings settings, PaperSource value)
        {
            if (value == defaultSource)
                return settings.DefaultPageSettings.PaperSource;
            return settings.PaperSources.Cast<PaperSource>().FirstOrDefault(source => source.RawKind == value.RawKind);
        }

        /// <summary>
        /// Compares only RawKind; two nulls are equal, a single null is not.
        /// </summary>
        public static bool Equals(PaperSource a, PaperSource b)
        {
            if (a == null && b == null)
                return true;
            if (a == null || b == null)
                return false;
            return a.RawKind == b.RawKind;
        }
    }
}
