using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

using EvroLix.WebServices.Application.Classes;

using EvroLix.WSDataProvider.Books;
using EvroLix.WebServices.Commands;

namespace EvroLix.WebServices.Forms
{
	/// <summary>
	/// BookPrintWizardAjaxRequests
	/// </summary>
    public partial class BookPrintWizardAjaxRequests : System.Web.UI.Page
    {
        #region Page_Load event

        /// <summary>
        /// Handles Load event.
        /// </summary>
        /// <param name="sender">Object which sent event.</param>
        /// <param name="e">EventArgs.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string type = Get("Type");
            string guid = Get("guid");

            // An unknown or missing Type matches no case and the page renders normally. The Set
            // cases do not end the response, while the Get and Check cases call Response.End.
            switch (type)
            {
                case "GetReportBooks":
                    // Get report book folder guid
                    // Get related report books
                    // Write them to output stream
                    GetReportBooks(guid);
                    break;

                case "GetFolderChildren":
                    // Get report book folder guid
                    // Get related folders and report books
                    // Write them to output stream
                    GetFolderChildren(guid);
                    break;

                case "GetParameter":
                    // Get report book guid
                    // Get parameters for this report book
                    // Write them to output stream
                    GetReportParameter(guid);
                    break;

                case "SetParameter":
                    // Set report book provided with parameters for parameter selections
                    string paramId = Get("paramId");
                    string paramValues = Get("paramValues");
                    SetReportParameterSelection(guid, paramId, paramValues);
                    break;
                
                case "SetAutomatic":
                    // Set report book provided with parameter id for parameter selection modes
                    string paramGuid = Get("paramId");
                    SetReportParameterSelectionModeAutomatic(guid, paramGuid);
                    break;

                case "SetAllElements":
                    // Set report book provided with parameter id for parameter selection modes
                    string paramGuidAll = Get("paramId");
                    SetReportParameterSelectionModeAllElements(guid, paramGuidAll);
                    break;

                case "CheckReport":
                    // Set report as checked
                    CheckReport(guid);
                    break;

                case "UncheckReport":
                    // Set report as unchecked
                    UncheckReport(guid);
                    break;
            }
        }

        #endregion

        #region Ajax Requests

        private string Get(string name)
        {
            // Form values take priority over the query string. A name present in both is read from
            // the form only.
            string value = Request.Form.Get(name);
            if (value == null)
            {
                value = Request.QueryString.Get(name);
            }

            // The value is decoded a second time on top of ASP.NET's own decoding. A literal "+"
            // or "%xx" sent by the client is therefore turned into a space or a character. A
            // missing name stays null.
            string stringUrlDecode = Server.UrlDecode(value);
            return stringUrlDecode;
        }

        #region Get report books

        /// <summary>
        /// Gets report books for grid refresh.
        /// </summary>
        /// <param name="guid">Report book folder guid.</param>
        private void GetReportBooks(string guid)
        {
            string books = string.Empty;

            try
            {
                // Get book tree from DB
                BookTree tree = GetBookTree(guid);

                if (tree != null)
                {
                    // Only the first root folder is listed, one level deep, because GetBookTree
                    // asks for level 1. An empty Folders list throws here, and the catch turns
                    // that into a 550 response.
                    books += this.WriteFolders(tree.Folders[0].Folders);
                    books += this.WriteBooks(tree.Folders[0].Books);
                }
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                
                // 550 is a non-standard status used to tell the client the request failed. The
                // message travels in StatusDescription and the body is suppressed. Response.End
                // stops the request, so the Write after the catch only runs on success.
                Response.StatusCode = 550;
                Response.SuppressContent = true;
                // ex.Message is placed into the status line shown to the client.
                Response.StatusDescription = string.Format(Resources.Strings.EX_CANNOT_GET_REPORT_BOOKS, ex.Message);
                Response.End();
            }

            // Write final output
            Response.Write(books);
            Response.End();
        }

        private void GetFolderChildren(string guid)
        {
            string books = string.Empty;

            try
            {
                // Get book folder from DB
                BookFolder folder = GetFolder(guid);

                if (folder != null)
                { 
                    books += this.WriteFolders(folder.Folders);
                    books += this.WriteBooks(folder.Books);
                }
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);

                Response.StatusCode = 550;
                Response.SuppressContent = true;
                Response.StatusDescription = string.Format(Resources.Strings.EX_CANNOT_GET_REPORT_BOOKS, ex.Message);
                Response.End();
            }

