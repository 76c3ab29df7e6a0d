/*
 * Moves link data out of tenant message HTML into the DrillBackLink column, then strips the link
 * containers from the message text. UpdateSocialDrillback selects unmigrated messages and parses
 * every rel attribute into a DrillBack with a URL-decoded value, a label and a type taken from the
 * value's prefix. It serializes the list and queues one update per message.
 * TrimDrillbackContainerInMsgText then takes every message that holds a container and queues the
 * cut-down text. Both passes read all rows into memory first and log the SQL they would run. They
 * hand their queue to MessageComponent only when Utilities.TestRun is false. failedMsgIds links
 * the two passes: messages whose parsing threw in the first pass keep their containers in the
 * second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraleDex.DrillbackMigrationTool.Models;
using DraleDex.DrillbackMigrationTool.Data;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Web;

namespace DraleDex.DrillbackMigrationTool
{
    public class SocialDrillback
    {
        /// <summary>
        /// Intermediate result of parsing one rel attribute, copied field by field into a
        /// Models.DrillBack before serialization.
        /// </summary>
        private struct DrillBackStruct
        {
            public string drillbackUrl;
            public string drillbackLabel;
            public DrillBackType drillBackType;
        }

        /// <summary>
        /// Names must match the selected column names exactly, because PopulateObject maps each
        /// reader column with Enum.Parse. A selected column not listed here makes Enum.Parse throw.
        /// </summary>
        private enum MessageTableColumns
        {
            MsgId,
            MsgText,
            DrillBackLink
        }

        /// <summary>
        /// Marks the start of each link value; GetDrillBackList takes the text between this and the
        /// next double quote.
        /// </summary>
        private const string searchString = "rel=\"";

        /// <summary>
        /// Messages whose links could not be parsed; their containers are kept.
        /// </summary>
        private readonly HashSet<long> failedMsgIds = new HashSet<long>();

        /// <summary>
        /// tenantInfo.ConnectionString must be non-empty, or SocialDB.GetTenantDatabase throws
        /// before any work is done.
        /// </summary>
        public void UpdateSocialDrillback(TenantInfo tenantInfo)
        {
            Utilities.LogTextAndConsoleHeading("Update DrillBackLink:");
            // Cleared so that only failures from this call decide which containers
            // TrimDrillbackContainerInMsgText keeps.
            failedMsgIds.Clear();
            List<MessageModel> originalList = new List<MessageModel>();
            string sqlGetAllMessageText = "select MsgId, MsgText, DrillBackLink from Message ";
            // Rows must contain both a rel value and the container class. The DrillBackLink is
            // null filter means rows written by an earlier run are not selected again, so a rerun
            // handles only what is left.
            sqlGetAllMessageText += " where MsgText like '%rel=\"%' and DrillBackLink is null ";
            sqlGetAllMessageText += " and MsgText like '%dorveren-social-drillbackContainer%' ";
            sqlGetAllMessageText += " order by MsgId desc";

            // All rows are read and the connection is closed before any update. Each update then
            // opens its own connection through MessageRepository.
            using (SqlConnection con = SocialDB.GetTenantDatabase(tenantInfo.ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand(sqlGetAllMessageText, con))
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            MessageModel msgModel = new MessageModel();
                            PopulateObject(msgModel, reader);
                            originalList.Add(msgModel);
                        }

                        reader.Close();
                    }
                }
            }

            int rowNumber = 0;

            List<UpdateMessageModel> updateMsgModelList = new List<UpdateMessageModel>();
            // Any password is masked before the tenant connection string reaches the log.
            Utilities.LogTextAndConsole(GetConnectionStringForLog(tenantInfo.ConnectionString));
            Utilities.LogTextAndConsole("TENANTID=" + tenantInfo.TenantID);
            Utilities.LogTextAndConsole("Table name: Message");

            foreach (MessageModel msgModel in originalList)
            {
                Utilities.LogText("\r\n----- " + ++rowNumber + ". MsgId = " + msgModel.MsgId + " ------ ");

                // Empty text, including a NULL column that PopulateObject turned into an empty
                // string, is skipped without an entry in failedMsgIds.
                if (!string.IsNullOrEmpty(msgModel.MsgText))
                {
                    try
                    {
                        Utilities.LogText(msgModel.MsgText);
                        // Any exception from parsing lands in the catch below, which adds the
                        // MsgId to failedMsgIds so the trim pass leaves that message's containers
                        // in place.
                        string drillBackJson = GetDrillBackJson(msgModel.MsgText);

                        if (!string.IsNullOrEmpty(drillBackJson))
                        {
                            // This literal statement is only written to the log for review. The
                            // real update goes through MessageRepository with parameters, and that
                            // update has no DrillBackLink is null condition.
                            string sql = "update Message set DrillBackLink = '" + drillBackJson + "' ";
                            sql += " where MsgId = " + msgModel.MsgId + " ";
                            sql += " and DrillBackLink is null";

                            Utilities.LogText("\r\n[Generated SQL to update DrillBackLink]:");
                            Utilities.LogText(sql);

                            UpdateMessageModel updateMsgModel = new UpdateMessageModel(msgModel.MsgId, drillBackJson);
                            updateMsgModelList.Add(updateMsgModel);
                        }
                    }
                    catch (Exception ex)
                    {
                        failedMsgIds.Add(msgModel.MsgId);
                        Utilities.LogText(msgModel.MsgId + ">>> " + msgModel.MsgText);
                        Utilities.LogText("ERROR - " + ex.Message);
                    }
                }
            }

            Utilities.LogTextAndConsole("--------------------");
            Utilities.LogTextAndConsole("Total rows that will be affected - " + originalList.Count + " rows");

            // In a test run nothing is written. Trimming below still runs, logging its statements
            // as well.
            if (!Utilities.TestRun)
            {
                Utilities.LogConsole("Updating rows. Please wait....");
                MessageComponent msgComponent = new MessageComponent();
                msgComponent.UpdateSocialDrillbackLink(tenantInfo, updateMsgModelList);
            }
            else
            {
                Utilities.LogTextAndConsole("*** This is a test run - None of the rows are updated");

                if (Utilities.LogFileName != null)
                {
                    System.Console.WriteLine("*** Please see " + Utilities.LogFileName + " file for rows that will be affected");
                }
            }

            // Must come after the loop above, because the trim pass reads the failedMsgIds filled
            // there. Called first, it would trim every message.
            TrimDrillbackContainerInMsgText(tenantInfo);
        }

        /// <summary>
        /// Parses the string with SqlConnectionStringBuilder, so a malformed string throws here.
        /// For 'Server=s;User ID=u;Password=p', the Password part is logged as *****. A string
        /// without a password comes back rebuilt in the builder's keyword form but is otherwise the
        /// same.
        /// </summary>
        private static string GetConnectionStringForLog(string connectionString)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);

            if (!string.IsNullOrEmpty(builder.Password))
            {
                builder.Password = "*****";
            }

            return builder.ConnectionString;
        }

        /// <summary>
        /// Converts each parsed struct into a Models.DrillBack and serializes the whole list with
        /// Utilities.Serialize. One message therefore yields one value that holds all of its links
        /// in text order.
        /// </summary>
        private string GetDrillBackJson(string messageText)
        {
            string jsonValue = null;

            List<DrillBackStruct> drillBackStructList = GetDrillBackList(messageText);
            List<Models.DrillBack> drillbackList = new List<Models.DrillBack>();

            foreach (DrillBackStruct drillBackStruct in drillBackStructList)
            {

                 Models.DrillBack drillback = new Models.DrillBack();
                 drillback.Label = drillBackStruct.drillbackLabel;
                 drillback.TypeId = drillBackStruct .drillBackType;
                 drillback.URL = drillBackStruct.drillbackUrl;
                 drillbackList.Add(drillback);
            }
            
            jsonValue = Utilities.Serialize(drillbackList);

            return jsonValue;
        }

        private List<DrillBackStruct> GetDrillBackList(string messageText)
        {
            List<DrillBackStruct> drillBackList = new List<DrillBackStruct>();

            string lowerText = TrimHtmlTags(messageText);
            string srcString = lowerText;

            while (srcString.Contains(searchString))
            {
                // pos is the index just after rel=". posEndTag is measured from pos, so
                // Substring(pos, posEndTag) is exactly the quoted value.
                int pos = srcString.ToLower().IndexOf(searchString) + searchString.Length;
                string subString = srcString.Substring(pos);
                int posEndTag = subString.IndexOf("\"");
                // With no closing quote, posEndTag is -1 and Substring throws;
                // UpdateSocialDrillback catches that and records the message in failedMsgIds.
                string sourceAttrValue = srcString.Substring(pos, posEndTag);
                sourceAttrValue = HttpUtility.UrlDecode(sourceAttrValue);

                DrillBackStruct drillbackStruct = new DrillBackStruct();
                // The label is computed from all remaining text, from the message start or the
                // previous value's closing quote onward, and GetDrillBackLabel narrows it down.
                drillbackStruct.drillbackLabel = GetDrillBackLabel(srcString);
                drillbackStruct.drillBackType = GetDrillBackType(sourceAttrValue);
                drillbackStruct.drillbackUrl = sourceAttrValue;
                drillBackList.Add(drillbackStruct);

                // Because pos lies past the match, each pass strictly shortens the text, so the
                // loop ends once no rel=" remains.
                srcString = srcString.Substring(pos + posEndTag);
            }
       
            return drillBackList;
        }

        /// <summary>
        /// Tries, in order: Utilities.CleanUpLabelText; the td text when the source starts with a
        /// table; then the text before the first '&lt;'. For 'Report &lt;a', that last step gives
        /// 'Report '. An empty result is kept when the source begins with '&lt;'. 'Tool generated'
        /// is used only when the source has no '&lt;' at all. Every branch leaves labelText
        /// non-null before the Regex call.
        /// </summary>
        private string GetDrillBackLabel(string labelTextSource)
        {
            string[] tags = { "<br/>", "<br />" };
            string labelText = Utilities.CleanUpLabelText(labelTextSource, tags);

            if (string.IsNullOrEmpty(labelText))
            {
                if (labelTextSource.Trim().StartsWith("<table"))
                {
                    labelText = Utilities.GetTagText(labelTextSource, "td");
                }
            }

            if (string.IsNullOrEmpty(labelText))
            {
                if (labelTextSource.Contains("<"))
                {
                    int posStart = labelTextSource.IndexOf('<');
                    labelText = labelTextSource.Substring(0, posStart);
                }
                else
                {
                    labelText = "Tool generated";
                }
            }

            // replace multiple white spaces with single space
            labelText = Regex.Replace(labelText, @"\s+", " ");

            return labelText;
        }

        // If RELATION attribute value starts with ?logical - Drillback
        // If RELATION attribute value starts with http - External link
        // Else , Favorites 
        private DrillBackType GetDrillBackType(string drillbackUrl)
        {
            if (drillbackUrl.ToLower().StartsWith("?logical"))
            {
                return DrillBackType.DrillBack;
            }
            else if (drillbackUrl.ToLower().StartsWith("http"))
            {
                return DrillBackType.External;
            }
            else
            {
                return DrillBackType.Favorite;
            }
        }

        /// <summary>
        /// Maps each column by name rather than by position, so the two selects in this class can
        /// return different column subsets. MsgId must come back as bigint because of the long
        /// cast.
        /// </summary>
        private void PopulateObject(MessageModel msgModel, IDataReader reader)
        {
            int columnCount = reader.FieldCount;

            for (int i = 0; i < columnCount; i++)
            {
                string columnName = reader.GetName(i);
                SocialDrillback.MessageTableColumns result = (SocialDrillback.MessageTableColumns)Enum.Parse(typeof(SocialDrillback.MessageTableColumns), columnName);
                switch (result)
                {
                    case SocialDrillback.MessageTableColumns.MsgId:
                        // A NULL MsgId leaves the default 0.
                        msgModel.MsgId = (reader.IsDBNull(i)) ? msgModel.MsgId : (long)reader.GetValue(i);
                        break;
                    case SocialDrillback.MessageTableColumns.MsgText:
                        {
                            string msgText = (reader.IsDBNull(i)) ? string.Empty : (string)reader.GetValue(i);
                            // Every run of whitespace, including line breaks, becomes one space.
                            // Later tag matching uses this collapsed form, and so does the text
                            // the trim pass writes back.
                            msgModel.MsgText = Regex.Replace(msgText, @"\s+", " ");
                            break;
                        }
                    case SocialDrillback.MessageTableColumns.DrillBackLink:
                        // When this column is selected, NULL becomes an empty string.
                        msgModel.DrillBackLink = (reader.IsDBNull(i)) ? string.Empty : (string)reader.GetValue(i);
                        break;
                }
            }
        }

        /// <summary>
        /// Unlike the first pass, this selects every message containing the container class,
        /// whether or not it has a DrillBackLink. It reads only MsgId and MsgText, so DrillBackLink
        /// stays null in these models.
        /// </summary>
        private void TrimDrillbackContainerInMsgText(TenantInfo tenantInfo)
        {
            Utilities.LogTextAndConsoleHeading("Trim DrillbackContainer in MsgText:");
            List<MessageModel> originalList = new List<MessageModel>();
            string sqlGetAllMessageText = "select MsgId, MsgText from Message ";
            sqlGetAllMessageText += " where MsgText like '%dorveren-social-drillbackContainer%' ";
            sqlGetAllMessageText += " order by MsgId desc";

            using (SqlConnection con = SocialDB.GetTenantDatabase(tenantInfo.ConnectionString))
            {
                using (SqlCommand cmd = new SqlCommand(sqlGetAllMessageText, con))
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            MessageModel msgModel = new MessageModel();
                            PopulateObject(msgModel, reader);
                            originalList.Add(msgModel);
                        }

                        reader.Close();
                    }
                }
            }

            int rowNumber = 0;

            List<UpdateMessageModel> updateMsgModelList = new List<UpdateMessageModel>();
            Utilities.LogTextAndConsole(GetConnectionStringForLog(tenantInfo.ConnectionString));
            Utilities.LogTextAndConsole("TENANTID=" + tenantInfo.TenantID);
            Utilities.LogTextAndConsole("Table name: Message");

            foreach (MessageModel msgModel in originalList)
            {
                Utilities.LogText("\r\n----- " + ++rowNumber + ". MsgId = " + msgModel.MsgId + " ------ ");

                if (!string.IsNullOrEmpty(msgModel.MsgText))
                {
                    try
                    {
                        Utilities.LogText(msgModel.MsgText);
                        // A null result means the exact single-quoted start tag was not found, for
                        // example when the class appears with other quoting or attribute order.
                        // Such a row is left alone.
                        string trimmedMsgText = GetTrimmedMsgText(msgModel.MsgText);

                        // failedMsgIds holds the IDs from the preceding UpdateSocialDrillback
                        // call, and those messages keep their containers.
                        if (trimmedMsgText != null && !failedMsgIds.Contains(msgModel.MsgId))
                        {
                            string sql = "update Message set MsgText = '" + trimmedMsgText + "' ";
                            sql += " where MsgId = " + msgModel.MsgId + " ";

                            Utilities.LogText("\r\n[Generated SQL to update MsgText]:");
                            Utilities.LogText(sql);

                            // DrillBackLink is null here because it was not selected;
                            // UpdateSocialMessageText writes only MessageText.
                            UpdateMessageModel updateMsgModel = new UpdateMessageModel(msgModel.MsgId, msgModel.DrillBackLink, trimmedMsgText);
                            updateMsgModelList.Add(updateMsgModel);
                        }
                    }
                    catch (Exception ex)
                    {
                        Utilities.LogText(msgModel.MsgId + ">>> " + msgModel.MsgText);
                        Utilities.LogText("ERROR - " + ex.Message);
                    }
                }
            }

            Utilities.LogTextAndConsole("--------------------");
            Utilities.LogTextAndConsole("Total rows that will be affected - " + originalList.Count + " rows");

            if (!Utilities.TestRun)
            {
                Utilities.LogConsole("Updating rows. Please wait....");
                MessageComponent msgComponent = new MessageComponent();
                msgComponent.UpdateSocialMessageText(tenantInfo, updateMsgModelList);
            }
            else
            {
                Utilities.LogTextAndConsole("*** This is a test run - None of the rows are updated");

                if (Utilities.LogFileName != null)
                {
                    System.Console.WriteLine("*** Please see " + Utilities.LogFileName + " file for rows that will be affected");
                }
            }
        }

        /// <summary>
        /// Removes each container from its start tag to the first following "&lt;/div&gt;". A
        /// container with nested divs keeps its tail. For "a&lt;div
        /// class='dorveren-social-drillbackContainer'&gt;x&lt;/div&gt;b" the result is "ab".
        /// </summary>
        private string GetTrimmedMsgText(string messageText)
        {
            string trimmedMsgText = string.Empty;
            string sourceMsgText = string.Copy(messageText);
            // Matched literally and case-sensitively against text that PopulateObject has already
            // whitespace-collapsed.
            string drillbackContainerStartTag = "<div class='dorveren-social-drillbackContainer'";
            string drillbackContainerEndTag = "</div>";

            if (sourceMsgText.Contains(drillbackContainerStartTag))
            {
                while (sourceMsgText.Contains(drillbackContainerStartTag))
                {
                    int posStartTag = sourceMsgText.IndexOf(drillbackContainerStartTag);
                    // Each pass keeps the text before the first container, plus the text after the
                    // end tag when there is one. Without an end tag, everything from the start tag
                    // onward is dropped.
                    trimmedMsgText = sourceMsgText.Substring(0, posStartTag);
                    int posEndTagStart = sourceMsgText.IndexOf(drillbackContainerEndTag, posStartTag);

                    if (posEndTagStart >= 0)
                    {
                        int posEndTag = posEndTagStart + drillbackContainerEndTag.Length;

                        if (posEndTag < sourceMsgText.Length)
                        {
                            // Get the remaining string after the end tag
                            string remainingStr = sourceMsgText.Substring(posEndTag);

                            // Combine the remaining string
                            trimmedMsgText += remainingStr;
                        }
                    }

                    // The loop repeats on the shortened text until no start tag remains. Each pass
                    // removes at least the start tag, so the loop ends.
                    sourceMsgText = trimmedMsgText + "";
                }

                // Spaces left at the ends are trimmed. A message that held only a container
                // becomes an empty string and is still written back; null is returned only when
                // there is nothing to trim.
                trimmedMsgText = trimmedMsgText.Trim();
            }
            else
            {
                trimmedMsgText = null;
            }

            return trimmedMsgText;
        }

        /// <summary>
        /// Replaces each listed tag with a space and trims the ends. Matches are exact and
        /// case-sensitive, so '&lt;br /&gt;' with a space is untouched. For example,
        /// '&lt;p&gt;Hi&lt;br/&gt;there&lt;/p&gt;' becomes 'Hi there'.
        /// </summary>
        private string TrimHtmlTags(string str)
        {
            string[] tags = { "<br/>", "<p>", "</p>", "<b>", "</b>", "<b>", "</b>", "<script>", "</script>" };
            string whiteSpace = " ";

            for (int index = 0; index < tags.Length; index++)
            {
                string tag = tags[index];

                if (str.Contains(tag))
                {
                    str = str.Replace(tag, whiteSpace);
                }
            }

            return str.Trim();
        }
    }
}
