/*
 * Holds a library's name, description, ID and policy ID, and sorts libraries by the SortColumn and
 * SortOrder set on the instance doing the comparing. A caller sets both before sorting. PolicyID
 * is the only field that can change after construction.
 */
namespace Dorveren.WebParts.ContentAssistant.Classes.UserSecurity
{
    using System;

    public class Library : IComparable<Library>
    {
        private string libName;
        private string libDesc;
        private string libID;
        private string polId;

        public bool HasUniquePermissions { get; set; }

        public Library(string libName, string libDesc, string libID, string polId)
        {
            this.libName = libName;
            this.libDesc = libDesc;
            this.libID = libID;
            this.polId = polId;
        }

        public int SortColumn { get; set; }

        public int SortOrder { get; set; }

        /// <summary>
        /// Only this instance's SortColumn and SortOrder are read. Column 1 compares names, and
        /// SortOrder scales the result, so with SortOrder -1 a result of 1 becomes -1 and the order
        /// reverses. A null argument, any other column or SortOrder 0 gives 0.
        /// </summary>
        public int CompareTo(Library lib)
        {
            if (lib != null)
            {
                switch (this.SortColumn)
                {
                    case 1:
                        return this.SortOrder * this.libName.CompareTo(lib.libName);

                    default:
                        break;
                }
            }

            return 0;
        }

        public string LibName
        {
            get
            {
                return this.libName;
            }
        }

        public string LibDesc
        {
            get
            {
                return this.libDesc;
            }
        }

        public string LibID
        {
            get
            {
                return this.libID;
            }
        }

        public string PolicyID
        {
            get
            {
                return this.polId;
            }

            // The setter stores the value passed in.
            set
            {
                this.polId = value;
            }
        }
    }
}
