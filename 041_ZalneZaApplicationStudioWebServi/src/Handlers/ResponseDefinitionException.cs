/*
 * Wraps an Exception and exposes its message, source and runtime type name as strings. The
 * properties read the wrapped object on each access, so passing null to the constructor makes
 * every getter throw NullReferenceException.
 */
using System;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers {
    public class ResponseDefinitionException {
        private Exception _exception;

        public ResponseDefinitionException(Exception ex) {
            _exception = ex;
        }

        public string Message {
            get { return _exception.Message; }
        }

        public string Source {
            get { return _exception.Source; }
        }

        public string Type {
            get { return _exception.GetType().ToString(); }
        }
    }
}
