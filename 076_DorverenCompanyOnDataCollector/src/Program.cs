/*
 * Reads the /O:, /P: and /A: switches, loads a workspace XML file from the machine-wide
 * application data folder, and writes a UTF-8 XML report to the /O: path. The report wraps the
 * product name, application type and a version string around the inner XML of the first Solutions
 * and SiteCollections elements, copied unchanged. The version comes from GetAppVersion, which
 * reads the text after the first '=' in Readme.txt next to the executable and keeps a built-in
 * default if reading fails. Any exception in Main is shown in a message box instead of
 * propagating.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace Dorveren.CompanyOn.DataCollector
{
    /// <summary>
    /// ConfiDataCollector Program.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Main method for Configuration DataCollector.
        /// </summary>
        /// <param name="args">Command line arguments: /O: output file, /P: product name, /A: application type.</param>
        private static void Main(string[] args)
        {
            // This runs outside the try, which is possible because GetAppVersion catches its own
            // exceptions; its result is not kept, and the file is read again each time the version
            // is written below.
            GetAppVersion(); // to get the version from Readme.Txt

            try
            {
            string xmlOutput = string.Empty;
            string productName = string.Empty;
            string applicationType = string.Empty;
            string solutionsString = string.Empty;
            string siteCollectionsStr = string.Empty;

            // Switches are found anywhere in an argument, not only at its start, and /O: is tested
            // first. A repeated switch overwrites the earlier value, so "/P:Suite" gives
            // productName "Suite". Without /O:, xmlOutput stays empty, and creating the writer
            // fails into the catch below.
            foreach (string str in args)
            {
                if (str.IndexOf("/O:") != -1)
                {
                    xmlOutput = str.Substring(str.IndexOf("/O:") + 3);
                }
                else if (str.IndexOf("/P:") != -1)
                {
                    productName = str.Substring(str.IndexOf("/P:") + 3);
                }
                else if (str.IndexOf("/A:") != -1)
                {
                    applicationType = str.Substring(str.IndexOf("/A:") + 3);
                }
            }

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the loader fetches no external resources that the document refers
            // to.
            xmlDoc.XmlResolver = null;

            // The trailing backslash lets the file name be appended directly.
            string sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\DorverenCompanyOn\\";

            xmlDoc.Load(sPath + "workspace-isa.xml");

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
                nsmgr.AddNamespace("bk", "http://schema.dorveren.com/ICM/Workspace");

                XmlElement xmlElement = xmlDoc.DocumentElement;

                // GetElementsByTagName matches the qualified name at any depth and only the first
                // match is used. A missing element yields null here, and the resulting exception
                // ends in the message box.
                solutionsString = xmlElement.GetElementsByTagName("Solutions")[0].InnerXml;
                 siteCollectionsStr = xmlElement.GetElementsByTagName("SiteCollections")[0].InnerXml;

                XmlWriterSettings settings = new XmlWriterSettings();
                // Passing false omits the UTF-8 byte order mark.
                settings.Encoding = new System.Text.UTF8Encoding(false);
                using (XmlWriter writer = XmlWriter.Create(xmlOutput, settings)) // xmlOutput
                {
                writer.WriteStartDocument();
                writer.WriteStartElement("Product", "http://schema.dorveren.com/ICM/1");
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                writer.WriteStartElement("ProductName");
                writer.WriteString(productName);
                writer.WriteEndElement();
                writer.WriteStartElement("ApplicationFunction");
                writer.WriteString(applicationType);
                writer.WriteEndElement();
                writer.WriteStartElement("DataCollectorVersion");
                writer.WriteString(GetAppVersion());
                writer.WriteEndElement();
                writer.WriteStartElement("Application");
                writer.WriteStartElement("ApplicationCommon");
                writer.WriteStartElement("ApplicationName");
                writer.WriteString("Workspace");
                writer.WriteEndElement();
                writer.WriteStartElement("ApplicationVersion");
                writer.WriteString(GetAppVersion());
                writer.WriteEndElement();
                writer.WriteStartElement("InstallationLocation");
                writer.WriteString(System.AppDomain.CurrentDomain.BaseDirectory);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteStartElement("ApplicationSpecific");
                writer.WriteStartElement("WorkSpace");
                writer.WriteStartElement("Solutions", "http://schema.dorveren.com/ICM/WorkSpace");
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                // WriteRaw copies the stored markup verbatim, with no escaping or well-formedness
                // check, so the output is only as valid as the source file.
                writer.WriteRaw(solutionsString);
                writer.WriteEndElement();
                writer.WriteStartElement("SiteCollections", "http://schema.dorveren.com/ICM/WorkSpace");
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                writer.WriteRaw(siteCollectionsStr);
                writer.WriteEndElement();
                // These four calls close WorkSpace, ApplicationSpecific, Application and Product,
                // in that order.
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                // The stack trace is passed as the caption argument.
                MessageBox.Show(ex.Message, ex.StackTrace);
            }
        }
        private static string GetAppVersion()
        {
            // Returned unchanged if Readme.txt is missing or cannot be read.
            string version = "10.2.0";
            try
            {
                using (StreamReader streamReader = new StreamReader(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Readme.txt")))
                {
                    string readMeContents = streamReader.ReadToEnd();
                    // Everything after the first '=' is kept, including any trailing line break;
                    // "Version=10.3.1" gives "10.3.1". With no '=', IndexOf returns -1, so the
                    // start is 0, the length is the full length, and the whole file is returned.
                    version = readMeContents.Substring(readMeContents.IndexOf("=") + 1, readMeContents.Length - readMeContents.IndexOf("=") - 1);
                }
            }
            catch (Exception)
            {
            }
            return version;
        }
    }
}
