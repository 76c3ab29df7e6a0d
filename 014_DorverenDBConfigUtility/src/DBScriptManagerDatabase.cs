using System.Collections.Generic;

namespace Dorveren.DBConfig.Utility
{
    /// <remarks>A database entry of DBScriptManager.xml: its name (socialdb or tenantdb) and the scripts run on it, in order.</remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DBScriptManagerDatabase
    {
        private List<DBScriptManagerDatabaseScriptFile> scriptFileField = new List<DBScriptManagerDatabaseScriptFile>();

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ScriptFile", Order = 0)]
        public List<DBScriptManagerDatabaseScriptFile> ScriptFile
        {
            get { return this.scriptFileField; }
            set { this.scriptFileField = value; }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }
    }

    /// <remarks>A script file of the dbscripts folder, by file name.</remarks>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DBScriptManagerDatabaseScriptFile
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }
    }
}
