namespace Dorveren.WebParts.ContentAssistant.Classes.UserSecurity
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Paging Information Class
    /// </summary>
    public class PagingInfo
    {
        /// <summary>
        /// <para>document library path</para>
        /// </summary>
        public static string docLib = "~/_layouts/Dorveren.WebParts/ContentAssistant/asp/DocumentLibraryAdmin.aspx";

        /// <summary>
        /// <para>security policy path</para>
        /// </summary>
        public static string secPolicy = "~/_layouts/Dorveren.WebParts/ContentAssistant/asp/SecurityPolicy.aspx";

        /// <summary>
        /// <para>permission library path</para>
        /// </summary>
        public static string permLib = "~/_layouts/Dorveren.WebParts/ContentAssistant/asp/LibraryPermission.aspx";

        /// <summary>
        /// <para>profile management path</para>
        /// </summary>
        public static string profMgt = "~/_layouts/Dorveren.WebParts/ContentAssistant/asp/ProfileManagement.aspx";

        /// <summary>
        /// default page size
        /// </summary>
        public int PAGE_SIZE;

        /// <summary>
        /// Index of the last page retrieved
        /// </summary>
        public string idx;

        /// <summary>
        /// current paging range
        /// </summary>
        public string rng;

        /// <summary>
        /// current sort column
        /// </summary>
        public string column;

        /// <summary>
        /// current sorting order
        /// </summary>
        public string order;

        /// <summary>
        /// previous navigation
        /// </summary>
        public bool newSort;

        /// <summary>
        /// requested sort column
        /// </summary>
        public int srtColumn;

        /// <summary>
        /// requested sort order
        /// </summary>
        public int srtOrder;

        /// <summary>
        /// reference to the page's sortColumn
        /// </summary>
        public HiddenField sortColumn;

        /// <summary>
        /// reference to the page's sortOrder
        /// </summary>
        public HiddenField sortOrder;

        /// <summary>
        /// page navigation controls
        /// </summary>
        public HyperLink[] pages;

        /// <summary>
        /// page navigation control: previous
        /// </summary>
        public HyperLink linkPrev;

        /// <summary>
        /// page navigation control: next
        /// </summary>
        public HyperLink linkNext;

        /// <summary>
        /// reference to different admin screen by the ID
        /// </summary>
        public AdminScreen screenID;

        /// <summary>
        /// Initializes a new instance of the PagingInfo class
        /// </summary>
        /// <param name="PAGE_SIZE">
        /// constant: page size
        /// </param>
        /// <param name="request">
        /// http request
        /// </param>
        /// <param name="newSort">
        /// new sort?
        /// </param>
        public PagingInfo(int PAGE_SIZE, HttpRequest request, bool newSort)
        {
            // idx, range, column and order come straight from the query string, are null when
            // absent, and are not validated here.
            this.PAGE_SIZE = PAGE_SIZE;
            this.idx = request.QueryString["idx"];
            this.rng = request.QueryString["range"];
            this.column = request.QueryString["column"];
            this.order = request.QueryString["order"];
            this.newSort = newSort;
        }

        /// <summary>
        /// Sets Navigation
        /// </summary>
        public HyperLink[] Navigation
        {
            set
            {
                // The array must hold at least 12 links: index 0 is Previous, 11 is Next, and 1 to
                // 10 are the page links.
                this.linkPrev = value[0];
                this.linkNext = value[11];
                this.pages = new HyperLink[10];
                for (int i = 1; i <= 10; i++)
                {
                    // Shifts the links down by one, so value[1] becomes pages[0].
                    this.pages[i - 1] = value[i];
                }
            }
        }

        /// <summary>
        /// Sets RequestedSort
        /// </summary>
        public int[] RequestedSort
        {
            set
            {
                // Expects a two-element array, column first and then order; a shorter array
                // throws.
                this.srtColumn = value[0];
                this.srtOrder = value[1];
            }
        }

        /// <summary>
        /// Sets PrevSort
        /// </summary>
        public HiddenField[] PrevSort
        {
            set
            {
                // Index 0 must be the sort-column hidden field and index 1 the sort-order hidden
                // field.
                this.sortColumn = value[0];
                this.sortOrder = value[1];
            }
        }

        /// <summary>
        /// Enum Screen 
        /// </summary>
        public enum AdminScreen
        {
            /// <summary>
            /// <para>Document Library</para>
            /// </summary>
            DocumentLibraryAdministration = 1,

            /// <summary>
            /// <para>Policy</para>
            /// </summary>
            SecurityPolicyAdministration = 2,

            /// <summary>
            /// <para>Permission</para>
            /// </summary>
            LibraryPermissionMapping = 3,

            /// <summary>
            /// <para>Profile</para>
            /// </summary>
            ContentManagementProfiles = 4
        }
    }
}
