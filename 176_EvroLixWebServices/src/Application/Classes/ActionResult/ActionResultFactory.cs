/*
 * Turns an action-result XML string into a typed ActionResult object. The string is parsed into a
 * Document, and the integer type value on the root element is mapped to an ActionResultType. The
 * matching subclass is created, keeps the raw XML and loads its own fields from the root element.
 * A wrong root name or an unknown type code ends in ActionResultException before any object is
 * built.
 */
#region Using Directives


using EvroLix.WebServices;
using EvroLix.WebServices.Application.Classes.Document;

#endregion

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    /// <summary>
    /// Factory creating a <c>ActionResult</c> from XML.
    /// </summary>
    ///
    internal class ActionResultFactory
    {
        /// <summary>
        /// Required root element name, compared case-sensitively; the integer result code is read
        /// from the root's value named by ELEM_TYPE.
        /// </summary>
        private static string ELEM_NAME_ACTION_EXECUTION_RESULT = "ActionExecutionResult";
        private static string ELEM_TYPE = "type";

        /// <summary>
        /// Single instance handed out for every type-0 result; createActionResult sets its
        /// ActionResultXml and calls LoadFrom on it each time, so it holds the data of the latest
        /// such call.
        /// </summary>
        private static ActionResult _empty = new ActionResultEmpty();

        /// <summary>
        /// Creates the ActionResult from XML.
        /// </summary>
        internal ActionResult createActionResult(string actionResultXml)
        {
            // load Document from string
            Document.Document doc = new Document.Document();
            doc.LoadFromString(actionResultXml);

            // GetResultType throws for a wrong root or an unknown code, so the switch below only
            // sees mapped values.
            ActionResultType resultType = GetResultType(doc.RootElemet);
            ActionResult result = null;

            switch (resultType)
            {
                case ActionResultType.NoActionDefined:
                    result = _empty;
                    break;
                case ActionResultType.Error:
                    result = new ActionResultError();
                    break;
                case ActionResultType.Finished:
                    result = new ActionResultSuccess();
                    break;
                case ActionResultType.MultipleAvailable:
                    result = new ActionResultPopUpMenu();
                    break;
                case ActionResultType.SelectMember:
                    result = new ActionResultSelectElement();
                    break;
                case ActionResultType.BookPrint:
                    result = new ActionResultBookPrint();
                    break;
                case ActionResultType.ExportReport:
                    result = new ActionResultExportReport();
                    break;
                case ActionResultType.OpenDialog:
                    result = new ActionResultOpenDialog();
                    break;
                case ActionResultType.CloseDialog:
                    result = new ActionResultCloseDialog();
                    break;
            }

            // The raw XML is stored next to the parsed values. LoadFrom gets the root element, and
            // subclasses pick their own child from it, as ActionResultOpenDialog does with its
            // OpenDialog element.
            result.ActionResultXml = actionResultXml;
            result.LoadFrom(doc.RootElemet);
            return result;
        }

        /// <summary>
        /// returns the result type
        /// </summary>
        private ActionResultType GetResultType(Element elemActionExecutionResult)
        {
            if (elemActionExecutionResult.Name != ELEM_NAME_ACTION_EXECUTION_RESULT)
            {
                throw new ActionResultException(string.Format("Invalid document. First element has to be {0}, but is {1}.", ELEM_NAME_ACTION_EXECUTION_RESULT, elemActionExecutionResult.Name));
            }
            ElementValue resultTypeValue = elemActionExecutionResult.GetValue(ELEM_TYPE);

            // Codes run from -1 to 7, so a type value of 6 yields OpenDialog and -1 yields Error.
            // Any other code, such as 8, reaches default and throws with that number in the
            // message.
            switch (resultTypeValue.GetInt())
            {
                case -1:
                    return ActionResultType.Error;
                case 0:
                    return ActionResultType.NoActionDefined;
                case 1:
                    return ActionResultType.Finished;
                case 2:
                    return ActionResultType.MultipleAvailable;
                case 3:
                    return ActionResultType.SelectMember;
                case 4:
                    return ActionResultType.BookPrint;
                case 5:
                    return ActionResultType.ExportReport;
                case 6:
                    return ActionResultType.OpenDialog;
                case 7:
                    return ActionResultType.CloseDialog;
                default:
                    throw new ActionResultException(string.Format("Unknown action result type: '{0}'", resultTypeValue.GetInt()));
            }
        }
    }
}
