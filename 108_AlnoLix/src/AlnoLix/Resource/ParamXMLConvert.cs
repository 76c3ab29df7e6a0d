/*
 * Turns XML error descriptions into readable messages or single values. Each string-based method
 * parses the input and finds the first DBErr or dwErr element at any depth. It then either reads
 * one attribute or passes the element to a node-based converter. The converters look up message
 * text in the Strings_Database_Errors resources and fill placeholders from child elements. Any
 * exception is swallowed: numbers fall back to 0, parameter lookups to an empty string, and
 * conversions to null.
 */
using System;
using System.Xml;
using AlnoLix.Resource;
using System.Text;

namespace AlnoLix.Resource {
    public class ParamXMLConvert {
        public ParamXMLConvert() {
        }

        public int GetDBErrNumber(string XML) {
            try {
                XmlDocument doc = new XmlDocument();
                // With the resolver set to null, the parser does not fetch external DTDs or
                // entities named in the input.
                doc.XmlResolver = null;
                doc.LoadXml(XML);
                XmlNode node = doc.SelectSingleNode("//DBErr");
                if (node != null) {
                    // Parsed as Int16, so a value such as "40000" overflows and the method returns
                    // 0. A missing Err attribute also returns 0, so 0 cannot be told apart from a
                    // failure.
                    return Convert.ToInt16(node.Attributes.GetNamedItem("Err").Value);
                }
            } catch (Exception) {
            }
            return 0;
        }

        public string GetDBErrParameter(string XML, string Parameter) {
            try {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(XML);
                XmlNodeList nodes = doc.SelectNodes("//DBErr/Prm");
                foreach (XmlNode node in nodes) {
                    string ID = node.Attributes.GetNamedItem("ID").Value;
                    // Matching ignores case by upper-casing both sides, so ID "table" matches
                    // "TABLE". A Prm without an ID throws, which ends the search with an empty
                    // string even if a later Prm would match.
                    if (ID.ToUpper() == Parameter.ToUpper()) {
                        return node.Attributes.GetNamedItem("Val").Value;
                    }
                }
            } catch (Exception) {
            }
            return string.Empty;
        }

        public string GetDBFunctionParameter(string XML, string Parameter) {
            try {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(XML);
                XmlNodeList nodes = doc.SelectNodes("//DBErr/Proc");
                foreach (XmlNode node in nodes) {
                    // This works like GetDBErrParameter, but it searches Proc elements keyed by
                    // their Name attribute.
                    string ID = node.Attributes.GetNamedItem("Name").Value;
                    if (ID.ToUpper() == Parameter.ToUpper()) {
                        return node.Attributes.GetNamedItem("Val").Value;
                    }
                }
            } catch (Exception) {
            }
            return string.Empty;
        }

        public string ConvertDBErr(string xml) {
            try {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNode node = doc.SelectSingleNode("//DBErr");
                if (node != null) {
                    // The result is null when the XML is malformed, has no DBErr element, or has
                    // no resource text for the code.
                    return ConvertDBErr(node);
                }
            } catch (Exception) {
            }
            return null;
        }

        public int GetErrNumber(string XML) {
            try {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(XML);
                // This uses the same Int16 parsing and 0 fallback as GetDBErrNumber, but reads the
                // dwErr element.
                XmlNode node = doc.SelectSingleNode("//dwErr");
                if (node != null) {
                    return Convert.ToInt16(node.Attributes.GetNamedItem("Err").Value);
                }
            } catch (Exception) {
            }
            return 0;
        }

        public string ConvertErr(string XML) {
            try {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(XML);
                XmlNode node = doc.SelectSingleNode("//dwErr");
                if (node != null) {
                    return ConvertErr(node);
                }
            } catch (Exception) {
            }
            return null;
        }

        public string ConvertDBErr(XmlNode node) {
            StringBuilder result = new StringBuilder();
            try {
                if (node != null) {
                    // The resource key is "DBError" followed by the Err value, so Err="17" looks
                    // up "DBError17".
                    string ErrCode = "DBError" + node.Attributes.GetNamedItem("Err").Value;
                    // The Proc attribute is optional and its value is not used, so it is not read.
                    string ErrText = Strings_Database_Errors.ResourceManager.GetString(ErrCode);
                    // An unknown code gives null instead of a message without its text.
                    if (ErrText == null) return null;
                    result.Append(ErrText);
                    XmlNodeList Params = node.SelectNodes("Prm");
                    foreach (XmlNode Param in Params) {
                        string ParamId = Param.Attributes.GetNamedItem("ID").Value;
                        string ParamVal = Param.Attributes.GetNamedItem("Val").Value;
                        // StringBuilder.Replace changes every occurrence of the placeholder. Prm
                        // elements are applied in document order, so a value that contains a later
                        // Prm's %ID% is replaced again.
                        result = result.Replace("%" + ParamId + "%", "<" + ParamVal + ">");
                    }
                    Params = node.SelectNodes("Proc");
                    if (Params.Count > 0) {
                        result.Append("(");
                    }
                    bool first = true;
                    foreach (XmlNode Param in Params) {
                        if (!first) {
                            result.Append(",");
                        }
                        string ParamId = Param.Attributes.GetNamedItem("Name").Value;
                        string ParamVal = Param.Attributes.GetNamedItem("Val").Value;
                        // Proc children are appended in brackets, for example
                        // "(<name1>::<v1>,<name2>::<v2>)".
                        result.Append("<" + ParamId + ">::<" + ParamVal + ">");
                        first = false;
                    }
                    if (Params.Count > 0) {
                        result.Append(")");
                    }
                }
                // A null node gives an empty string here, not null.
                return result.ToString();
            } catch (Exception) {
            }
            return null;
        }

        public string ConvertErr(XmlNode node) {
            string errorMsg = string.Empty;
            StringBuilder result = new StringBuilder();
            try {
                if (node != null) {
                    string ErrCode = node.Attributes.GetNamedItem("Err").Value;
                    // Unlike ConvertDBErr, the Err value is used directly as the resource key,
                    // with no prefix.
                    string ErrText = Strings_Database_Errors.ResourceManager.GetString(ErrCode);
                    if (ErrText == null) return null;
                    result.Append(ErrText);
                    XmlNodeList Params = node.SelectNodes("Parameter");
                    string[] paramVals = new string[Params.Count];
                    int paramCount = 0;
                    foreach (XmlNode Param in Params) {
                        string ParamId = Param.Attributes.GetNamedItem("ID").Value;
                        string ParamVal = Param.Attributes.GetNamedItem("Val").Value;
                        // Braces in the value are doubled because the text is later passed to
                        // string.Format. For example, resource "Bad %F% ({0})" with F="a{b}"
                        // becomes "Bad <a{{b}}> ({0})" and then "Bad <a{b}> (a{b})". Unbalanced
                        // braces in the resource text make Format throw, and the method returns
                        // null.
                        result = result.Replace("%" + ParamId + "%", "<" + ParamVal.Replace("{", "{{").Replace("}", "}}") + ">");
                        paramVals.SetValue(ParamVal, paramCount);
                        paramCount++;
                    }
                    // With no Parameter elements, Format is skipped, so braces in the resource
                    // text stay as written.
                    if (paramVals.Length > 0) {
                        errorMsg = string.Format(result.ToString(), paramVals);
                    } else {
                        errorMsg = result.ToString();
                    }
                }
                return errorMsg;
            } catch (Exception) {
            }
            return null;
        }
    }
}
