/*
 * A property info with no state of its own; Clone returns a new, empty Children.
 */
namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo
{
    public class Children:PropertyInfo
    {

        #region Overrides of PropertyInfo

        public override PropertyInfo Clone()
        {
            return new Children();
        }

        #endregion
    }
}
