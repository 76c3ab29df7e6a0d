/*
 * Saves and restores data source connection settings as an XML string whose Common element carries
 * the server name, both timeouts, the keep-alive flag and custom properties. Subclasses add their
 * own element through the protected Deserialize and Serialize overloads, which the public methods
 * call after Common is handled. The relational subclass writes a Relational element with driver,
 * provider and command timeout, and reads it back after Common.
 */
using QuateTo.Tools.Xml;
using XmlBuilder = ZalneZa.Common.Xml.XmlBuilder;

namespace AlnoLix.Tree
{
    public class ProjectDataSourceDriverSpecificPropertiesBase
    {
        #region Properties
        public string ServerName { get; set; }
        public string CustomProperties { get; set; }
        public int ConnectionTimeOut { get; set; }
        public bool KeepConnectionAlive { get; set; }
        public int CommandTimeOut { get; set; }
        #endregion

        #region Shared implementation
        /// <summary>
        /// Reads Common first, then passes the same loader to the overridable Deserialize; null or
        /// empty xml changes nothing and returns true, and any exception, including one thrown by
        /// the subclass step, returns false.
        /// </summary>
        public bool Deserialize(string xml)
        {
            try
            {
                if (!string.IsNullOrEmpty(xml))
                {
                    var loader = new XmlLoader(xml, true);
                    loader.SelectElement("Common");
                    loader.ReadElement<string>("ServerName", value => this.ServerName = value);
                    loader.ReadElement<int>("ConnectionTimeOutSec", value => this.ConnectionTimeOut = value);
                    loader.ReadElement<int>("CommandTimeOutSec", value => this.CommandTimeOut = value);
                    loader.ReadElement<bool>("KeepConnectionAlive", value => this.KeepConnectionAlive = value);
                    loader.ReadElement<string>("CustomProperties", value => this.CustomProperties = value);
                    loader.UnselectElement();

                    // The subclass step's result becomes the overall result.
                    return Deserialize(loader);
                }
            }
            catch { return false; }
            return true;
        }

        public virtual string Serialize()
        {
            // Common is closed before the hook runs, so subclass elements are written as siblings
            // of Common under the ConnectionProperties root.
            var builder = new XmlBuilder("ConnectionProperties");
            builder.BeginElement("Common");
            builder.AddElement("ServerName", this.ServerName);
            builder.AddElement("ConnectionTimeOutSec", this.ConnectionTimeOut);
            // CommandTimeOut is written here because it is read from Common; a derived Serialize
            // may write it again.
            builder.AddElement("CommandTimeOutSec", this.CommandTimeOut);
            builder.AddElement("KeepConnectionAlive", this.KeepConnectionAlive);            
            builder.AddElement("CustomProperties", this.CustomProperties);
            builder.EndElement();

            Serialize(builder);
            return builder.Result;
        }
        #endregion

        #region Places to override
        /// <summary>
        /// The default hooks read and write nothing, so the base class round-trips only the Common
        /// section.
        /// </summary>
        protected virtual bool Deserialize(XmlLoader loader)
        {
            return true;
        }
        protected virtual void Serialize(XmlBuilder builder)
        {
        }
        #endregion
    }

    public class ProjectDataSourceDriverRelationalSpecificProperties: ProjectDataSourceDriverSpecificPropertiesBase
    {
        public ProjectDataSourceDriverRelationalSpecificProperties()
        {
            // OLEDB stays the driver unless a deserialized Driver value is assigned.
            this.Driver = RelationalDriver.OLEDB;
        }
        public RelationalDriver Driver { get; set; }
        public string Provider { get; set; }

        protected override bool Deserialize(XmlLoader loader)
        {
            loader.SelectElement("Relational");
            loader.ReadElement<RelationalDriver>("Driver", value => this.Driver = value);
            loader.ReadElement<string>("Provider", value => this.Provider = value);
            // This read comes after Common, so when the callback assigns a value it replaces the
            // CommandTimeOutSec taken from Common.
            loader.ReadElement<int>("CommandTimeOutSec", value => this.CommandTimeOut = value);
            loader.UnselectElement();
            return true;
        }
        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("Relational");
            builder.AddElement("Driver", this.Driver);
            builder.AddElement("Provider", this.Provider);
            // CommandTimeOut is written again here, so the Relational value matches the Common one
            // on save.
            builder.AddElement("CommandTimeOutSec", this.CommandTimeOut);
            builder.EndElement();            
        }
    }
}
