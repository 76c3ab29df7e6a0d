/*
 * Empty exception type that ServerListExecutor.Calculate throws when a transformed list uses a
 * formula.
 */
namespace QuaneRa.Executor
    {
    using System;

    public class ExceptionFormulaInList : Exception
        {
        public ExceptionFormulaInList()
            {
            }
        }
    }
