/*
 * Builds a sparkline renderer for a sparkline group. The group's axis data source type picks the
 * axis data object, then the group's style type picks the renderer class that gets the style and
 * that axis data. An unrecognised style type yields the shared empty renderer.
 */
using System;
using EvroLix.SpreadsheetDialogs.Sparklines.Model;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Renderer
{
    public class SparklineRendererFactory
    {
        /// <summary>
        /// Returns the same instance that CreateRenderer falls back to for unrecognised style
        /// types.
        /// </summary>
        public static SparklineRenderer Empty
        {
            get
            {
                return EmptyRenderer.Empty;
            }
        }

        public static SparklineRenderer CreateRenderer(SparklineGroup sparklineGroup)
        {
            // The axis data is chosen apart from the style type, so every renderer kind follows
            // the same axis selection rules.
            AxisData axisData = GetAxisData(sparklineGroup);

            switch (sparklineGroup.Style.Type)
            {
                case SparklineType.Line:
                    return new LineRenderer(sparklineGroup.Style,axisData);

                case SparklineType.Benchmark:
                    return new BenchmarkRenderer(sparklineGroup.Style, axisData);

                case SparklineType.Column:
                    return new ColumnRenderer(sparklineGroup.Style, axisData);

                case SparklineType.WinLoss:
                    return new WinLossRenderer(sparklineGroup.Style, axisData);

                case SparklineType.Bar:
                    return new BarRenderer(sparklineGroup.Style, axisData);
                default:
                    return EmptyRenderer.Empty;
            }
        }

        private static AxisData GetAxisData(SparklineGroup sparklineGroup)
        {
            switch (sparklineGroup.AxisDataSourceType)
            {
                
                case AxisDataSourceType.AutoIndex:
                    return new AxisDataDefault();
                case AxisDataSourceType.String:
                    return new AxisDataString();
                case AxisDataSourceType.Date:
                    return new AxisDataDate();
                // Any unlisted source type gets the same auto-index axis as AutoIndex.
                default:
                    return new AxisDataDefault();
            }
        }
    }
}
