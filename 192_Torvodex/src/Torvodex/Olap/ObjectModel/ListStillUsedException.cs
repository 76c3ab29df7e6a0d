/*
 * Exception that carries the list still in use plus the underlying exception as InnerException;
 * the base gets an empty message and Message returns fixed text.
 */
using System;

namespace Torvodex.Olap.ObjectModel
{
    public class ListStillUsedException : System.ApplicationException
    {
        private IList list;

        internal ListStillUsedException(IList _list, Exception inner) : base("", inner)
        {
            list = _list;
        }

        public override string Message
        {
            get
            {
                return "List is still used in a report or Point Of View.";
            }
        }

        public IList List
        {
            get
            {
                return list;
            }
        }
    }
}
