/*
 * Holds an exception's message, source and type name as a data contract for JSON, and turns it
 * back into a .NET Exception through an explicit cast.
 */
using System;
using System.Runtime.Serialization;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Exceptions
{
    [DataContract]
    public class JsonException
    {
        private string _message;

        private string _source;

        private string _type;

        [DataMember]
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        [DataMember]
        public string Source
        {
            get { return _source; }
            set { _source = value; }
        }

        [DataMember]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Type is resolved with Type.GetType, so it must be assembly-qualified unless the type
        /// lives in the executing assembly or the core library; an instance created from it keeps
        /// its own default message, since Message and Source are not copied onto it.
        /// </summary>
        public static explicit operator Exception(JsonException exception)
        {
            if (String.IsNullOrEmpty(exception.Type)) return GetException(exception);
            
            System.Type exType = System.Type.GetType(exception.Type);
            
            // An unknown type, one not derived from Exception, or one lacking a public parameterless
            // constructor falls back to a plain Exception.
            return exType == null || !typeof(Exception).IsAssignableFrom(exType) || exType.GetConstructor(System.Type.EmptyTypes) == null ? GetException(exception) : Activator.CreateInstance(exType) as Exception;
        } 

        /// <summary>
        /// Fallback for an empty or unusable Type, keeping both Message and Source.
        /// </summary>
        private static Exception GetException(JsonException exception)
        {
            return new Exception(exception.Message) { Source = exception.Source };
        }
    }
}
