/*
 * Keeps an ordered list of a workspace page's name/value properties, parsed from and written back
 * to one ';'-separated string. Parsing each piece is left to WorkspacePageProperty, and pieces
 * whose name comes out empty are dropped. GetPropertiesMap turns the list into a lookup by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dorveren.CompanyOn.Core.Util
{
    /// <summary>
    /// The custom properties of a workspace page, written as name=value pairs separated by ';'
    /// (each pair in the form of WorkspacePageProperty). Empty pairs are skipped when read.
    /// </summary>
    public class WorkspacePageProperties
    {
        private const char Separator = ';';
        private readonly List<WorkspacePageProperty> properties = new List<WorkspacePageProperty>();

        public WorkspacePageProperties()
        {
        }

        public WorkspacePageProperties(string propertiesDef)
        {
            // Null or empty input leaves the list empty rather than producing a single empty
            // property.
            if (string.IsNullOrEmpty(propertiesDef))
            {
                return;
            }
            foreach (string propertyDef in propertiesDef.Split(Separator))
            {
                var property = new WorkspacePageProperty(propertyDef);
                if (!string.IsNullOrEmpty(property.PropertyName))
                {
                    properties.Add(property);
                }
            }
        }

        public void AddProperty(string propertyName, string propertyValue)
        {
            // Names are not checked here, so a name can end up in the list twice, and ToString
            // writes both.
            properties.Add(new WorkspacePageProperty(propertyName, propertyValue));
        }

        public Dictionary<string, string> GetPropertiesMap()
        {
            var map = new Dictionary<string, string>();
            foreach (WorkspacePageProperty property in properties)
            {
                // Assigning through the indexer rather than calling Add means a duplicate name
                // doesn't throw; the last one in list order wins, e.g. "a=1;a=2" maps a to "2".
                map[property.PropertyName] = property.PropertyValue;
            }
            return map;
        }

        public override string ToString()
        {
            // Joining in list order with the same separator the constructor splits on lets the
            // output be parsed back by that constructor.
            return string.Join(Separator.ToString(), properties.Select(p => p.ToString()));
        }
    }
}
