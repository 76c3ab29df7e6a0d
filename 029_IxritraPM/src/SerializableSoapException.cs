/*
 * Holds the fault fields of a SOAP exception (code name and namespace, actor, detail XML and SOAP
 * stack trace) as plain strings, so the runtime's ISerializable mechanism can carry them. The
 * constructors copy these fields from a SoapException or take them as arguments. The detail node
 * is stored as its outer XML and parsed again into a new node on each read of Detail.
 * GetObjectData and the protected constructor write and read the same five keys, so the two must
 * change together.
 */
using System;
using System.Runtime.Serialization;
using System.Web.Services.Protocols;
using System.Xml;

namespace Ixritra.PM
{
	// Summary description:
	// 	This is the exception that is thrown when an XML Web service method
	// 	is called and an unhandled exception occurs. This should be thrown
	// 	from all web methods that have unhandled exceptions.
	[Serializable]
	public class SerializableSoapException : ApplicationException, ISerializable
	{
		/// <summary>
		/// Each key read here must have been written by GetObjectData; GetString throws
		/// SerializationException if a key is missing. Fields that were null when written come back
		/// null.
		/// </summary>
		protected SerializableSoapException(SerializationInfo data, StreamingContext context) : base(data, context)
        {
			// The serialization process calls this constructor instead
			// of Message to get information about the exception.
            _actor = data.GetString("Actor");
            _codeXmlQualifiedName = data.GetString("CodeXmlQualifiedName");
            _codeXmlQualifiedNameNamespace = data.GetString("CodeXmlQualifiedNameNamespace");
            _detail = data.GetString("Detail");
            _soapStackTrace = data.GetString("SoapStackTrace");
		}

        /// <summary>
        /// soapException.Code is dereferenced with no check. A detail with empty outer XML is
        /// stored as null, the same as having no detail.
        /// </summary>
        public SerializableSoapException(SoapException soapException) : base(soapException.Message, soapException.InnerException)
        {
            _actor = soapException.Actor;
            _codeXmlQualifiedName = soapException.Code.Name;
            _codeXmlQualifiedNameNamespace = soapException.Code.Namespace;
            if ( (soapException.Detail != null) && (soapException.Detail.OuterXml.Length > 0) )
            {
                _detail = soapException.Detail.OuterXml;
            }
            else
            {
                _detail = null;
            }
            // The source's trace is kept as SoapStackTrace, because this exception's own base
            // trace only covers where it is thrown.
            _soapStackTrace = soapException.StackTrace;
        }

		/// <summary>
		/// Constructors that take an XmlQualifiedName copy its Name and Namespace; actor and detail
		/// stay null unless they are passed in.
		/// </summary>
		public SerializableSoapException(string message, XmlQualifiedName qualifiedName) : base(message)
        {
            _codeXmlQualifiedName = qualifiedName.Name;
            _codeXmlQualifiedNameNamespace = qualifiedName.Namespace;
		}

        /// <summary>
        /// All SOAP fields stay null; only the message is set.
        /// </summary>
        public SerializableSoapException(string message) : base(message)
        {
        }

		public SerializableSoapException(string message, Exception exception) : base(message, exception)
        {
		}

		public SerializableSoapException(string message, XmlQualifiedName qualifiedName, Exception exception) : base(message, exception)
        {
            _codeXmlQualifiedName = qualifiedName.Name;
            _codeXmlQualifiedNameNamespace = qualifiedName.Namespace;
        }

		public SerializableSoapException(string message, XmlQualifiedName qualifiedName, string actor) : base(message)
		{
            _actor = actor;
	        _codeXmlQualifiedName = qualifiedName.Name;
            _codeXmlQualifiedNameNamespace = qualifiedName.Namespace;
		}

		public SerializableSoapException(string message, XmlQualifiedName qualifiedName, string actor, Exception exception) : base(message, exception)
        {
            _actor = actor;
            _codeXmlQualifiedName = qualifiedName.Name;
            _codeXmlQualifiedNameNamespace = qualifiedName.Namespace;
        }

