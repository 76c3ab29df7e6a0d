/*
 * Turns SelectionSettings into SQL where-clause fragments and OrderSettings into a comma-separated
 * order list. BuildWhereClause first joins the custom filters with AND and rejects them at 2000
 * characters or more. It then builds the base condition for the selection type and combines each
 * base condition with the filters. Most selection types yield one fragment, but SelectByIds may
 * split a long id list into several IN clauses, each kept within the length the filters leave.
 * Column names carry the literal @@ prefix and subqueries carry the literal #NOLOCKHINT# token,
 * both emitted as written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Builder for query filters.
    /// </summary>
    internal static class QueryBuilder
    {
        /// <summary>
        /// The maximum length of the where clause.
        /// </summary>
        public const int MaxLength = 2000;

        /// <summary>
        /// Builds the where clause.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>The where clause.</returns>
        internal static List<string> BuildWhereClause(SelectionSettings settings)
        {
            ArgumentValidator.IsNotNull("settings", settings);

            var customFilters = JoinFilters(settings.CustomFilters);
            // The check is on the joined text, so three filters of 600 characters plus two " AND "
            // separators (1810 characters) pass.
            if (customFilters.Length >= MaxLength)
            {
                throw new SelectionClauseTooLongException(typeof(QueryBuilder));
            }

            var query = new List<string>();

            switch (settings.Type)
            {
                case SelectionType.SelectById:
                    // The Id is inserted between single quotes as its text; only Name goes through
                    // FixString.
                    query.Add(string.Format("{0}ID='{1}'", "@@", settings.Id));
                    break;
                case SelectionType.SelectByIds:
                    // Each IN fragment may use only the length the filters leave; for example,
                    // with 1500 characters of filters, fragments are kept to 500.
                    SelectByIds(settings.Ids, query, MaxLength - customFilters.Length);
                    break;
                case SelectionType.SelectByName:
                    // Single quotes in the name are doubled so the value stays inside its quoted
                    // literal.
                    query.Add(string.Format("{0}Name='{1}'", "@@", FixString(settings.Name)));
                    break;
                case SelectionType.SelectWithPropertyCondition:
                case SelectionType.SelectWithCustomCondition:
                    // Property and custom conditions are used exactly as given, with no escaping.
                    query.Add(settings.PropertyCondition);
                    break;
                case SelectionType.SelectInSpecialCollection:
                    query.Add(BuildForSpecialCollection(settings.SpecialSelectType, settings.Id));
                    break;
                case SelectionType.SelectInCollectionWithUserCheck:
                    query.Add(string.Format(
                        "{0}IDAuthorizationObject='{1}' AND ({0}IDRole in (select IDCombModelRole from cCombModelRole {2} where IDCombModel='{3}'))",
                        "@@",
                        settings.AuthorizationObjectId,
                        "#NOLOCKHINT#",
                        settings.Id));
                    break;
                default:
                    // Unknown types add an empty condition, which AppendFilters replaces with the
                    // filters alone.
                    query.Add(string.Empty);
                    break;
            }

            if (customFilters.Length > 0)
            {
                // Every fragment gets the same filters, so each split IN clause still carries
                // them.
                query = query.Select(s => AppendFilters(s, customFilters)).ToList();
            }

            return query;
        }

        /// <summary>
        /// Builds the order clause.
        /// </summary>
        /// <param name="orderSettings">The order settings.</param>
        /// <returns>The order clause.</returns>
        internal static string BuildOrderClause(OrderSettings orderSettings)
        {
            // Missing settings, or settings with no list, give an empty order clause.
            if (orderSettings == null || orderSettings.Settings == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();

            foreach (var setting in orderSettings.Settings)
            {
                // Entries are joined by a comma with no space, so two entries A and B give "A,B".
                if (builder.Length > 0)
                {
                    builder.Append(",");
                }

                builder.Append(setting);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Selects by the ids.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <param name="result">The result.</param>
        /// <param name="maxLength">The maximum length.</param>
        private static void SelectByIds(List<ObjectId> ids, List<string> result, int maxLength)
        {
            var builder = new StringBuilder();

            builder.AppendFormat("{0}ID IN (", "@@");

            for (var i = 0; i < ids.Count; i++)
            {
                var filter = string.Format("{0}'{1}'", (i > 0) ? "," : string.Empty, ids[i]);

                // The +1 reserves room for the closing parenthesis. For example, with maxLength
                // 20, "@@ID IN (" is 9 characters. Id a adds 3 (13 counting the parenthesis) and
                // id b adds 4 (17). Id c would reach 21, so "@@ID IN ('a','b')" is closed and
                // stored, and a new fragment starts with c.
                if (builder.Length + filter.Length + 1 > maxLength)
                {
                    builder.Append(")");
                    result.Add(builder.ToString());
                    builder.Clear();

                    // The new fragment starts with the current id and no comma, and this first id
                    // is not checked against maxLength.
                    builder.AppendFormat("{0}ID IN ('{1}'", "@@", ids[i]);
                    continue;
                }

                builder.AppendFormat(filter);
            }

            // The last open fragment is always closed and added, so the result holds at least one
            // entry.
            builder.Append(")");

            result.Add(builder.ToString());
        }

        /// <summary>
        /// Builds the special collections query.
        /// </summary>
        /// <param name="type">The query type.</param>
        /// <param name="id">The CObjet identifier.</param>
        /// <returns>The query.</returns>
        private static string BuildForSpecialCollection(SpecialSelectType type, ObjectId id)
        {
            // The id must not be null, since every special type places it in a quoted comparison.
            ArgumentValidator.IsNotNull("id", id);

            switch (type)
            {
                // The first four types limit IDRole to the id and IDCombAuthObj to ids from one
                // table. ImplicitStrongReferencesAppSecurity instead matches coString entries
                // whose IDApp is the id.
                case SpecialSelectType.Standard:
                    return string.Format(
                        "{0}IDRole='{1}' and (IDCombAuthObj in (select IDManualGroup from oManualGroup {2}))",
                        "@@",
                        id,
                        "#NOLOCKHINT#");
                case SpecialSelectType.Administrative:
                    return string.Format(
                        "{0}IDRole='{1}' and (IDCombAuthObj in (select IDNTGroup from oNTGroup {2}))",
                        "@@",
                        id,
                        "#NOLOCKHINT#");
                case SpecialSelectType.Explicit:
                    return string.Format(
                        "{0}IDRole='{1}' and (IDCombAuthObj in (select IDManualUser from oManualUser {2}))",
                        "@@",
                        id,
                        "#NOLOCKHINT#");
                case SpecialSelectType.Implicit:
                    return string.Format(
                        "{0}IDRole='{1}' and (IDCombAuthObj in (select IDNTUser from oNTUser {2}))",
                        "@@",
                        id,
                        "#NOLOCKHINT#");
                case SpecialSelectType.ImplicitStrongReferencesAppSecurity:
                    return string.Format(
                        "{0}IDProjectSharedString in (select IDString from coString {2} where IDApp='{1}')",
                        "@@",
                        id,
                        "#NOLOCKHINT#");
                default:
                    // Any other SpecialSelectType throws ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }

        /// <summary>
        /// Joins filters with AND.
        /// </summary>
        /// <param name="filters">The filters.</param>
        /// <returns>String of filters.</returns>
        private static string JoinFilters(IEnumerable<string> filters)
        {
            // No filters give an empty string, which BuildWhereClause treats as having no filters.
            return string.Join(" AND ", filters);
        }

        /// <summary>
        /// Appends filters to a query.
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="filters">The filters.</param>
        /// <returns>The query combined with the filters.</returns>
        private static string AppendFilters(string query, string filters)
        {
            // An empty or null base condition returns the filters alone rather than an empty pair
            // of parentheses joined with AND.
            if (string.IsNullOrEmpty(query))
            {
                return filters;
            }

            // Both sides are parenthesized so that an OR inside either one cannot change how they
            // combine.
            return string.Format("({0}) AND ({1})", query, filters);
        }

        /// <summary>
        /// Escapes the single quotes in the string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Value with single quotes escaped.</returns>
        private static string FixString(string value)
        {
            // Null, empty or whitespace-only values are returned unchanged; otherwise O'Neil
            // becomes O''Neil.
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            return value.Replace("'", "''");
        }
    }
}
