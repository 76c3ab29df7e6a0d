/*
 * Fills a caller's DataTable with the cultures .NET knows, in two passes: every culture once with
 * Ordering 1, then a second row with Ordering 2 for each culture whose parent is not the invariant
 * culture.
 */
using System.Data;
using System.Globalization;

namespace AlnoLix.ServerAPI
{
    /// <summary>
    /// Summary description for DWCultureInfo.
    /// </summary>
    public sealed class DWCultureInfo
    {
        private DWCultureInfo()
        {
        }

        /// <summary>
        /// The table must already have ID, CultureID, Name, Surrogate, Description and Ordering
        /// columns, and ID keeps counting across both passes.
        /// </summary>
        public static void InsertCultureInfos(ref DataTable dt)
        {
            CultureInfo[] cis = CultureInfo.GetCultures(CultureTypes.AllCultures);
            int x = 0;
            DataRow row;

            foreach (CultureInfo ci in cis)
            {
                row = dt.NewRow();
                row["ID"] = x++;
                row["CultureID"] = ci.LCID;
                row["Name"] = ci.Name;
                // For de-DE, the first row gets Surrogate de and its second-pass row gets de-DE.
                row["Surrogate"] = ci.Parent.Name == string.Empty ? ci.Name : ci.Parent.Name;
                row["Description"] = ci.EnglishName;
                row["Ordering"] = 1;
                dt.Rows.Add(row);
            }

            foreach (CultureInfo ci in cis)
            {
                if (ci.Parent.Name != string.Empty)
                {
                    row = dt.NewRow();
                    row["ID"] = x++;
                    row["CultureID"] = ci.LCID;
                    row["Name"] = ci.Name;
                    row["Surrogate"] = ci.Name;
                    row["Description"] = ci.EnglishName;
                    row["Ordering"] = 2;
                    dt.Rows.Add(row);
                }
            }
        }
    }
}
