using System;

namespace Ixritra.PM.Web.Services
{
	/// <summary>
	/// Contains constants specific to the Web Service exception serialized element names.
	/// </summary>
	/// <remarks>
	/// Serialized exception definition
	/// <code>
	/// &lt;Exception xmlns="urn:schemas-ixritra-com:performance-management:exceptions"&gt;
	///    &lt;Name&gt;Type&lt;/Name&gt;
	///    &lt;Message&gt;Message&lt;/Message&gt;
	///    &lt;Object&gt;AdditionalDataClass&lt;/Object&gt;
	/// &lt;/Exception&gt;
	/// </code>
	/// </remarks>
	public struct WebServiceExceptionXmlElement
	{
		/// <summary>
		/// The namespace value.
		/// </summary>
		public const string Namespace = "urn:schemas-ixritra-com:performance-management:exceptions";

		/// <summary>
		/// The root element.
		/// </summary>
		public const string Exception = "Exception";

		/// <summary>
		/// The exceptions class name.
		/// </summary>
		public const string Name = "Name";

		/// <summary>
		/// The exceptions message.
		/// </summary>
		public const string Message = "Message";

		/// <summary>
		/// The object other properties are held in.
		/// </summary>
		public const string Object = "Object";
	}
}
