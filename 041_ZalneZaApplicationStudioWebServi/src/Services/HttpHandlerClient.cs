/*
 * Sends request definitions to an HTTP handler and turns its JSON answers into response objects.
 * Post serializes the definition, form-encodes it under the definition's UrlParam and posts it to
 * Url. The reply then passes through GetResponse from the WebRequest to its text, and from the
 * text to a typed object. A response that carries an Exception is raised as an error instead of
 * being returned. Url must be set before Post, through the constructor, the protected setter or an
 * override.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services
{
    public class HttpHandlerClient
    {
        private string _url;

        public virtual string Url
        {
            get { return _url; }
            protected set { _url = value; }
        }

        /// <summary>
        /// Leaves Url null, so WebRequest.Create throws on Post unless a subclass sets or overrides
        /// Url.
        /// </summary>
        public HttpHandlerClient()
        {
        }

        public HttpHandlerClient(string url)
        {
            Url = url;
        }

        /// <summary>
        /// Posts the definition's JSON to Url as the form field named by its UrlParam, which the
        /// handler reads from its request parameters, and reads the JSON answer.
        /// </summary>
        public virtual T Post<T>(RequestDefinitionBase definition) where T : ResponseDefinitionBase
        {
            WebRequest request = WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // For UrlParam "q" and JSON {"Repository":"r"}, the body is
            // q=%7B%22Repository%22%3A%22r%22%7D.
            byte[] body = Encoding.UTF8.GetBytes(definition.UrlParam + "=" + Uri.EscapeDataString(GetJson(definition)));
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(body, 0, body.Length);
            }
            return GetResponse<T>(request);
        }

        protected virtual string GetJson(Object definition)
        {
            // Uses the runtime type, so members that a subclass adds are serialized too.
            DataContractJsonSerializer jsonSerialize = new DataContractJsonSerializer(definition.GetType());

            using (MemoryStream stream = new MemoryStream())
            {
                jsonSerialize.WriteObject(stream, definition);

                return Encoding.UTF8.GetString(stream.ToArray());
            }         
        }

        protected virtual T GetResponse<T>(WebRequest request) where T : ResponseDefinitionBase
        {
            if (request == null) return default(T); 
                    
            // For an HTTP URL, a non-success status raises a WebException here instead of
            // returning.
            WebResponse response = request.GetResponse();

            if (response == null) return default(T);

            Stream responseStream = response.GetResponseStream();

            if (responseStream == null) return default(T);               
                
            using (StreamReader reader = new StreamReader(responseStream))
            {
                return GetResponse<T>(reader.ReadToEnd());   
            }                  
        }

        protected T GetResponse<T>(string response) where T : Handlers.ResponseDefinitionBase
        {
            // Re-encodes the text as UTF-16, which the JSON reader detects from the bytes.
            MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(response));

            try
            {
                DataContractJsonSerializer jsonSerialize = new DataContractJsonSerializer(typeof(T));

                T result = jsonSerialize.ReadObject(stream) as T;

                // A body that deserializes to null gives null to the caller.
                if (result == null) return default(T);

                if (result.Exception != null)
                {
                    // The outer exception repeats the message and wraps, as its inner exception,
                    // the one produced by JsonException's explicit cast.
                    throw new Exception(result.Exception.Message, (Exception)result.Exception);
                }
                else
                {
                    return result;
                }
            }
            finally
            {
                if (stream != null) stream.Dispose();
            }
        }                                              
    }
}
