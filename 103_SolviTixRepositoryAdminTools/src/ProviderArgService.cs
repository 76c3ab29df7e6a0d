/*
 * Base for services run per database provider: subclasses override the Run method for each
 * provider they handle and set Result. Any method left unoverridden throws
 * NotImplementedException.
 */
using System;

namespace SolviTix.Repository.AdminTools
{
    public abstract class ProviderArgService<T>
    {
        public T Result { get; protected set; }

        public virtual void RunOracle()
        {
            throw new NotImplementedException();
        }

        public virtual void RunMicrosoft()
        {
            throw new NotImplementedException();
        }

        public virtual void RunFallback()
        {
            throw new NotImplementedException();
        }
    }
}
