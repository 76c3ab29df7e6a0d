/*
 * Keeps SSOSecurityValidatorException objects in a CollectionBase list; Add and the get-only
 * indexer cast to and from that exception type.
 */
using System.Collections;

namespace AlnoLix.ServerLibrary
{
    /// <summary>
    /// Strongly typed collection of args
    /// </summary>
    public class SSOSecurityValidatorExceptions : CollectionBase
    {
        public virtual void Add(SSOSecurityValidatorException exception)
        {
            this.List.Add(exception);
        }

        public virtual SSOSecurityValidatorException this[int index]
        {
            get { return (SSOSecurityValidatorException)this.List[index]; }
        }
    }
}
