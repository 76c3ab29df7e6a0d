using System;
using System.Web.Services.Protocols;
using System.IO;

namespace Ixritra.PM.Web 
{
	/// <summary>
	/// Summary description for TraceSoapExtension.
	/// </summary>
	public class TraceSoapExtension : System.Web.Services.Protocols.SoapExtension
	{
		/// <summary>
		/// _systemStream is the stream handed to ChainStream, and _ourStream is the memory buffer
		/// returned in its place. The framework serializes into and deserializes from the buffer.
		/// </summary>
		private Stream _systemStream;
		private Stream _ourStream;

		/// <summary>
		/// Method needed for stream overridding.
		/// </summary>
		/// <param name="methodInfo"></param>
		/// <param name="attribute"></param>
		/// <returns></returns>
		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return null;
		}

		/// <summary>
		/// Method needed for stream overridding.
		/// </summary>
		/// <param name="WebServiceType"></param>
		/// <returns></returns>
		public override object GetInitializer(Type WebServiceType)
		{
			return null;
		}
	
		/// <summary>
		/// Method needed for stream overridding.
		/// </summary>
		/// <param name="initializer"></param>
		public override void Initialize(object initializer)
		{
		}

		/// <summary>
		/// Method used to tag the trace file to determine if the soap call is request or response
		/// </summary>
		/// <param name="message"></param>
		public override void ProcessMessage(SoapMessage message)
		{
			string fileName = null; 

			switch (message.Stage) 
			{
				// The serialized message sits only in the buffer and must be copied to the real
				// stream or nothing is sent. Each read leaves Position at the end, hence the
				// resets. On the client this stage is the outgoing request, on the server the
				// response.
				case SoapMessageStage.AfterSerialize:
                                //our work here and also copy it into the userStream
								_ourStream.Position = 0;
								Copy(_ourStream, _systemStream);
								_ourStream.Position = 0;

								fileName = "SOAPResponse";
								if (message is System.Web.Services.Protocols.SoapClientMessage)
								{
									fileName = "SOAPRequest";
								}
								TraceStream(_ourStream,message,fileName);
                                _ourStream.Position = 0;
								break;

				// The incoming message is copied into the buffer and rewound so deserialization
				// reads from the start.
				case SoapMessageStage.BeforeDeserialize:
                                //just copy it into our stream for our work later...
								Copy(_systemStream,_ourStream);
								_ourStream.Position = 0;
								break;
				// On the client the deserialized message is the response, on the server the
				// request.
				case SoapMessageStage.AfterDeserialize:
								fileName = "SOAPRequest";
								if (message is System.Web.Services.Protocols.SoapClientMessage)
								{
									fileName = "SOAPResponse";
								}
								//our work here
								_ourStream.Position = 0;
								TraceStream(_ourStream, message, fileName);
								_ourStream.Position = 0;
								break;
				case SoapMessageStage.BeforeSerialize:				
								break;
				default:
								throw new InvalidEnumValueException("message", message.ToString(), typeof(SoapMessage));
                
			}
		
        
		}

		/// <summary>
		/// Method needed for stream overridding
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public override Stream ChainStream( Stream stream )
		{
			_systemStream = stream;
			// A fresh buffer for every message chained through this instance.
			_ourStream = new MemoryStream();
			return _ourStream;
	     } 

		/// <summary>
		/// Method used to trace out the stream
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="soapMessage"></param>
		/// <param name="traceCategory"></param>
		public void TraceStream(Stream stream, SoapMessage soapMessage, string traceCategory) 
		{
			if(Ixritra.PM.Diagnostics.TraceFormat.TraceVerbose)
			{   
				// The reader is not disposed, because disposing a StreamReader closes the stream
				// underneath, which is still used afterwards.
				StreamReader reader = new StreamReader(stream); 
				string traceString = "Action=[" + soapMessage.Action + "] Url=[" + soapMessage.Url + 
					"] SoapMessage=[" + reader.ReadToEnd() + "]";
				Ixritra.PM.Diagnostics.TraceFormat.Verbose(traceString, traceCategory);
			}
		}

		/// <summary>
		/// Method used to copy one stream to another
		/// </summary>
		/// <param name="source"></param>
		/// <param name="destination"></param>
		void Copy(Stream source, Stream destination) 
		{
			// WriteLine adds a line terminator after the copied text. The writer is flushed but
			// not disposed so the destination stays open.
			TextReader reader = new StreamReader(source);
			TextWriter writer = new StreamWriter(destination);
			writer.WriteLine(reader.ReadToEnd());
			writer.Flush();
		}
	}
}
