/*
 * Turns XML error descriptions into numbers, parameter values and readable messages. It reads two
 * shapes: a DBErr element with an Err attribute, Prm children (ID, Val) and Proc children (Name,
 * Val); and a dwErr element with an Err attribute and Parameter children (ID, Val). The string
 * overloads parse the XML and pass the first matching element to the node overloads. Those fetch
 * the message text from Strings_Database_Errors by key and fill in the parameters. Each parsing
 * method swallows any exception and returns 0, an empty string or null instead.
 */
using System;
using System.Xml;
using System.Text;

namespace AlnoLix.Resource
{
	/// <summary>
	/// Converts XML/XML_Error to the Message
	/// </summary>
	public class ParamXMLConvert
	{
        #region Construction
		//Standard constructor.
        public ParamXMLConvert()
		{}
        #endregion

        public int GetDBErrNumber(string XML)
        {
            try 
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs or external entities named in the XML are not fetched;
                // every loader below does the same.
                doc.XmlResolver = null;
                doc.LoadXml(XML);

                XmlNode DBErr = doc.SelectSingleNode("//DBErr");

                if (DBErr != null)
                {
                    // Convert.ToInt16 limits the code to -32768..32767. A non-numeric or larger
                    // value, a missing Err attribute or malformed XML all land in the catch and
                    // give 0, the same as having no DBErr element.
                    return Convert.ToInt16(DBErr.Attributes.GetNamedItem("Err").Value);
                }
            }
            catch (Exception)
            {}

            return 0;
        }

        public string GetDBErrParameter(string XML, string Parameter)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(XML);

                XmlNodeList Prms = doc.SelectNodes("//DBErr/Prm");

