using EltaNor.Common;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Class for report parameter type
    /// </summary>
    public class FormulaParameter : FormulaParameterBase
    {
        /// <summary>
        /// Создает новый экземпляр класса FormulaParameter
        /// </summary>
        /// <param name="action">Действие, с которым параметр тесно связан</param>
        public FormulaParameter(IAction action)
            : base(action)
        {   }

        /// <summary>
        /// Gets text which displays in dropdown list boxes
        /// </summary>
        public override string Name
        {
            // The display name is the shared selection prompt rather than a name of its own.
            get { return ActionParameter.SelectText; }
        }

        /// <summary>
        /// Type of parameter
        /// </summary>
        public override ParameterTypes Type
        {
            // This parameter reports its type as Report, not as a formula type, so lookups by
            // ParameterTypes.Report will find it.
            get { return ParameterTypes.Report; }
        }
    }
}
