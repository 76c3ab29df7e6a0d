using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Core.Authentication;
using System;
using System.Collections;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// contains extension methods.
    /// </summary>
    public static class Extenders
    {
        /// <summary>
        /// Reads the string value of the <paramref name="row" /> at the specified <paramref name="index" />.
        /// </summary>
        /// <param name="row">The <see cref="ArrayList" /> containing the row.</param>
        /// <param name="index">The index of the column to read.</param>
        /// <param name="defaultValue">The value to be used if the column is null.</param>
        /// <returns>The value of the column as string.</returns>
        /// <remarks>
        /// The default value for the paramter <paramref name="defaultValue"/> is <c>null</c>.
        /// </remarks>
        internal static string ReadString(this ArrayList row, int index, string defaultValue = null)
        {
            ArgumentValidator.IsNotNull("row", row);
            // Valid indexes are 0 to Count - 1; an empty row rejects every index.
            ArgumentValidator.IsInRangeInclusive("index", index, 0, row.Count - 1);

            var result = defaultValue;

            var currentRow = row[index];
            // Both null and DBNull count as missing, so a database NULL yields defaultValue
            // instead of being converted.
            if (currentRow != null && !(currentRow is DBNull))
            {
                result = DataConversion.ToString(currentRow);
            }
            return result;
        }

        /// <summary>
        /// Uppercases a non-blank value; null, empty or whitespace-only results, including the
        /// default, come back unchanged.
        /// </summary>
        internal static string ReadStringUpper(this ArrayList row, int index, string defaultValue = null)
        {
            ArgumentValidator.IsNotNull("row", row);
            ArgumentValidator.IsInRangeInclusive("index", index, 0, row.Count - 1);

            // ToUpper uses the current culture, so the result can differ between machine locales.
            var result = ReadString(row, index, defaultValue);
            if (!string.IsNullOrWhiteSpace(result))
            {
                result = result.ToUpper();
            }

            return result;
        }

        /// <summary>
        /// Reads the id of the <paramref name="row" /> at the specified <paramref name="index" />.
        /// </summary>
        /// <param name="row">The <see cref="ArrayList" /> containing the row.</param>
        /// <param name="index">The index of the column to read.</param>
        /// <param name="defaultValue">The value to be used if the column is null.</param>
        /// <returns>The value of the column as an id.</returns>
        internal static ObjectId ReadObjectId(this ArrayList row, int index, ObjectId defaultValue = null)
        {
            ArgumentValidator.IsNotNull("row", row);
            ArgumentValidator.IsInRangeInclusive("index", index, 0, row.Count - 1);

            var result = defaultValue;

            // Only a null reference falls back to the default; a DBNull value is passed on to
            // DataConversion.ToObjectId.
            if (row[index] != null)
            {
                result = DataConversion.ToObjectId(row[index]);
            }

            return result;
        }

        /// <summary>
        /// Reads the boolean value of the <paramref name="row" /> at the specified <paramref name="index" />.
        /// </summary>
        /// <param name="row">The <see cref="ArrayList" /> containing the row.</param>
        /// <param name="index">The index of the column to read.</param>
        /// <returns>The value of the column as bool.</returns>
        internal static bool ReadBool(this ArrayList row, int index)
        {
            ArgumentValidator.IsNotNull("row", row);
            ArgumentValidator.IsInRangeInclusive("index", index, 0, row.Count - 1);

            // There is no default here, so null or DBNull handling is left to
            // DataConversion.ToBoolean.
            var result = DataConversion.ToBoolean(row[index]);

            return result;
        }

        /// <summary>
        /// Reads the SSO ID of the <paramref name="row" /> at the specified <paramref name="index" />.
        /// </summary>
        /// <param name="row">The <see cref="ArrayList" /> containing the row.</param>
        /// <param name="index">The index of the column to read.</param>
        /// <param name="defaultValue">The value to be used if the column is null.</param>
        /// <returns>The value of the column as <see cref="SsoIdentifier" />.</returns>
        internal static SsoIdentifier ReadSsoIdentifier(this ArrayList row, int index, SsoIdentifier defaultValue = null)
        {
            ArgumentValidator.IsNotNull("row", row);
            ArgumentValidator.IsInRangeInclusive("index", index, 0, row.Count - 1);

            var result = defaultValue;
            // As with ReadObjectId, only a null reference selects the default; DBNull reaches
            // SsoIdentifier.From.
            if (row[index] != null)
            {
                result = SsoIdentifier.From(row[index]);
            }
            return result;
        }

        /// <summary>
        /// Checks of the validity date at the specifed column is valid.
        /// </summary>
        /// <param name="row">The row holding the validit date.</param>
        /// <param name="index">The column containing the validity date.</param>
        /// <param name="currentTime">The time used for the validity check.</param>
        /// <returns><c>true</c> if the valididty date is valid; otherwise <c>false</c>.</returns>
        internal static bool IsValidDate(this ArrayList row, int index, DateTime currentTime)
        {
            // Unlike the other readers, row and index are not validated here; ReadString performs
            // those checks.
            bool result = false;

            // A missing value (null or DBNull) means no restriction, so the row counts as valid.
            var readResult = row.ReadString(index);
            if (readResult != null)
            {
                // A stored string that cannot be deserialized surfaces as an exception rather than
                // as false.
                var validity = ValidityDate.Deserialize(readResult);
                if (validity.IsValidDate(currentTime))
                {
                    result = true;
                }
            }
            else
            {
                result = true;
            }
            return result;
        }
    }
}