            // Write final output
            Response.Write(books);
            Response.End();
        }

        private string WriteFolders(List<BookFolder> folders)
        {
            if (folders == null)
            {
                return string.Empty;
            }

            string books = string.Empty;
            string name;
            string description;
            string id;

            foreach (BookFolder folder in folders)
            {
                name = GetFolderName(folder);
                description = GetFolderDescription(folder);
                id = folder.ID.ToString();

                books += this.WriteReportBookDataRow(name, description, id, true);
            }

            return books;
        }

        private string WriteBooks(List<Book> books)
        {
            if (books == null)
            {
                return string.Empty;
            }

            string output = string.Empty;
            string name;
            string description;
            string id;

            foreach (Book book in books)
            {
                name = this.GetReportBookName(book);
                description = this.GetReportBookDescription(book);
                id = book.ID.ToString();

                output += this.WriteReportBookDataRow(name, description, id, false);
            }

            return output;
        }

        /// <summary>
        /// Get book tree.
        /// </summary>
        /// <param name="guid">Folder guid.</param>
        /// <returns></returns>
        private BookTree GetBookTree(string guid)
        {
            BookTree tree = null;
            CommandStatus status = CommandStatus.Invalid;
            // Level 1 limits serialization to one level below the requested folder, which matches
            // the grid's lazy expansion.
            int level = 1;

            // Serialize book tree
            status = new SerializeBookTree(guid, level)
            {
                InstanceId = TORVODEXSessionVariables.Instance.CurrentInstanceIdWhileBookPrintWizard
            }.ExecuteTree(out tree);

            if (status != CommandStatus.Success)
            {
                // Any non-success status becomes an exception so the caller's catch produces the
                // 550 response.
                throw new InvalidOperationException();
            }

            return tree;
        }

        /// <summary>
        /// Get report book folder.
        /// </summary>
        /// <param name="guid">Folder guid.</param>
        /// <returns></returns>
        private BookFolder GetFolder(string guid)
        {
            BookFolder folder = null;
            CommandStatus status = CommandStatus.Invalid;
            int level = 1;

            // Serialize book tree
            status = new SerializeBookTree(guid, level)
            {
                InstanceId = TORVODEXSessionVariables.Instance.CurrentInstanceIdWhileBookPrintWizard
            }.ExecuteFolder(out folder);

            if (status != CommandStatus.Success)
            {
                // Same rule as GetBookTree: any non-success status is turned into an exception for
                // the caller's 550 handling.
                throw new InvalidOperationException();
            }

            return folder;
        }

        private string GetReportBookName(Book book)
        {
            // Get report language
            var reportLanguage = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
            // A report language, when set, overrides the connector culture for both the full and
            // short language codes.
            string fullLanguage = reportLanguage != null
                                      ? reportLanguage.IetfLanguageTag
                                      : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture;
            string shortLanguage = reportLanguage != null
                                       ? reportLanguage.TwoLetterISOLanguageName
                                       : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture.Substring(0, 2).ToLower();
            string name = string.Empty;

            // Try to get report book name in report language and if succeeded - return name
            if (book.LocalizedNames.TryGetValue(fullLanguage, out name))
                return name;
            else
            {
                // Haven't got localized name, I'll check if there is localized name depended on culture e.g. in language "de" exists e.g. "de-at", "de-de", etc.
                foreach (KeyValuePair<string, string> loc in book.LocalizedNames)
                {
                    // This is a case-sensitive prefix match on the lower-cased full tag.
                    // Dictionary order decides which match wins when more than one key matches.
                    // The "e.g." cases of the comment above (a short code like "de" matching
                    // "de-at") only match here when fullLanguage itself is a bare language code.
                    if (loc.Key.StartsWith(fullLanguage.ToLower()))
                        return loc.Value;
                }

                // Haven't got localized name depended on culture, I'll check if there is localized name under language only e.g. name for "de"
                if (!book.LocalizedNames.TryGetValue(shortLanguage, out name))
                {
                    // Haven't got localized name under language only, I'll check if there is localized name depended on culture e.g. in language "en" exists e.g. "en-au", "en-uk", etc.
                    foreach (KeyValuePair<string, string> loc in book.LocalizedNames)
                    {
                        // Matches keys such as "en-au" when only "en" is known. The first match in
                        // dictionary order is returned.
                        if (loc.Key.StartsWith(shortLanguage.ToLower()))
                            return loc.Value;
                    }

                    // Get unique name
                    if (!string.IsNullOrEmpty(book.UniqueName))
                    {
                        name = book.UniqueName;
                    }
                    else
                    {
                        // Haven't got unique name, so I get any name
                        name = book.LocalizedNames.ElementAt(0).Value;
                    }
                }
            }

            return name;
        }

        private string GetReportBookDescription(Book book)
        {
            // An empty collection returns early. This guarantees the ElementAt(0) fallback further
            // down always has an element.
            if (book.Descriptions.Count == 0)
            {
                return string.Empty;
            }

            // Get report language
            var reportLanguage = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
            string fullLanguage = reportLanguage != null
                                      ? reportLanguage.IetfLanguageTag
                                      : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture;
            string shortLanguage = reportLanguage != null
                                       ? reportLanguage.TwoLetterISOLanguageName
                                       : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture.Substring(0, 2).ToLower();
            string description = string.Empty;

            // Try to get report book name in report language
            if (book.Descriptions.TryGetValue(fullLanguage, out description))
                return description;
            else
            {
                // Haven't got localized description, I'll check if there is localized description depended on culture e.g. in language "de" exists e.g. "de-at", "de-de", etc.
                foreach (KeyValuePair<string, string> loc in book.Descriptions)
                {
                    if (loc.Key.StartsWith(fullLanguage.ToLower()))
                        return loc.Value;
                }

                // Haven't got localized description depended on culture, I'll check if there is localized description under language only e.g. name for "de"
                if (!book.Descriptions.TryGetValue(shortLanguage, out description))
                {
                    // Haven't got localized description under short language, I'll check if there is localized description depended on culture
                    // e.g. in language "en" exists e.g. "en-au", "en-uk", etc.
                    foreach (KeyValuePair<string, string> loc in book.Descriptions)
                    {
                        if (loc.Key.StartsWith(shortLanguage.ToLower()))
                            return loc.Value;
                    }

                    // Haven't got localized description, so I get any description
                    description = book.Descriptions.ElementAt(0).Value;
                }
            }

            return description;
        }

        private string GetFolderName(BookFolder folder)
        {
            // Get report language
            var reportLanguage = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
            string fullLanguage = reportLanguage != null
                                      ? reportLanguage.IetfLanguageTag
                                      : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture;
            string shortLanguage = reportLanguage != null
                                       ? reportLanguage.TwoLetterISOLanguageName
                                       : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture.Substring(0, 2).ToLower();
            string name = string.Empty;

            // Try to get report book name in report language and if succeeded - return name
            if (folder.LocalizedNames.TryGetValue(fullLanguage, out name))
                return name;
            else
            {
                // Haven't got localized name, I'll check if there is localized name depended on culture e.g. in language "de" exists e.g. "de-at", "de-de", etc.
                foreach (KeyValuePair<string, string> loc in folder.LocalizedNames)
                {
                    if (loc.Key.StartsWith(fullLanguage.ToLower()))
                        return loc.Value;
                }

                // Haven't got localized name depended on culture, I'll check if there is localized name under language only e.g. name for "de"
                if (!folder.LocalizedNames.TryGetValue(shortLanguage, out name))
                {
                    // Haven't got localized name under language only, I'll check if there is localized name depended on culture e.g. in language "en" exists e.g. "en-au", "en-uk", etc.
                    foreach (KeyValuePair<string, string> loc in folder.LocalizedNames)
                    {
                        if (loc.Key.StartsWith(shortLanguage.ToLower()))
                            return loc.Value;
                    }

                    // Get unique name
                    if (!string.IsNullOrEmpty(folder.UniqueName))
                    {
                        name = folder.UniqueName;
                    }
                    else
                    {
                        // Haven't got unique name, so I get any name
                        name = folder.LocalizedNames.ElementAt(0).Value;
                    }
                }
            }

            return name;
        }

        private string GetFolderDescription(BookFolder folder)
        {
            // The early return on an empty collection protects the ElementAt(0) fallback at the
            // end.
            if (folder.Descriptions.Count == 0)
            {
                return string.Empty;
            }

            // Get report language
            var reportLanguage = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
            string fullLanguage = reportLanguage != null
                                      ? reportLanguage.IetfLanguageTag
                                      : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture;
            string shortLanguage = reportLanguage != null
                                       ? reportLanguage.TwoLetterISOLanguageName
                                       : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture.Substring(0, 2).ToLower();
            string description = string.Empty;

            // Try to get report book name in report language
            if (folder.Descriptions.TryGetValue(fullLanguage, out description))
                return description;
            else
            {
                // Haven't got localized description, I'll check if there is localized description depended on culture e.g. in language "de" exists e.g. "de-at", "de-de", etc.
                foreach (KeyValuePair<string, string> loc in folder.Descriptions)
                {
                    if (loc.Key.StartsWith(fullLanguage.ToLower()))
                        return loc.Value;
                }

                // Haven't got localized description depended on culture, I'll check if there is localized description under language only e.g. name for "de"
                if (!folder.Descriptions.TryGetValue(shortLanguage, out description))
                {
                    // Haven't got localized description under language only, I'll check if there is localized description depended on culture e.g. in language "en" exists e.g. "en-au", "en-uk", etc.
                    foreach (KeyValuePair<string, string> loc in folder.Descriptions)
                    {
                        if (loc.Key.StartsWith(shortLanguage.ToLower()))
                            return loc.Value;
                    }

                    // Haven't got localized description, so I get any description
                    description = folder.Descriptions.ElementAt(0).Value;
                }
            }

            return description;
        }

        /// <summary>
        /// Write data row for grid refresh.
        /// </summary>
        /// <param name="name">Report book name.</param>
        /// <param name="description">Report book description.</param>
        /// <param name="id">Report book is.</param>
        /// <returns></returns>
        private string WriteReportBookDataRow(string name, string description, string id, bool isFolder)
        {
            string nameTag = Util.ToTag("td", Server.HtmlEncode(name));
            string descriptionTag = Util.ToTag("td", Server.HtmlEncode(description));
            string idTag = Util.ToTag("td", Server.HtmlEncode(id));
            string isFolderInt = Util.ToTag("td", isFolder ? "1" : "0");

            // Each row has four cells in a fixed order: name, description, id, and a folder flag
            // of "1" or "0". Rows are concatenated with no separator, so the client tells folders
            // from books by the fourth cell.
            return Util.ToTag("tr", nameTag + descriptionTag + idTag + isFolderInt);
        }

        #endregion

        #region Get report parameters

        /// <summary>
        /// Gets report book parameters for refresh.
        /// </summary>
        /// <param name="guid">Report book guid.</param>
        private void GetReportParameter(string guid)
        {
            string parameters = string.Empty;

            try
            {
                BookReport report = GetCurrentReport(guid);
                if (report != null && report.Parameters != null)
                {
                    // Parameters are ordered by Position before output. Unnamed or hidden
                    // parameters are skipped, so the client row index is not the parameter index.
                    foreach (Parameter param in from par in report.Parameters orderby par.Position select par)
                    {
                        if (!string.IsNullOrEmpty(param.Name) && param.IsVisible)
                        {
                            parameters += this.WriteParameterDataTableRow(param);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);

                Response.StatusCode = 550;
                Response.SuppressContent = true;
                Response.StatusDescription = string.Format(Resources.Strings.EX_CANNOT_GET_REPORT_PARAMETERS, ex.Message);
                Response.End();
            }

            // Write final output
            Response.Write(parameters);
            Response.End();
        }

        private string GetParameterValue(Parameter parameter)
        {
            // A selection mode not listed here yields an empty string.
            switch (parameter.SelectionMode)
            {
                case ParameterSelectionMode.CurrentElement:
                    {
                        return Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETERS_CURRENT_ELEMENT;
                    }

                case ParameterSelectionMode.Manual:
                    {
                        return this.GetSelections(parameter);
                    }

                case ParameterSelectionMode.AllElements:
                    {
                        return Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETERS_ALL_ELEMENTS;
                    }
            }

            return string.Empty;
        }

        private string GetParameterValueUniqueName(Parameter parameter)
        {
            switch (parameter.SelectionMode)
            {
                case ParameterSelectionMode.CurrentElement:
                    {
                        return string.Empty;
                    }

                case ParameterSelectionMode.Manual:
                    {
                        return this.GetSelectionUniqueNames(parameter);
                    }

                case ParameterSelectionMode.AllElements:
                    {
                        return string.Empty;
                    }
            }

            return string.Empty;
        }

        private string GetSelections(Parameter parameter)
        {
            string value = string.Empty;

            foreach (ParameterSelection selection in parameter.Selections)
            {
                switch (selection.Type)
                {
                    case ParameterSelectionType.Member:
                        {
                            // Member captions are added without a format label. Every other type
                            // is wrapped in a localized template.
                            value += ((MemberSelection)selection).Caption;
                            break;
                        }

                    case ParameterSelectionType.Level:
                        {
                            // Selection types not listed here add nothing but still get a "; "
                            // separator.
                            value += string.Format(Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_LEVEL, ((LevelSelection)selection).Caption);
                            break;
                        }

                    case ParameterSelectionType.Children:
                        {
                            value += string.Format(Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_CHILDREN_OF, ((ChildrenSelection)selection).Caption);
                            break;
                        }

                    case ParameterSelectionType.Descendants:
                        {
                            value += string.Format(Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_DESCENDANTS_OF, ((DescendantsSelection)selection).Caption);
                            break;
                        }

                    case ParameterSelectionType.RangeOnLevel:
                        {
                            value += string.Format(Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_ON_LEVEL, ((RangeOnLevelSelection)selection).From.Caption, ((RangeOnLevelSelection)selection).To.Caption);
                            break;
                        }

                    case ParameterSelectionType.RangeOverLevels:
                        {
                            value += string.Format(Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_OVER_LEVELS, ((RangeOverLevelsSelection)selection).From.Caption, ((RangeOverLevelsSelection)selection).To.Caption);
                            break;
                        }
                }

                // Add semicolon
                value += "; ";
            }

            // Delete last semicolon
            if (!string.IsNullOrEmpty(value))
            {
                value = value.Trim();
                // The trailing "; " is dropped in two steps. Trim removes the final space and then
                // Substring removes the semicolon. For example, "A; B; " becomes "A; B;" and then
                // "A; B". Trimming also strips any leading or trailing spaces of the first and
                // last captions.
                value = value.Substring(0, value.Length - 1);               
            }
            
            return value;
        }

        private string GetSelectionUniqueNames(Parameter parameter)
        {
            string value = string.Empty;

            foreach (ParameterSelection selection in parameter.Selections)
            {
                switch (selection.Type)
                {
                    case ParameterSelectionType.Member:
                        {
                            value += ((MemberSelection)selection).Caption;
                            break;
                        }

                    case ParameterSelectionType.Level:
                        {
                            value += ((LevelSelection)selection).Caption;
                            break;
                        }

                    case ParameterSelectionType.Children:
                        {
                            value += ((ChildrenSelection)selection).Caption;
                            break;
                        }

                    case ParameterSelectionType.Descendants:
                        {
                            value += ((DescendantsSelection)selection).Caption;
                            break;
                        }

                    case ParameterSelectionType.RangeOnLevel:
                        {
                            value = value + ((RangeOnLevelSelection)selection).From.Caption + ";" + ((RangeOnLevelSelection)selection).To.Caption;
                            break;
                        }

                    case ParameterSelectionType.RangeOverLevels:
                        {
                            value = value + ((RangeOverLevelsSelection)selection).From.Caption + ";" + ((RangeOverLevelsSelection)selection).To.Caption;
                            break;
                        }
                }

                // Add information that there are new data in range
                value += "|";
            }

            return value;
        }

        /// <summary>
        /// Write data row for grid refresh.
        /// </summary>
        /// <param name="parameter">Report book parameter.</param>
        /// <returns></returns>
        private string WriteParameterDataTableRow(Parameter parameter)
        {
            string nameTag = Util.ToTag("td", Server.HtmlEncode(parameter.Name));
            string valueTag = Util.ToTag("td", Server.HtmlEncode(this.GetParameterValue(parameter)));
            string valueUniqueNameTag = Util.ToTag("td", parameter.UniqueName);
            string valueUniqueNameTag1 = Util.ToTag("td", Server.HtmlEncode(this.GetParameterValueUniqueName(parameter)));
            string editableTag = string.Empty;

            if (parameter.IsEditable)
            {
                editableTag = Util.ToTag("td", "1");
            }
            else
            {
                editableTag = Util.ToTag("td", "0");
            }        

            // The cell order is name, display value, parameter unique name, selection unique
            // names, editable flag. The client reads the cells by position, so reordering them
            // changes the protocol. The parameter unique name is the only cell written without
            // HtmlEncode.
            return Util.ToTag("tr", nameTag + valueTag + valueUniqueNameTag + valueUniqueNameTag1 + editableTag);
        }

        #endregion

        #region Set report parameters

        /// <summary>
        /// Set report parameters to auto selection manner.
        /// </summary>
        /// <param name="reportGuid"></param>
        /// <param name="parameterGuid"></param>
        private void SetReportParameterSelectionModeAutomatic(string reportGuid, string parameterGuid)
        {
            // Get current report
            BookReport report = this.GetCurrentReport(reportGuid);

            // Select parameter that has to be changed
            foreach (Parameter parameter in report.Parameters)
            {
                // Parameters are matched case-insensitively on UniqueName, and only the first
                // match is changed. Clearing the selections makes the mode the only source of the
                // value. A report not found gives a null report, and the loop then throws.
                if (string.Compare(parameterGuid, parameter.UniqueName, true) == 0)
                {
                    parameter.SelectionMode = ParameterSelectionMode.CurrentElement;
                    parameter.Selections.Clear();

                    return;
                }
            }
        }

        /// <summary>
        /// Set report parameters to all elements selection manner.
        /// </summary>
        /// <param name="reportGuid"></param>
        /// <param name="parameterGuid"></param>
        private void SetReportParameterSelectionModeAllElements(string reportGuid, string parameterGuid)
        {
            // Get current report
            BookReport report = this.GetCurrentReport(reportGuid);

            // Select parameter that has to be changed
            foreach (Parameter parameter in report.Parameters)
            {
                if (string.Compare(parameterGuid, parameter.UniqueName, true) == 0)
                {
                    // Same matching rule as the automatic mode. Existing manual selections are
                    // discarded when switching to all elements.
                    parameter.SelectionMode = ParameterSelectionMode.AllElements;
                    parameter.Selections.Clear();

                    return;
                }
            }
        }

        /// <summary>
        /// Set report parameters to manual selection mode.
        /// </summary>
        /// <param name="reportGuid"></param>
        /// <param name="parameterGuid"></param>
        /// <param name="value"></param>
        private void SetReportParameterSelection(string reportGuid, string parameterGuid, string value)
        {
            // Get current report
            BookReport report = this.GetCurrentReport(reportGuid);

            // Select parameter that has to be changed
            foreach (Parameter parameter in report.Parameters)
            {
                if (string.Compare(parameterGuid, parameter.UniqueName, true) == 0)
                {
                    parameter.SelectionMode = ParameterSelectionMode.Manual;
                    // Existing selections are cleared before the new list is added, so every call
                    // replaces the selections rather than merging with them.
                    parameter.Selections.Clear();

                    // Get selections from value string
                    System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                    // The value must be a JSON array of objects shaped like SelectionHelper.
                    // Malformed JSON makes the serializer throw, and there is no catch in this
                    // method.
                    List<SelectionHelper> selections = (List<SelectionHelper>)js.Deserialize(value, typeof(List<SelectionHelper>));

                    // Individually select values and convert into required format
                    for (int i = 0; i < selections.Count; i++)
                    {
                        string caption = string.Empty;
                        string guid = string.Empty;
                        string description = string.Empty;
                        string uniqueName = string.Empty;

                        // Type: 0 - member selection, 1 - level selection, 2 - children selection,
                        //       3 - descendants selection, 4 - range on level selection, 5 - range over levels selection
                        switch (selections[i].Type)
                        {
                            // Member selection
                            case 0:
                                {
                                    caption = selections[i].Caption;
                                    uniqueName = selections[i].UniqueName;

                                    var ms = new MemberSelection(uniqueName, caption);
                                    parameter.Selections.Add(ms);

                                    break;
                                }

                            // Level selection
                            case 1:
                                {
                                    caption = selections[i].Caption;
                                    uniqueName = selections[i].UniqueName;

                                    var ls = new LevelSelection(uniqueName, caption);
                                    parameter.Selections.Add(ls);

                                    break;
                                }

                            // Children selection
                            case 2:
                                {
                                    caption = selections[i].Caption;
                                    uniqueName = selections[i].UniqueName;

                                    var cs = new ChildrenSelection(uniqueName, caption);
                                    parameter.Selections.Add(cs);
                                    
                                    break;
                                }

                            // Descendant selection
                            case 3:
                                {
                                    caption = selections[i].Caption;
                                    uniqueName = selections[i].UniqueName;

                                    var ds = new DescendantsSelection(uniqueName, caption);
                                    parameter.Selections.Add(ds);

                                    break;
                                }

                            // Range on level selection
                            case 4:
                                {
                                    // Range ends are always rebuilt as member selections, whatever
                                    // Type the client sent for From and To. Missing From or To
                                    // throws.
                                    var from = new MemberSelection(selections[i].From.UniqueName, selections[i].From.Caption);
                                    var to = new MemberSelection(selections[i].To.UniqueName, selections[i].To.Caption);

                                    var ros = new RangeOnLevelSelection(from, to);

                                    parameter.Selections.Add(ros);

                                    break;
                                }

                            // Range over levels selection
                            case 5:
                                {
                                    var from = new MemberSelection(selections[i].From.UniqueName, selections[i].From.Caption);
                                    var to = new MemberSelection(selections[i].To.UniqueName, selections[i].To.Caption);

                                    var ros = new RangeOverLevelsSelection(from, to);

                                    parameter.Selections.Add(ros);

                                    break;
                                }
                        }
                    }

                    return;
                }
            }
        }

        #endregion

        #region Set report status

        private void CheckReport(string guid)
        {
            try
            {
                List<string> checkedReportsGuid = TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports;
                // A null session list is replaced here by a local list only.
                if (checkedReportsGuid == null)
                {
                    checkedReportsGuid = new List<string>();
                }
                
                // Duplicates are not checked, so checking a report twice adds its guid twice.
                checkedReportsGuid.Add(guid);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);

                Response.StatusCode = 550;
                Response.SuppressContent = true;
                Response.StatusDescription = string.Format(Resources.Strings.EX_CANNOT_CHANGE_REPORT_CHECKED_STATUS, ex.Message);
                Response.End();
            }

            // Write final output
            Response.End();
        }

        private void UncheckReport(string guid)
        {
            try
            {
                List<string> uncheckedReportsGuid = TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports;
                // List.Remove deletes only the first occurrence of the guid. A null session list
                // throws, and the catch turns that into a 550 response.
                uncheckedReportsGuid.Remove(guid);
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);

                Response.StatusCode = 550;
                Response.SuppressContent = true;
                Response.StatusDescription = string.Format(Resources.Strings.EX_CANNOT_CHANGE_REPORT_CHECKED_STATUS, ex.Message);
                Response.End();
            }

            // Write final output
            Response.End();
        }

        #endregion

        #region Get reports and report books

        private BookReport GetCurrentReport(string guid)
        {
            ReportBook currentReportBook = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;

            // A report matches on its ID string or its UniqueName, both compared
            // case-insensitively. The first report matching either one is returned, and null is
            // returned when none matches. A null current report book throws.
            foreach (BookReport report in currentReportBook.Reports)
            {
                if (string.Compare(report.ID.ToString(), guid, true) == 0)
                {
                    return report;
                }
                else if (string.Compare(report.UniqueName, guid, true) == 0)
                {
                    return report;
                }
            }

            return null;
        }

        #endregion

        #region Helper types

        /// <summary>
        /// JavaScriptSerializer fills these public properties by name from the client's JSON.
        /// Renaming a property silently leaves it at its default.
        /// </summary>
        private class SelectionHelper
        {
            #region Public properties

            public int Type { get; set; }
            public string Caption { get; set; }
            public string UniqueName { get; set; }
            public RangeSelection From { get; set; }
            public RangeSelection To { get; set; }

            #endregion
        }

        /// <summary>
        /// From and To carry the range ends. Type is read from JSON but never used in this code.
        /// </summary>
        private class RangeSelection
        {
            #region Public properties

            public int Type { get; set; }
            public string Caption { get; set; }
            public string UniqueName { get; set; }

            #endregion
        }

        #endregion

        #endregion
    }
}
