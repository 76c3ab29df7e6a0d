/*
 * Base data contract for every response, holding only an error object. Derived responses add their
 * own payload members beside it.
 */
using System.Runtime.Serialization;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers {
    [DataContract]
    public class ResponseDefinitionBase {
        private JsonException _jsonException;

        [DataMember(Name = "MetaDataResponse.Exception")]
        public JsonException Exception {
            get { return _jsonException; }
            set { _jsonException = value; }
        }
    }
}