		public SerializableSoapException(string message, XmlQualifiedName qualifiedName, string actor, XmlNode detailNode) : base(message)
		{
            _actor = actor;
            _codeXmlQualifiedName = qualifiedName.Name;
            _codeXmlQualifiedNameNamespace = qualifiedName.Namespace;
            // Uses the same empty-to-null rule for detail as the SoapException constructor.
            if ( (detailNode != null) && (detailNode.OuterXml.Length > 0) )
            {
                _detail = detailNode.OuterXml;
            }
            else
            {
                _detail = null;
            }
		}

		public SerializableSoapException(string message, XmlQualifiedName qualifiedName, string actor, XmlNode detailNode, Exception exception) : base(message, exception)
        {
            _actor = actor;
            _codeXmlQualifiedName = qualifiedName.Name;
            _codeXmlQualifiedNameNamespace = qualifiedName.Namespace;
            if ( (detailNode != null) && (detailNode.OuterXml.Length > 0) )
            {
                _detail = detailNode.OuterXml;
            }
            else
            {
                _detail = null;
            }
        }

        // matches the SoapException behavior
        public XmlQualifiedName Code
        {
            get
            {
                // A new instance is built from the two stored strings on every read.
                XmlQualifiedName qualifiedCode = new XmlQualifiedName(_codeXmlQualifiedName, _codeXmlQualifiedNameNamespace);
                return qualifiedCode;
            }
        }

        // matches the SoapException behavior
        public string Actor
        {
            get
            {
                return _actor;
            }
        }

		// matches the SoapException behavior
        public XmlNode Detail
        {
            get
            {
                // Parsed from the stored XML on every read, so each call returns a node from a new
                // XmlDocument, and changes made to it are not kept.
                XmlNode detailNode = CreateDetailNode();
                return detailNode;
            }
        }

        // matches the SoapException behavior
        public string SoapStackTrace
        {
            get
            {
                return _soapStackTrace;
            }
        }

		// matches the SoapException behavior
		// output is formatted to conform to the SoapException behavior
        public override string StackTrace
        {
            get
            {
				string stackTrace = string.Empty;

                // A SOAP trace "A" and base trace "B" give "A\r\n\r\nB". A SOAP trace with no base
                // trace gives "A\r\n". With no SOAP trace the result is empty, even when a base
                // trace exists.
                if (_soapStackTrace != null)
                {
                    stackTrace += _soapStackTrace + "\r\n";
                }

                if ( (stackTrace.Length > 0) && (base.StackTrace != null) && (base.StackTrace.Length > 0) )
                {
                    stackTrace += "\r\n" + base.StackTrace;
                }

                return stackTrace;
            }
		}

		/// <summary>
		/// Base data is added first, so the serialization constructor's base(data, context) call
		/// can restore the message and inner exception.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo data, StreamingContext context)
		{
			// Called by the serialization process. This implementation
			// adds our data to the SerializationInfo object.
			base.GetObjectData(data, context);
			data.AddValue("Actor", _actor);
			data.AddValue("CodeXmlQualifiedName", _codeXmlQualifiedName);
			data.AddValue("CodeXmlQualifiedNameNamespace", _codeXmlQualifiedNameNamespace);
			data.AddValue("Detail", _detail);
			data.AddValue("SoapStackTrace", _soapStackTrace);
		}

        /// <summary>
        /// Returns null when no detail was stored; otherwise the stored text is loaded and its root
        /// element is returned.
        /// </summary>
        private XmlNode CreateDetailNode()
        {
            XmlNode detailNode = null;

            if ( (_detail != null) && (_detail.Length > 0) )
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(_detail);
                detailNode = doc.DocumentElement;
            }

            return detailNode;
        }

        #region Private member fields

        // exception Code property
        private string _codeXmlQualifiedName;
        /// <summary>
        /// The code is kept as two strings, name and namespace, which the Code property combines
        /// again.
        /// </summary>
        private string _codeXmlQualifiedNameNamespace;
        // exception Actor property
        private string _actor;
        // exception Detail property
        private string _detail;
        // exception SoapStackTrace property
        private string _soapStackTrace;

        #endregion
    }
}
