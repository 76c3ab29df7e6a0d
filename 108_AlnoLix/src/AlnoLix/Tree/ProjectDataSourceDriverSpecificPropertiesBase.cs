/*
 * Holds the connection settings shared by all data source drivers and round-trips them through
 * XML. Serialize writes a Common element under a ConnectionProperties root and then calls the
 * protected Serialize hook. Deserialize reads the same element and then calls the protected
 * Deserialize hook, so subclasses add their own elements after the shared ones.
 */
using System.Data.Common;
using ZalneZa.Common;
using ZalneZa.Common.Xml;

namespace AlnoLix.Tree
{
	public class ProjectDataSourceDriverSpecificPropertiesBase
	{
        public string ServerName { get; set; }
        public string CustomProperties { get; set; }
        public int ConnectionTimeOut { get; set; }
        public bool KeepConnectionAlive { get; set; }
        public int CommandTimeOut { get; set; }

        public bool Deserialize(string xml)
        {
            // Null or empty input counts as success and leaves every property unchanged.
            if (string.IsNullOrEmpty(xml)) return true;

            // Any exception from loading or from the subclass hook returns false; properties read
            // before the failure keep their new values.
            try
            {
                XmlLoader loader = new XmlLoader(xml, true);
                loader.SelectElement("Common");
                loader.ReadElement<string>("ServerName", value => this.ServerName = value);
                // The element names carry a Sec suffix that the properties lack; Serialize writes
                // the same names.
                loader.ReadElement<int>("ConnectionTimeOutSec", value => this.ConnectionTimeOut = value);
                loader.ReadElement<int>("CommandTimeOutSec", value => this.CommandTimeOut = value);
                loader.ReadElement<bool>("KeepConnectionAlive", value => this.KeepConnectionAlive = value);
                loader.ReadElement<string>("CustomProperties", value => this.CustomProperties = value);
                loader.UnselectElement();
                return Deserialize(loader);
            }
            catch { return false; }
        }

        public virtual string Serialize()
        {
            XmlBuilder builder = new XmlBuilder("ConnectionProperties", 1);
            builder.BeginElement("Common");
            builder.AddElement("ServerName", this.ServerName);
            builder.AddElement("ConnectionTimeOutSec", this.ConnectionTimeOut);
            builder.AddElement("CommandTimeOutSec", this.CommandTimeOut);
            builder.AddElement("KeepConnectionAlive", this.KeepConnectionAlive);
            builder.AddElement("CustomProperties", this.CustomProperties);
            builder.EndElement();
            Serialize(builder);
            return builder.Result;
        }

        protected virtual bool Deserialize(XmlLoader loader) { return true; }

        protected virtual void Serialize(XmlBuilder builder) { return; }
	}
}
