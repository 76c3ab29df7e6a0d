using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Access to the variable values of a definition process
    /// </summary>
    public interface IReportDefinitionVariable : IReportVariable, IVariableBase, ICheckable
    {
        #region History

        /// <summary>
        /// Change history of the variable.
        /// </summary>
        IHistoryCollection History { get; }

        #endregion
    }
}
