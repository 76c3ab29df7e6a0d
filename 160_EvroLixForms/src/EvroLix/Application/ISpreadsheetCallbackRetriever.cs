using EltaNor.ObjectModel.bridaLor.Engine;

namespace EvroLix.Application
{
    /// <summary>
    /// Gives the spreadsheet callback of one engine.
    /// </summary>
    public interface ISpreadsheetCallbackRetriever
    {
        ISpreadsheetCallback GetSpreadsheetCallback(EngineID engine);
    }
}
