/*
 * Common connection settings for a project data source and their round trip through an XML string.
 * Serialize writes a ConnectionProperties root holding a Common element, then calls the protected
 * Serialize hook so subclasses can append their own elements. Deserialize(string) reads Common
 * back and hands the loader to the protected Deserialize hook. Both hooks do nothing here, so this
 * class alone stores only the Common fields.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using ZalneZa.Common.Xml;

    public class ProjectDataSourceSettingsBase
    {
        public string ServerName { get; set; }
        public string CustomProperties { get; set; }
        public int ConnectionTimeOut { get; set; }
        public bool KeepConnectionAlive { get; set; }
        public int CommandTimeOut { get; set; }
        public int ConnectionRecoveryAttempts { get; set; }
        public TimeSpan ConnectionRecoveryInterval { get; set; }

        public virtual string Serialize()
        {
            var xml = new XmlBuilder("ConnectionProperties", 1);

            xml.BeginElement("Common");
            xml.AddElement("ServerName", this.ServerName);
            xml.AddElement("ConnectionTimeOutSec", this.ConnectionTimeOut);
            xml.AddElement("CommandTimeOutSec", this.CommandTimeOut);
            xml.AddElement("KeepConnectionAlive", this.KeepConnectionAlive);
            xml.AddElement("ConnectionRecoveryAttempts", this.ConnectionRecoveryAttempts);
            // The interval is saved as TotalSeconds, which can be fractional: 1.5 s is written as
            // 1.5. Deserialize reads this element as a double.
            xml.AddElement("ConnectionRecoveryInterval", ConnectionRecoveryInterval.TotalSeconds);
            xml.AddElement("CustomProperties", this.CustomProperties);
            xml.EndElement();

            // The hook runs after Common is closed, so subclass elements sit beside Common under
            // the root, not inside it.
            this.Serialize(xml);

            return xml.Result;
        }

        public bool Deserialize(string xml)
        {
            try
            {
                // A null or empty string changes no property and still returns true.
                if (!string.IsNullOrEmpty(xml))
                {
                    var loader = new XmlLoader(xml, true);
                    loader.SelectElement("Common");
                    loader.ReadElement<string>("ServerName", value => ServerName = value);
                    loader.ReadElement<int>("ConnectionTimeOutSec", value => ConnectionTimeOut = value);
                    // Deserialize reads "CommandTimeOutSec", which Serialize above writes.
                    loader.ReadElement<int>("CommandTimeOutSec", value => CommandTimeOut = value);
                    loader.ReadElement<bool>("KeepConnectionAlive", value => KeepConnectionAlive = value);
                    loader.ReadElement<int>("ConnectionRecoveryAttempts", value => ConnectionRecoveryAttempts = value, 0);
                    // The stored seconds become a TimeSpan again: 1.5 gives 1.5 seconds.
                    loader.ReadElement<double>("ConnectionRecoveryInterval", value => ConnectionRecoveryInterval = TimeSpan.FromSeconds(value), 0);
                    loader.ReadElement<string>("CustomProperties", value => CustomProperties = value);
                    // Returning to the root lets the subclass hook find its elements beside
                    // Common; its result becomes the method's result.
                    loader.UnselectElement();
                    return this.Deserialize(loader);
                }
            }
            catch
            {
                // Any exception, such as malformed XML, yields false; properties already assigned
                // before the failure keep their new values.
                return false;
            }
            
            return true;
        }

        protected virtual void Serialize(XmlBuilder builder)
        {
        }

        protected virtual bool Deserialize(XmlLoader loader)
        {
            return true;
        }
    }
}
