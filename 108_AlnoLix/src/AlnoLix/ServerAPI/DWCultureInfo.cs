/*
 * Builds a culture lookup table by appending rows to a DataTable the caller has already created
 * with ID, CultureID, Name, Surrogate, Description and Ordering columns. Every installed culture
 * is added once with Ordering 1. Each culture with a non-empty parent name is then added again
 * with Ordering 2. ID counts up across both passes.
 */
namespace AlnoLix.ServerAPI
{
    using System;
    using System.Data;
    using System.Globalization;

    /// <summary>
    /// Sealed class DWCultureInfo.
    /// </summary>
    public sealed class DWCultureInfo
    {
        /// <summary>
        /// Private constructor
        /// </summary>
        private DWCultureInfo()
        {
        }

        /// <summary>
        /// Insert cultureinfo into datatable
        /// </summary>
        /// <param name="dt">reference datatable</param>
        public static void InsertCultureInfos(ref DataTable dt)
        {
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            int i = 0;
            DataRow row;
            // Parent culture.
            foreach (CultureInfo cl in cultures)
            {
                row = dt.NewRow();
                row["ID"] = i++;
                row["CultureID"] = cl.LCID;
                row["Name"] = cl.Name;
                // The surrogate is the parent's name, or the culture's own name when the parent
                // has an empty name, as it does for neutral cultures.
                row["Surrogate"] = (cl.Parent.Name == String.Empty) ? cl.Name : cl.Parent.Name;
                row["Description"] = cl.EnglishName;
                row["Ordering"] = 1;
                dt.Rows.Add(row);
            }

            // None parent culture.
            foreach (CultureInfo cl in cultures)
            {
                // In the second pass each culture is its own surrogate. Its IDs continue after the
                // last ID of the first pass.
                if (cl.Parent.Name != String.Empty)
                {
                    row = dt.NewRow();
                    row["ID"] = i++;
                    row["CultureID"] = cl.LCID;
                    row["Name"] = cl.Name;
                    row["Surrogate"] = cl.Name;
                    row["Description"] = cl.EnglishName;
                    row["Ordering"] = 2;
                    dt.Rows.Add(row);
                }
            }
        }
    }
}
