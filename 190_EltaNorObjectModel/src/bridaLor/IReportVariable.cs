/*
 * A report variable extends IVariableBase with its parent context and change events. ValueChanging
 * takes cancel event arguments, unlike ValueChanged, and PropertyChanged has its own argument
 * type.
 */
using System;
using QuateTo.ObjectModel;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportVariable : IVariableBase
    {
        #region Read-Only
        #region Tree Position

        /// <summary>Returns the reference context</summary>
        IReportContext Parent { get; }
        #endregion
        #endregion
        #region Events

        event EventHandler<ReportVariableEventArgs> ValueChanged;
        event EventHandler<ReportVariableCancelEventArgs> ValueChanging;

        event EventHandler<ReportVariablePropertyChangedEventArgs> PropertyChanged;
        #endregion
    }
}
