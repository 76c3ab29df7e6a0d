// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): SPQuery, which returns the
// items whose fields match the CAML of its Query (Where with Eq, Neq, Gt, Geq, Lt, Leq, Contains,
// BeginsWith, In, IsNull, IsNotNull, And, Or; then OrderBy). Text compares ignore case.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public partial class SPQuery
    {
        public string Query { get; set; }
        /// <summary>
        /// ViewFields and ViewFieldsOnly are stored but never read by Apply, so the items it
        /// returns keep all their field values; in SharePoint these properties limit which fields
        /// the query loads.
        /// </summary>
        public string ViewFields { get; set; }
        public bool ViewFieldsOnly { get; set; }

        internal IEnumerable<SPListItem> Apply(IEnumerable<SPListItem> items)
        {
            XElement query = XElement.Parse("<Query>" + (Query ?? "") + "</Query>");
            XElement where = query.Element("Where");
            IEnumerable<SPListItem> result = items.Where(i => i.Folder == null && (where == null || !where.Elements().Any() || Matches(i, where.Elements().First())));
            XElement orderBy = query.Element("OrderBy");
            if (orderBy != null)
            {
                IOrderedEnumerable<SPListItem> ordered = null;
                foreach (XElement fieldRef in orderBy.Elements("FieldRef"))
                {
                    string name = (string)fieldRef.Attribute("Name");
                    bool descending = string.Equals((string)fieldRef.Attribute("Ascending"), "FALSE", StringComparison.OrdinalIgnoreCase);
                    Func<SPListItem, object> key = i => Value(i, name);
                    ordered = ordered == null
                        ? (descending ? result.OrderByDescending(key, Comparer.Instance) : result.OrderBy(key, Comparer.Instance))
                        : (descending ? ordered.ThenByDescending(key, Comparer.Instance) : ordered.ThenBy(key, Comparer.Instance));
                }
                result = ordered ?? result;
            }
            return RowLimit > 0 ? result.Take((int)RowLimit) : result;
        }

        private static object Value(SPListItem item, string internalName)
        {
            if (internalName == "ID")
            {
                return item.ID;
            }
            return item.values.TryGetValue(internalName, out object value) ? value : null;
        }

        private static bool Matches(SPListItem item, XElement condition)
        {
            switch (condition.Name.LocalName)
            {
                case "And":
                    return condition.Elements().All(c => Matches(item, c));
                case "Or":
                    return condition.Elements().Any(c => Matches(item, c));
            }
            XElement fieldRef = condition.Element("FieldRef");
            string name = (string)fieldRef.Attribute("Name");
            bool byLookupId = string.Equals((string)fieldRef.Attribute("LookupId"), "TRUE", StringComparison.OrdinalIgnoreCase);
            object stored = Value(item, name);
            if (stored != null && item.ParentList.Fields.TryGetFieldByStaticName(name) is SPFieldLookup && stored is string)
            {
                var lookup = new SPFieldLookupValue((string)stored);
                stored = byLookupId ? (object)lookup.LookupId : lookup.LookupValue;
            }
            string text = stored == null ? null : (stored is bool ? ((bool)stored ? "1" : "0") : Convert.ToString(stored, CultureInfo.InvariantCulture));
            switch (condition.Name.LocalName)
            {
                case "IsNull":
                    return string.IsNullOrEmpty(text);
                case "IsNotNull":
                    return !string.IsNullOrEmpty(text);
                case "In":
                    return text != null && condition.Element("Values").Elements("Value").Any(v => Compare(stored, text, v) == 0);
            }
            XElement value = condition.Element("Value");
            if (text == null)
            {
                return condition.Name.LocalName == "Neq";
            }
            switch (condition.Name.LocalName)
            {
                case "Eq":
                    return Compare(stored, text, value) == 0;
                case "Neq":
                    return Compare(stored, text, value) != 0;
                case "Gt":
                    return Compare(stored, text, value) > 0;
                case "Geq":
                    return Compare(stored, text, value) >= 0;
                case "Lt":
                    return Compare(stored, text, value) < 0;
                case "Leq":
                    return Compare(stored, text, value) <= 0;
                case "Contains":
                    return text.IndexOf(value.Value, StringComparison.OrdinalIgnoreCase) >= 0;
                case "BeginsWith":
                    return text.StartsWith(value.Value, StringComparison.OrdinalIgnoreCase);
                default:
                    throw new SPException("Unsupported CAML element <" + condition.Name.LocalName + ">.");
            }
        }

        private static int Compare(object stored, string text, XElement value)
        {
            string type = (string)value.Attribute("Type") ?? "Text";
            double number;
            if ((type == "Integer" || type == "Number" || type == "Counter" || type == "Currency" || stored is int || stored is double)
                && double.TryParse(value.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
            {
                return Convert.ToDouble(stored, CultureInfo.InvariantCulture).CompareTo(number);
            }
            if (type == "Boolean")
            {
                bool wanted = value.Value == "1" || value.Value.Equals("true", StringComparison.OrdinalIgnoreCase);
                return (text == "1") == wanted ? 0 : 1;
            }
            if (stored is DateTime)
            {
                // Compares the full date and time and ignores any IncludeTimeValue attribute on
                // the Value. In SharePoint's CAML, a DateTime comparison looks only at the date
                // unless the Value has IncludeTimeValue="TRUE".
                return ((DateTime)stored).CompareTo(DateTime.Parse(value.Value, CultureInfo.InvariantCulture));
            }
            return string.Compare(text, value.Value, StringComparison.OrdinalIgnoreCase);
        }

        private class Comparer : IComparer<object>
        {
            internal static readonly Comparer Instance = new Comparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                {
                    return x == null ? (y == null ? 0 : -1) : 1;
                }
                if (x is string || y is string)
                {
                    return string.Compare(Convert.ToString(x, CultureInfo.InvariantCulture), Convert.ToString(y, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
                }
                return ((IComparable)x).CompareTo(y);
            }
        }
    }
}
