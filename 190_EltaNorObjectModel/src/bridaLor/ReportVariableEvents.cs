/*
 * Defines the event arguments for report variables. One wraps an added variable through the base
 * added-event type. One is a cancelable argument carrying a proposed new string value. One names a
 * variable and which of its properties changed. All constructors are internal, so only this
 * assembly can create these arguments.
 */
using System;
using System.ComponentModel;

namespace EltaNor.ObjectModel.bridaLor
{
    public class ReportVariableEventArgs : AlnoLix.ObjectModel.AddedEventArgs<IReportVariable>
    {
        internal ReportVariableEventArgs(IReportVariable variable)
            : base(variable)
        {
        }
    }

    public class ReportVariableCancelEventArgs : CancelEventArgs
    {
        private string newValue;

        internal ReportVariableCancelEventArgs(string _newValue)
        {
            newValue = _newValue;
        }

        /// <summary>
        /// The value is read-only, so handlers can veto the change through the inherited Cancel
        /// flag but cannot alter the value.
        /// </summary>
        public string NewValue { get { return newValue; } }
    }

    public class ReportVariablePropertyChangedEventArgs : EventArgs
    {
        private ReportVariableProperty _property;
        private IReportVariable _variable;

        internal ReportVariablePropertyChangedEventArgs(IReportVariable variable, ReportVariableProperty property)
        {
            _variable = variable;
            _property = property;
        }

        public IReportVariable Variable { get { return _variable; } }
        public ReportVariableProperty Property { get { return _property; } }
    }
}
