/*
 * Bundles an execution status with lists of delivered-file strings and error texts, all set once
 * in the constructor and exposed through getter-only properties to event handlers.
 */
using System;
using System.Collections.Generic;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Panes.ReportBookExecution
{
    public class ExecutionFinishedEventArgs : EventArgs
    {
        ExecutionStatus result;
        List<string> deliveredFiles;
        List<string> errors;
        public ExecutionFinishedEventArgs(ExecutionStatus result,
            List<string> deliveredFiles, List<string> errors)
        {
            this.result = result;
            // The lists are stored by reference, not copied, so later changes by the caller show
            // through the properties.
            this.deliveredFiles = deliveredFiles;
            this.errors = errors;
        }
        public ExecutionStatus Result
        {
            get { return result; }
        }
        public List<string> DeliveredFiles
        {
            get { return deliveredFiles; }
        }
        public List<string> Errors
        {
            get { return errors; }
        }
    }
}
