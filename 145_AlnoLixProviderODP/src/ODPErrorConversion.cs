/*
 * Turns the error list of an Oracle exception into either XML or readable text. TransformToXML
 * wraps each error in a Native element inside dwDBErr, escaping the message for an attribute
 * value. When a message starts with the ORA-20999 DBErr prefix, it also copies the embedded DBErr
 * fragment unescaped. Transform writes one line per error, translating that same fragment through
 * ParamXMLConvert and otherwise falling back to procedure, source and message.
 */
using System;
using System.Collections.Generic;
using AlnoLix.Resource;
using AlnoLix.Tools;
using Oracle.DataAccess.Client;
using System.Text;

namespace AlnoLix.ProviderODP
{
    internal static class ODPErrorConversion
    {
        public static string TransformToXML(OracleException exception)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<dwDBErr>");
            foreach (OracleError error in exception.Errors)
            {
                sb.Append("<Native>");
                string message = error.Message;
                // The ampersand must be replaced first, or the ampersands in the later entities
                // would be escaped a second time.
                message = message.Replace("&", "&amp;");
                message = message.Replace("<", "&lt;");
                message = message.Replace(">", "&gt;");
                message = message.Replace("\"", "&quot;");
                sb.Append("<Message val=\"" + message + "\"/>");

                if (error.Message.StartsWith("ORA-20999: <DBErr"))
                {
                    int p1 = error.Message.IndexOf("<DBErr ");
                    int p2 = error.Message.IndexOf("</DBErr>");
                    // IndexOf gives -1 for a missing tag, so the fragment is taken only when the
                    // end tag appears after the start.
                    if (p2 > p1)
                    {
                        // The 8 is the length of "</DBErr>", which keeps the closing tag. Example:
                        // p1 = 11 and p2 = 40 give a length of 37, ending at index 47.
                        string rawMsg = error.Message.Substring(p1, p2 - p1 + 8);
                        sb.Append(rawMsg);
                    }
                }
                sb.Append("</Native>");
            }
            sb.Append("</dwDBErr>");

            return sb.ToString();
        }

        public static string Transform(OracleException exception)
        {
            StringBuilder sb = new StringBuilder();
            foreach (OracleError error in exception.Errors)
            {
                if (sb.Length > 0)
                    sb.Append("\n");
                // Marks where this error's text begins, so a failed translation can be removed
                // without touching earlier lines or the separator.
                int start = sb.Length;
                bool transSuccess = false;
                if (error.Message.StartsWith("ORA-20999: <DBErr"))
                {
                    sb.Append("Database error:");
                    int p1 = error.Message.IndexOf("<DBErr ");
                    int p2 = error.Message.IndexOf("</DBErr>");
                    if (p2 > p1)
                    {
                        string rawMsg = error.Message.Substring(p1, p2 - p1 + 8);
                        ParamXMLConvert convert = new ParamXMLConvert();
                        string msg = convert.ConvertDBErr(rawMsg);
                        // A null result from ConvertDBErr counts as a failed translation.
                        transSuccess = (msg != null);
                        sb.Append(msg);
                    }
                }

                if (transSuccess == false)
                {
                    // Drops the "Database error:" prefix written above before the fallback line is
                    // appended.
                    sb.Remove(start, sb.Length - start);
                    sb.Append("Database error in " + error.Procedure + "," + error.Source + ":" + error.Message);
                }
            }
            return sb.ToString();
        }
    }
}
