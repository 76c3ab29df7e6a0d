/*
 * Turns a SelectionSettings into SQL WHERE fragments for a selection by ID, ID list, name,
 * property values, filter definitions or one of several role and authorization subqueries. Build
 * returns a list because an ID list can be split into several clauses, each kept within MaxLength.
 * The fragments keep the "@@" alias prefix and the "#NOLOCKHINT#" marker as literal text, and this
 * class never replaces them. Names and property values pass through FixString before they are
 * quoted.
 */
namespace ZalneZa.Repository.Core
{
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Contracts.DataContracts;
    using System;
    using System.Collections.Generic;
    using System.Text;

    internal static class WhereClauseBuilder
    {
        /// <summary>
        /// Upper bound on the length of one clause from SelectByIds, closing bracket included.
        /// </summary>
        public const int MaxLength = 2000;

        private const string TableIdAlias = "@@";

        private const string NOLOCK_HINT = "#NOLOCKHINT#";

        internal static List<string> Build(SelectionSettings settings)
        {
            ArgumentValidator.IsNotNull("settings", settings);

            List<string> returnValues = new List<string>();
            // Every case adds exactly one clause except Ids, which may add several; an unknown
            // selection type adds one empty string.
            switch (settings.Type)
            {
                case SelectionType.Id:
                    returnValues.Add(string.Format("{0}ID='{1}'", TableIdAlias, settings.Id));
                    break;
                case SelectionType.Ids:
                    SelectByIds(settings.Ids, returnValues);
                    break;
                case SelectionType.Name:
                    returnValues.Add(string.Format("{0}Name='{1}'", TableIdAlias, FixString(settings.Name)));
                    break;
                case SelectionType.Property:
                    returnValues.Add(string.Format("{0}='{1}'", settings.Property.Key.Identifier, FixString(settings.Property.Value)));
                    break;
                case SelectionType.DoubleProperty:
                    returnValues.Add(string.Format("{0}='{1}' AND {2}='{3}'", settings.Property.Key.Identifier, FixString(settings.Property.Value), settings.Property2.Key.Identifier, FixString(settings.Property2.Value)));
                    break;
                case SelectionType.Filter:
                    // Filter definitions are inserted verbatim, without quoting.
                    returnValues.Add(settings.Filter.FilterDefinition);
                    break;
                case SelectionType.Filters:
                    SelectByFilters(settings.Filters, returnValues);
                    break;
                case SelectionType.SpecialCollection:
                    returnValues.Add(BuildForSpecialCollection(settings.SpecialSelectType, settings.Id));
                    break;
                case SelectionType.VisibleChildrenInRole:
                    returnValues.Add(string.Format("{0}IDAuthorizationObject='{1}' AND ({0}IDRole in (select IDCombModelRole from cCombModelRole {2} where IDCombModel='{3}'))", TableIdAlias, settings.AuthorizationObjectId, NOLOCK_HINT, settings.Id));
                    break;
                default:
                    returnValues.Add(string.Empty);
                    break;
            }

            return returnValues;
        }

        private static void SelectByIds(List<ObjectId> ids, List<string> result)
        {
            StringBuilder query = new StringBuilder();
            query.AppendFormat("{0}ID IN (", TableIdAlias);
            for (int i = 0; i < ids.Count; i++)
            {
                string objectIdClause = string.Format("{0}'{1}'", i > 0 ? "," : string.Empty, ids[i]);
                // Overflow check: with IDs that print as 10 characters, the first adds 12
                // characters and each later one 13 to the 9-character "@@ID IN (" prefix, so a
                // clause holds 153 IDs and ends at 1998 characters before a new clause begins.
                if (query.Length + objectIdClause.Length + 1 > MaxLength)  // 1 Closing bracket
                {
                    query.Append(")");
                    result.Add(query.ToString());
                    query.Clear();
                    // The ID that did not fit starts the next clause without a leading comma.
                    query.AppendFormat("{0}ID IN ('{1}'", TableIdAlias, ids[i]);
                    continue;
                }

                query.AppendFormat(objectIdClause);
            }

            // An empty ID list still yields one clause, "@@ID IN ()".
            query.Append(")");
            result.Add(query.ToString());
        }

        private static void SelectByFilters(ObjectFilters filters, List<string> result)
        {
            StringBuilder query = new StringBuilder();
            foreach (ObjectFilter filter in filters.Filters)
            {
                // Definitions are joined directly, with no separator or operator between them,
                // into a single clause.
                query.Append(filter.FilterDefinition);
            }

            result.Add(query.ToString());
        }

        private static string BuildForSpecialCollection(SpecialSelectType type, ObjectId id)
        {
            ArgumentValidator.IsNotNull("id", id);

            string returnValue;
            switch (type)
            {
                case SpecialSelectType.ManualGroup:
                    returnValue = string.Format("{0}IDRole='{1}' and (IDCombAuthObj in (select IDManualGroup from oManualGroup {2}))", TableIdAlias, id, NOLOCK_HINT);
                    break;
                case SpecialSelectType.NtGroup:
                    returnValue = string.Format("{0}IDRole='{1}' and (IDCombAuthObj in (select IDNTGroup from oNTGroup {2}))", TableIdAlias, id, NOLOCK_HINT);
                    break;
                case SpecialSelectType.ManualUser:
                    returnValue = string.Format("{0}IDRole='{1}' and (IDCombAuthObj in (select IDManualUser from oManualUser {2}))", TableIdAlias, id, NOLOCK_HINT);
                    break;
                case SpecialSelectType.NtUser:
                    returnValue = string.Format("{0}IDRole='{1}' and (IDCombAuthObj in (select IDNTUser from oNTUser {2}))", TableIdAlias, id, NOLOCK_HINT);
                    break;
                case SpecialSelectType.Strings:
                    returnValue = string.Format("{0}IDProjectSharedString in (select IDString from coString {2} where IDApp='{1}')", TableIdAlias, id, NOLOCK_HINT);
                    break;
                default:
                    // Any special selection type not listed here throws instead of producing a
                    // clause.
                    throw new NotImplementedException();
            }

            return returnValue;
        }

        private static string FixString(string value)
        {
            // Null, empty or whitespace-only values are returned unchanged, so a null name is
            // formatted as an empty literal.
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            // Doubles each single quote so the value stays within its quoted literal, e.g. O'Brien
            // becomes O''Brien.
            return value.Replace("'", "''");
        }
    }
}
