using AlnoLix.Tools.Configuration.WebServices;
using System.Xml;
using System.Xml.Serialization;
namespace AlnoLix.Tools.WebServices_Classes
{
    /// <summary>
    /// Base class of the web service setting serializer
    /// </summary>
	internal abstract class WebServiceSettingSerializerBase : XmlSerializer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected WebServiceSettingSerializerBase()
		{
		}

		/// <summary>
		/// The reader and writer come from WebServiceSettingSerializer, so deriving classes share
		/// one reading and writing implementation.
		/// </summary>
		protected override System.Xml.Serialization.XmlSerializationReader CreateReader()
		{
			return new WebServiceSettingSerializer.BaseReader();
		}

		protected override System.Xml.Serialization.XmlSerializationWriter CreateWriter()
		{
			return new WebServiceSettingSerializer.BaseWriter();
		}
	}
}
