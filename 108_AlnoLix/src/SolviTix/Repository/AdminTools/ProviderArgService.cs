/*
 * Base for services that produce a typed Result with one Run method per database provider: Oracle,
 * Microsoft and a fallback. A subclass stores its output in Result. Any Run method it does not
 * override throws NotImplementedException, so each provider branch a subclass may be run with must
 * be overridden.
 */
using ZalneZa.Common.CommandLine;
using System;

namespace SolviTix.Repository.AdminTools
{
    public abstract class ProviderArgService<T> : IArgumentService<T>
    {
        /// <summary>
        /// Only this class and its subclasses can set the value; it stays at default(T) until a Run
        /// method assigns it.
        /// </summary>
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

        #region CTOR

        protected ProviderArgService()
        {
        }

        #endregion
    }
}
