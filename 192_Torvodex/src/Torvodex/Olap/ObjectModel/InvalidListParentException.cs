/*
 * Exception for a list whose referenced alias, cube, dimension or hierarchy does not exist. No
 * text goes to the base; Message composes it on each read from the parent type, the missing name
 * and the list's unique name.
 */
namespace Torvodex.Olap.ObjectModel
{
    public class InvalidListParentException : System.ApplicationException
    {
        private IList list;
        private ParentType type;
        private string name;

        internal InvalidListParentException(IList _list, ParentType _type, string _name)
        {
            list = _list;
            type = _type;
            name = _name;
        }

        public enum ParentType
        {
            Alias,
            Cube,
            Dimension,
            Hierarchy,
            ExportService,
        }

        public override string Message
        {
            get
            {
                // ParentType.ExportService has no case here, so it reaches default and the message
                // is an empty string.
                switch (type)
                {
                    case ParentType.Alias: return string.Format("Alias '{0}' used in list '{1}' does not exist.", name, list.UniqueName);
                    case ParentType.Cube: return string.Format("Cube '{0}' used in list '{1}' does not exist.", name, list.UniqueName);
                    case ParentType.Dimension: return string.Format("Dimension '{0}' used in list '{1}' does not exist.", name, list.UniqueName);
                    case ParentType.Hierarchy: return string.Format("Hierarchy '{0}' used in list '{1}' does not exist.", name, list.UniqueName);
                    default: return "";
                }
            }
        }
    }
}
