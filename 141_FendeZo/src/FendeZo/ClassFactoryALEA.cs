using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace FendeZo
{
    /// <summary>
    /// Factory methods are virtual so a derived factory can substitute its own Alea or Aleas types
    /// without changing callers.
    /// </summary>
    class ClassFactoryALEA
    {
        protected internal ClassFactoryALEA() { }

        /// <summary>
        /// create a single Alea object
        /// </summary>
        /// <param name="Parent">Parent collection of the requested object</param>
        /// <param name="ReadOnly">true if the collection should be readonly</param>
        /// <returns></returns>
        protected internal virtual Alea CreateAlea(DataCollectionBase Parent, bool ReadOnly)
        {
            return new Alea(Parent, ReadOnly);
        }

        /// <summary>
        /// create a collection to hold Alea objects
        /// </summary>
        /// <param name="Parent">Parent collection of the requested object</param>
        /// <param name="ReadOnly">true if the collection should be readonly</param>
        /// <returns></returns>
        protected internal virtual Aleas CreateAleas(DataObjectBase Parent, bool ReadOnly)
        {
            return new Aleas(Parent, ReadOnly);
        }
    }
}
