/*
 * Remotely callable sink that receives log objects from clients and republishes them as events,
 * storing nothing itself. Single objects raise LogObjectFired, while arrays and XML-serialized
 * arrays of Tools.Log.LogObject raise LogObjectsFired. Each Write ignores null input and swallows
 * any exception, so a client call never fails because of a subscriber or bad data.
 */
using System;
using AlnoLix.LogAPI;

namespace AlnoLix.Log.Service
{
	/// <summary>
	/// delegate declarations
	/// </summary>
	public delegate void delegLogObjectFired(object sender, LogObjectEventArgs e);
    public delegate void delegLogObjectsFired(object sender, LogObjectsEventArgs e);

	/// <summary>
	/// Deriving from MarshalByRefObject makes remote clients call this one instance through a proxy
	/// instead of receiving a copy.
	/// </summary>
	public class LogServiceSink : MarshalByRefObject, ILogSink
	{
        public LogServiceSink()
		{
		}

        #region Lifetime

        //Remark 1: Set life time to infinite for the sink
        public override object InitializeLifetimeService()
        {
            // With a null lease, the instance is never released for lease expiry while it stays
            // marshalled.
            return null;
        }

        #endregion

        #region Declare Events
        
        //LogObject.Event
        public event delegLogObjectFired LogObjectFired;
        //LogObject[].Event
        public event delegLogObjectsFired LogObjectsFired;

        #endregion

        #region Implement ILogSink methods

        /// <summary>
        /// Property declaration
        /// </summary>
        public LogType LogType
        { get { return LogType.LogService; } }

        public void Write(ILogObject logObject)
        {
            if (logObject == null)
                return;

            try
            {
                // With no subscriber attached, the object is discarded.
                if (LogObjectFired != null)
                {
                    LogObjectEventArgs eLogObject = new LogObjectEventArgs(logObject);
                    //Even if the event goes to a blocked, lost client this fired will not throw exception
                    LogObjectFired(this, eLogObject);
                }
            }
            catch (Exception e)
            { }

        }

        public void Write(ILogObject[] arrlogObject)
        {
            if (arrlogObject == null)
                return;

            try
            {
                if (LogObjectsFired != null)
                {
                    LogObjectsEventArgs eLogObjects = new LogObjectsEventArgs(arrlogObject);
                    //Even if the event goes to a blocked, lost client this fired will not throw exception
                    LogObjectsFired(this, eLogObjects);
                }
            }
            catch (Exception e)
            { }
        }

        /// <summary>
        /// Log objects wrapped in an XML stream
        /// </summary>
        public void Write(byte[] arrlogObjectStream)
        {
            // The bytes must hold an XML-serialized array of Tools.Log.LogObject; anything else
            // throws inside the try and is dropped.
            if (arrlogObjectStream == null)
                return;

            try
            {
                System.Xml.Serialization.XmlSerializer oXmlSzr = null;
                System.IO.MemoryStream oMemStream = new System.IO.MemoryStream(arrlogObjectStream);
                Tools.Log.LogObject[] oLogObject = null;
                oXmlSzr = new System.Xml.Serialization.XmlSerializer(typeof(Tools.Log.LogObject[]));
                System.Xml.XmlReaderSettings oReaderSettings = new System.Xml.XmlReaderSettings();
                // Any DTD in the payload causes an exception, and with no resolver set, no
                // external resources are fetched during parsing.
                oReaderSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                oReaderSettings.XmlResolver = null;
                System.Xml.XmlReader oXmlReader = System.Xml.XmlReader.Create(oMemStream, oReaderSettings);
                oLogObject = (Tools.Log.LogObject[])oXmlSzr.Deserialize(oXmlReader);
                oXmlReader.Close();
                oMemStream.Close();
                // The deserialized array goes out as one array event, the same way
                // Write(ILogObject[]) sends it.
                LogObjectsEventArgs eLogObjects = new LogObjectsEventArgs(oLogObject);
                //Even if the event goes to a blocked, lost client this fired will not throw exception
                LogObjectsFired(this, eLogObjects);
            }
            catch (Exception e)
            { }
        }

        #endregion

        
    }
}
