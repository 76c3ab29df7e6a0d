/*
 * Hands out axis names from the supplied builder with consecutive indexes 0, 1, 2 and so on, one
 * per call.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Axes
{
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class AxisNameGenerator
    {

        private readonly IAxisBuilder _axisBuilder;
        private int _nextAxisIndex;

        public AxisNameGenerator(IAxisBuilder axisBuilder)
        {
            _axisBuilder = axisBuilder;
        }

        internal IAxisName GetAxisName()
        {
            // checked makes the increment throw OverflowException at int.MaxValue instead of
            // wrapping to a negative index.
            return _axisBuilder.Axis(checked(_nextAxisIndex++));
        }

    }
}
