using System;

namespace Ixritra.PM.Planning.Alea
{
	/// <summary>
	/// The Alea XML document (Alea:Document) that holds the requests sent to the Alea server
	/// and the answers it returns, one Request per request sent.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.misag.com")]
	[System.Xml.Serialization.XmlRootAttribute("Document", Namespace="http://www.misag.com", IsNullable=false)]
	public partial class DocumentType {

		/// <remarks />
		[System.Xml.Serialization.XmlElementAttribute("Request")]
		public RequestType[] Request;
	}

	/// <summary>
	/// One request of an Alea document; in an answer its items are the Return and Error
	/// elements of that request.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.misag.com")]
	public partial class RequestType {

		/// <remarks />
		[System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorType))]
		[System.Xml.Serialization.XmlElementAttribute("Return", typeof(ReturnType))]
		[System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
		public object[] Items;

		/// <remarks />
		[System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ItemsChoiceType1[] ItemsElementName;

		/// <remarks />
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string RequestID;

		/// <remarks />
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Class;
	}

	/// <summary>
	/// An error the Alea server reports for a request.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.misag.com")]
	public partial class ErrorType {

		/// <remarks />
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ErrorID;

		/// <remarks />
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value;
	}

	/// <summary>
	/// The return of a request; an ErrorID tells that the request failed.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.misag.com")]
	public partial class ReturnType {

		/// <remarks />
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ErrorID;

		/// <remarks />
		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value;
	}
}
