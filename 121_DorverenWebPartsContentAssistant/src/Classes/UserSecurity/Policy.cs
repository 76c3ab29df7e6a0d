/*
 * Holds a security policy's ID, name, description and content number, and compares policies by
 * name or description using the SortColumn and SortOrder set on the calling instance.
 */
namespace Dorveren.WebParts.ContentAssistant.Classes.UserSecurity
{
    using System;

    public class Policy : IComparable<Policy>
    {
        private string spid;
        private string spName;
        private string spDesc;
        private int dorverenContent;

        public Policy(string spid, string spName, string spDesc, int dorverenContent)
        {
            this.spid = spid;
            this.spName = spName;
            // A null description becomes empty, so the description comparison in CompareTo always
            // has a string to call on.
            this.spDesc = spDesc == null ? string.Empty : spDesc;
            this.dorverenContent = dorverenContent;
        }

        public int SortColumn { get; set; }

        public int SortOrder { get; set; }

        public int DorverenContent
        {
            get
            {
                return this.dorverenContent;
            }
        }

        public string PolID
        {
            get
            {
                return this.spid;
            }
        }

        public string PolName
        {
            get
            {
                return this.spName;
            }
        }

        public string PolDesc
        {
            get
            {
                return this.spDesc;
            }
        }

        /// <summary>
        /// Column 1 compares names and column 2 compares descriptions. The result is multiplied by
        /// SortOrder, so 1 keeps the string order and -1 reverses it. A null argument or any other
        /// column returns 0.
        /// </summary>
        public int CompareTo(Policy p)
        {
            if (p != null)
            {
                switch (this.SortColumn)
                {
                    case 1:
                        return this.SortOrder * this.spName.CompareTo(p.spName);

                    case 2:
                        return this.SortOrder * this.spDesc.CompareTo(p.spDesc);
                }
            }

            return 0;
        }
    }
}
