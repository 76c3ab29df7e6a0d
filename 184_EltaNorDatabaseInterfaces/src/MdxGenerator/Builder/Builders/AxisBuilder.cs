/*
 * Gives access to axis names and builds axes. The named properties and Axis(index) pass straight
 * to AxisName, so every builder returns the same name objects that AxisName supplies. The
 * CreateAxis and CreateAxes methods are virtual so that a derived builder can substitute its own
 * axis types.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Builders
{
    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Axes;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Set;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class AxisBuilder : IAxisBuilder
    {

        public IAxisName Columns
        {
            get
            {
                return AxisName.Columns;
            }
        }

        public IAxisName Rows
        {
            get
            {
                return AxisName.Rows;
            }
        }

        public IAxisName Pages
        {
            get
            {
                return AxisName.Pages;
            }
        }

        public IAxisName Chapters
        {
            get
            {
                return AxisName.Chapters;
            }
        }

        public IAxisName Sections
        {
            get
            {
                return AxisName.Sections;
            }
        }

        public IAxisName Axis(int index)
        {
            return AxisName.Axis(index);
        }

        public virtual IAxis CreateAxis(IAxisName axisName)
        {
            // An axis built without a set gets the shared Set.Empty instance, which renders as {}
            // rather than leaving the set null.
            return new Axis(axisName, Set.Empty);
        }

        public virtual IAxis CreateAxis(IAxisName axisName, ISet set)
        {
            return new Axis(axisName, set);
        }

        public virtual IAxis CreateAxis(IAxisName axisName, ISet set, IProperties properties)
        {
            return new Axis(axisName, set, properties);
        }

        /// <summary>
        /// Each call returns a new Axes collection that is not shared with earlier callers.
        /// </summary>
        public virtual IAxes CreateAxes()
        {
            return new Axes();
        }

    }
}
