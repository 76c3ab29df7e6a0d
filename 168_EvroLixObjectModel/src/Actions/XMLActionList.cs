/*
 * Exposes fixed XML element names as static read-only properties.
 * DrawListViewActiveXData.Deserialize uses the ActionsDefinition name to find the actions fragment
 * in serialized list-view XML.
 */
using QuateTo.Tools;
using QuateTo.Tools.Xml;


namespace EvroLix.ObjectModel.Actions
{
    public class XMLActionList
    {
        public XMLActionList()
        {
        }


        /// <summary>
        /// Each getter returns a constant, so callers cannot change these names.
        /// </summary>
        public static string ActionsDefinition
        {
            get { return "ActionsDefinition"; }
        }
        public static string Actions
        {
            get { return "Actions"; }
        }
        public static string Cell
        {
            get { return "Cell"; }
        }

        public static string Row
        {
            get { return "Row"; }
        }

        public static string Column
        {
            get { return "Column"; }
        }
    }


}
