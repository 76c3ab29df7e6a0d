using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Web.Services.Protocols;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Lifetime;
using Ixritra.PM.Diagnostics;



namespace Ixritra.PM.Web.Services
{
	/// <summary>
	/// Restores exceptions that were carried in the detail of a <see cref="SoapException"/>.
	/// </summary>
	public class ExceptionSerialization
	{
		public static Exception DeserializeSoapException(
			SoapException soapException)
		{
			if (soapException == null)
			{
				throw new ArgumentNullException("soapException");
			}

			Exception deserializedException = soapException;

			try
			{
				XmlNode exDetailsNode = soapException.Detail;

				XmlNamespaceManager nsman = new XmlNamespaceManager(exDetailsNode.OwnerDocument.NameTable);
				nsman.AddNamespace("ex", "urn:schemas-ixritra-com:performance-management:exceptions");

				XmlNode list = exDetailsNode.SelectSingleNode("ex:Exception", nsman);

				if (list != null )
				{
					XmlNode x = list.SelectSingleNode("ex:Object",nsman);
					byte[] tempBytes = System.Convert.FromBase64String(x.InnerText);
					string tempStr = Encoding.ASCII.GetString(tempBytes);
					
					#if DEBUG
					TraceFormat.Verbose("Exception DetailsNode is = \r\n" + tempStr + "\r\n\r\n", "ExSerialize");
					#endif
 
					// Convert the decoded string to stream...   
					MemoryStream newMemory  = new MemoryStream();
					StreamWriter sw = new StreamWriter(newMemory);
					sw.Write(tempStr); 
					sw.Flush();

					// Now seek the stream to begin reading at the beginning...  
					newMemory.Seek(0, SeekOrigin.Begin); 

					// Create the object that will be used to convert the xml string
					// to our original Exception derived object.
					SoapFormatter formatter = new SoapFormatter();

					// Bind to this type         
					formatter.Binder = new ExceptionBinder();
					deserializedException = (Exception) formatter.Deserialize(newMemory);         
				}
			}
			catch (Exception ex)
			{
				TraceFormat.Exception("Unable to deserialize the exception contained in a SoapException [" + soapException.Message + "].", ex);
				deserializedException = soapException;
			}
			
			return deserializedException;
		}
	}

}