                // Returns Val of the first Prm whose ID equals Parameter ignoring case, e.g.
                // "table" matches ID="TABLE". A Prm without ID or Val, or a null Parameter,
                // throws, and the whole lookup yields an empty string.
                foreach (XmlNode prm in Prms)
                {
                    string Name = prm.Attributes.GetNamedItem("ID").Value;

                    if (Name.ToUpper() == Parameter.ToUpper())
                    {
                        string Value = prm.Attributes.GetNamedItem("Val").Value;
                        return Value;

                    }

                }
            }
            catch (Exception) 
            {}

            return string.Empty;
        }

        public string GetDBFunctionParameter(string XML, string Parameter)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(XML);

                // Same lookup as GetDBErrParameter, but over the Proc children of DBErr, matched
                // by their Name attribute.
                XmlNodeList Prms = doc.SelectNodes("//DBErr/Proc");

                foreach (XmlNode prm in Prms)
                {
                    string Name = prm.Attributes.GetNamedItem("Name").Value;

                    if (Name.ToUpper() == Parameter.ToUpper())
                    {
                        string Value = prm.Attributes.GetNamedItem("Val").Value;
                        return Value;

                    }

                }
            }
            catch (Exception) 
            {}

            return string.Empty;
        }
        

        public string ConvertDBErr(string xml)
    
        {
           try 
           {
               XmlDocument doc = new XmlDocument();
               doc.XmlResolver = null;
               doc.LoadXml(xml);

               // Only the first DBErr anywhere in the document is converted; with none, the result
               // is null.
               XmlNode DBErr = doc.SelectSingleNode("//DBErr");

               if (DBErr != null) 
               {
                   return ConvertDBErr(DBErr);
               }

           }
           catch (Exception)
           {
           }

            return null;

        }

        public int GetErrNumber(string XML)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(XML);

                // XPath names are case-sensitive, so this finds dwErr and never DBErr; the range
                // and fallback rules match GetDBErrNumber.
                XmlNode DWErr = doc.SelectSingleNode("//dwErr");

                if (DWErr != null)
                {
                    return Convert.ToInt16(DWErr.Attributes.GetNamedItem("Err").Value);
                }

            }
            catch (Exception)
            {
            }

            return 0;
        }

        public string ConvertErr(string XML)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(XML);

                XmlNode DWErr = doc.SelectSingleNode("//dwErr");

                if (DWErr != null)
                {
                    return ConvertErr(DWErr);
                }

            }
            catch (Exception)
            {
            }

            return null;
        }


        public string ConvertDBErr(XmlNode node) 
        {
            StringBuilder sb = new StringBuilder();

            try 
            {
                // A null node skips everything and returns an empty string rather than null.
                if (node != null)
                {
                    // Database error keys are prefixed, e.g. Err="17" looks up "DBError17". A
                    // missing Err attribute throws and the method returns null; Proc is optional and not read.
                    string Err = "DBError" + node.Attributes.GetNamedItem("Err").Value;

                    string msg = Strings_Database_Errors.ResourceManager.GetString(Err);
                    // An unknown resource key makes the whole result null.
                    if (msg == null) {
                        return null;
                    }
                    sb.Append(msg);

                    XmlNodeList prms = node.SelectNodes("Prm");

                    foreach (XmlNode prm in prms)
                    {
                        string Id = prm.Attributes.GetNamedItem("ID").Value;
                        string Val = prm.Attributes.GetNamedItem("Val").Value;
                        // Each %ID% placeholder becomes the value in angle brackets, e.g. "Table
                        // %T% locked" with ID="T" Val="X" gives "Table <X> locked". Placeholders
                        // without a matching Prm stay as written.
                        sb = sb.Replace("%" + Id + "%", "<" + Val + ">");
                    }

                    // Proc children are appended as "(<Name1>::<Val1>,<Name2>::<Val2>)". bFirst
                    // puts commas only between entries, and with no Proc the parentheses are left
                    // out.
                    prms = node.SelectNodes("Proc");

                    if (prms.Count > 0)
                    {
                        sb.Append("(");
                    }

                    bool bFirst = true;

                    foreach (XmlNode prm in prms)
                    {
                        if (!bFirst)
                        {
                            sb.Append(",");
                        }

                        string Name = prm.Attributes.GetNamedItem("Name").Value;
                        string Val = prm.Attributes.GetNamedItem("Val").Value;
                        sb.Append("<" + Name + ">::<" + Val + ">");
                        bFirst = false;

                    }

                    if (prms.Count > 0)
                    {
                        sb.Append(")");
                    }

                }

                return sb.ToString();

            }
            catch (Exception)
            {
            }

            return null;
        }



        public string ConvertErr(XmlNode node)
        {
            string ret = string.Empty;

            StringBuilder sb = new StringBuilder();
            
            try 
            {
                if (node != null)
                {
                    // Unlike ConvertDBErr, the Err value is the resource key as is, with no
                    // prefix. A null node returns an empty string.
                    string Err = node.Attributes.GetNamedItem("Err").Value;

                    string msg = Strings_Database_Errors.ResourceManager.GetString(Err);
                    if (msg == null)
                    {
                        return null;
                    }

                    sb.Append(msg);

                    XmlNodeList prms = node.SelectNodes("Parameter");

                    string[] prmArray = new string[prms.Count];

                    int i = 0;

                    foreach (XmlNode prm in prms)
                    {
                        string Id = prm.Attributes.GetNamedItem("ID").Value;
                        string Val = prm.Attributes.GetNamedItem("Val").Value;
                        // Braces in Val are doubled so the string.Format below keeps them literal,
                        // while the raw Val is stored in prmArray in document order for {0}, {1}
                        // and so on.
                        sb = sb.Replace("%" + Id + "%", "<" + Val.Replace("{", "{{").Replace("}", "}}") + ">");
                        prmArray.SetValue(Val, i);
                        i++;
                    }

                    if (prmArray.Length > 0)
                    {
                        // Example: "{0}: %A%" with Parameter ID="A" Val="x{y}" becomes "{0}:
                        // <x{{y}}>" and then "x{y}: <x{y}>". A format item beyond the parameter
                        // count, or a stray brace in the message, throws FormatException, so the
                        // result is null.
                        ret = string.Format(sb.ToString(), prmArray);
                    }
                    else
                    {
                        // With no parameters the text skips string.Format, so braces in it stay as
                        // they are.
                        ret = sb.ToString();
                    }

                }

                return ret;

            }
            catch (Exception)
            {
            }

            return null;
        }


    }
}
