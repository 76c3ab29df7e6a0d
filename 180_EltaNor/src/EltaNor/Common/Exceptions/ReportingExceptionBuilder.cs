/*
 * Builds exceptions through the injected factory, always handing it the message together with the
 * object-model root given at construction. Each Throw overload throws whatever the matching Create
 * overload returns.
 */
using System;

namespace EltaNor.Common.Exceptions
{
    public class ReportingExceptionBuilder<T> : IReportingExceptionBuilder
        where T : IExceptionFactory

    {
        private IObjectModelRoot _root;
        private IExceptionFactory _factory;

        public ReportingExceptionBuilder(IObjectModelRoot root, IExceptionFactory factory)
        {
            _root = root;
            _factory = factory;
        }

        public void Throw(string description)
        {
            throw Create(description);
        }
        public void Throw(string description, Exception e)
        {
            throw Create(description, e);
        }

        public Exception Create(string description)
        {
            return _factory.CreateException(description, _root);
        }

        public Exception Create(string description, Exception e)
        {
            // The cause is folded into the message text, e.g. "Load failed", then an "Exception :"
            // line, then e.ToString(), because the factory receives only a string and the root.
            string errorDescription = description + "\nException :\n" + e.ToString();
            return _factory.CreateException(errorDescription, _root);
        }

    }

}
