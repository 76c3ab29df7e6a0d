/*
 * Wraps one report parameter type, fixed at construction, in an internal read-only field.
 */
namespace EvroLix.Forms
{
    class ReportTypeData
    {
        internal readonly EltaNor.ObjectModel.bridaLor.ReportParameterType Type;

        internal ReportTypeData(EltaNor.ObjectModel.bridaLor.ReportParameterType type)
        {
            Type = type;
        }
    }
}
