/*
 * Exception with fixed text, reporting an add through a read-only calculation collection; the
 * internal constructor limits creation to this assembly.
 */
namespace Torvodex.Olap.ObjectModel
{
    public class ReadOnlyCalculationCollection : System.ApplicationException
    {
        internal ReadOnlyCalculationCollection() : base()
        { }

        public override string Message
        {
            get
            {
                return "This calculation collection is read-only. No calculation can be added through this collection.";
            }
        }
    }
}
