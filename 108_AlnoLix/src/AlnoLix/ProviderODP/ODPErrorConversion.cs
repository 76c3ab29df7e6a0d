/*
 * Turns an OracleException into text in two forms: an XML document holding each error's escaped
 * message, and a readable message line. Both walk every OracleError and look for a DBErr element
 * embedded in ORA-20999 messages. The XML form copies that element verbatim, while the readable
 * form hands it to ParamXMLConvert for rendering.
 */
using System;
using System.Text;
using Oracle.DataAccess.Client;

namespace AlnoLix.ProviderODP
{
  internal static class ODPErrorConversion
  {
    public static string TransformToXML(OracleException exception)
    {
      var sb = new StringBuilder();
      sb.Append("<dwDBErr>");

      foreach (OracleError error in exception.Errors)
      {
        sb.Append("<Native>");
        string strMessage = error.Message;

        // Ampersand must be escaped first, since escaping it after the others would turn &lt; into
        // &amp;lt;.
        strMessage = strMessage.Replace("&", "&amp;");
        strMessage = strMessage.Replace("<", "&lt;");
        strMessage = strMessage.Replace(">", "&gt;");
        strMessage = strMessage.Replace("\"", "&quot;");

        sb.Append("<Message val=\"" + strMessage + "\"/>");

        // The DBErr fragment is appended unescaped next to the Message element, so it stays
        // structured XML inside Native.
        if (error.Message.StartsWith("ORA-20999: <DBErr"))
        {
          var start = error.Message.IndexOf("<DBErr ");
          var stop = error.Message.IndexOf("</DBErr>");

          if (stop > start)
          {
            // Adds 8, the length of "</DBErr>", so the closing tag is included in the copied
            // fragment.
            var newText = error.Message.Substring(start, stop - start + 8);
            sb.Append(newText);
          }
        }

        sb.Append("</Native>");
      }

      sb.Append("</dwDBErr>");

      return sb.ToString();
    }

    public static string Transform(OracleException exception)
    {
      var sb = new StringBuilder();

      foreach (OracleError error in exception.Errors)
      {
        if (sb.Length > 0)
          sb.Append("\n");

        bool bInternal = false;

        if (error.Message.StartsWith("ORA-20999: <DBErr"))
        {
          sb.Append("Database error:");

          int start = error.Message.IndexOf("<DBErr ");
          int stop = error.Message.IndexOf("</DBErr>");

          if (stop > start)
          {
            string newText = error.Message.Substring(start, stop - start + 8);

            var paramConv = new Resource.ParamXMLConvert();
            string newMsg = paramConv.ConvertDBErr(newText);
            bInternal = (newMsg != null);

            sb.Append(newMsg);
          }
        }

        // When no DBErr could be rendered, the builder is cleared, including text from earlier
        // errors, so the result holds only this fallback line.
        if (!bInternal)
        {
          sb.Remove(0, sb.Length);
          sb.Append("Database error in " + error.Procedure + "," + error.Source + ":" + error.Message);
        }
      }

      return sb.ToString();
    }
  }
}
