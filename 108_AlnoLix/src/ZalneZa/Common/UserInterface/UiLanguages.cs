/*
 * Wraps every culture from the inherited All list in a node with a formatter producing
 * "EnglishName (NativeName)", builds the list once, and finds nodes by culture name or instance.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.UserInterface {
    public class UiLanguages : Languages {
        private static List<NodeItem<System.Globalization.CultureInfo>> _nodes =
            new List<NodeItem<System.Globalization.CultureInfo>>(All
                .Select(l => new NodeItem<System.Globalization.CultureInfo>(l, 
                    ci => string.Format("{0} ({1})", ci.EnglishName, ci.NativeName))));

        public static IEnumerable<NodeItem<System.Globalization.CultureInfo>> Nodes {
            get { return _nodes; }
        }

        public static NodeItem<System.Globalization.CultureInfo> GetNode(string culture) {
            // The comparison ignores case, so "de-de" finds a culture named de-DE; the result is
            // null when nothing matches.
            return _nodes.FirstOrDefault(n => string.Compare(n.Value.Name, culture, true) == 0);
        }

        public static NodeItem<System.Globalization.CultureInfo> GetNode(System.Globalization.CultureInfo info) {
            // == compares CultureInfo references, so only the instance held in the list matches.
            return _nodes.FirstOrDefault(n => n.Value == info);
        }
    }
}
