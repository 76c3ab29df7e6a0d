/*
 * Holds the driver settings of a relational data source, with OLEDB as the default driver, a
 * provider string and the CommandTimeOut value from the base class. Serialize writes them inside a
 * "Relational" element as Driver, Provider and CommandTimeOutSec, and Deserialize reads the same
 * three names back.
 */
using System;
using ZalneZa.Common.Xml;
using ZalneZa.Common.Application;


namespace AlnoLix.Tree
{
    public class ProjectDataSourceDriverRelationalSpecificProperties:ProjectDataSourceDriverSpecificPropertiesBase
    {

        public ProjectDataSourceDriverRelationalSpecificProperties()
        {
            Driver = RelationalDriver.OLEDB;
        }

        public RelationalDriver Driver
        {
            get;
            set;
        }

        public String Provider
        {
            get;
            set;
        }

        protected override bool Deserialize(XmlLoader loader)
        {
            // SelectElement moves the loader into the "Relational" element so the three reads are
            // resolved inside it; UnselectElement returns the loader to the outer element and must
            // pair with it.
            loader.SelectElement("Relational");
            loader.ReadElement<RelationalDriver>("Driver", value =>
            { 
                Driver = value;
            });

            loader.ReadElement<String>("Provider", value =>
            {
                Provider = value;
            });

            // The XML name is CommandTimeOutSec while the property is CommandTimeOut; Serialize
            // writes the same name, so the two methods must be changed together.
            loader.ReadElement<int>("CommandTimeOutSec", value =>
            {
                CommandTimeOut = value;
            });
            loader.UnselectElement();
            return true;
        }



        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("Relational");
            builder.AddElement<RelationalDriver>("Driver", Driver);
            builder.AddElement<String>("Provider", Provider);
            builder.AddElement<int>("CommandTimeOutSec", CommandTimeOut);
            builder.EndElement();
            
        }
    }
}
