/*
 * Holds four callback objects supplied through Init and hands them to managed code, three through
 * read-only properties and the spreadsheet one per engine through a retriever. Until Init runs,
 * every property returns null. Init may be called again, which replaces all four at once.
 */
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.OlapObjectModel;
using EvroLix.InteropSqlGenerator;
using EltaNor.CommonObjectModel;

namespace EvroLix.Application
{
    /// <summary>
    /// Provides access to the native implementation of the application from the managed code
    /// </summary>
    public sealed class ManagedCallbacks
    {
        private INativeCallback nativeCallback;
        private ICalculationCallback calculationCallback;
        private IDialogCallback dialogCallback;
        private ISpreadsheetCallbackRetriever spreadsheetCallback;

        public ManagedCallbacks()
        {
            
        }

        public void Init(
            INativeCallback native, ICalculationCallback calc, 
            IDialogCallback dialog, ISpreadsheetCallbackRetriever retriever)
        {
            nativeCallback = native;
            calculationCallback = calc;
            dialogCallback = dialog;
            spreadsheetCallback = retriever;
        }

        /// <summary>
        /// Native function group
        /// </summary>
        public INativeCallback Native
        {
            get { return nativeCallback; }
        }

        /// <summary>
        /// Calculation callback set
        /// </summary>
        public ICalculationCallback Calculations
        {
            get { return calculationCallback; }
        }

        /// <summary>
        /// Dialog functions group
        /// </summary>
        public IDialogCallback Dialogs
        {
            get { return dialogCallback; }
        }

        /// <summary>
        /// Delegates to the retriever stored by Init; calling this before Init throws
        /// NullReferenceException.
        /// </summary>
        public ISpreadsheetCallback GetSpreadsheetCallback(EngineID engine)
        {
            return spreadsheetCallback.GetSpreadsheetCallback(engine);
        }
    }
}
