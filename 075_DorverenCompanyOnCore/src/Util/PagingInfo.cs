/*
 * Holds paging and sorting state for an admin list screen. The constructor captures the query
 * string values. The page then hands over its controls through write-only array properties: twelve
 * navigation links, two hidden sort fields and the requested sort pair.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace Dorveren.CompanyOn.Core.Util
{

    public class PagingInfo{

        public static string StandardEntityType = "~/_layouts/Dorveren.CompanyOn/ASP/StandardEntityTypes.aspx";
        public static string EntityTypeMapping = "~/_layouts/Dorveren.CompanyOn/ASP/EntityTypeMapping.aspx";
        
        public enum AdminScreen{
            StandardEntityTypes = 1,
            EntityTypeMapping = 2
        }

        public int PAGE_SIZE;

        public string idx;
        public string rng;
        public string column;
        public string order;
        public bool newSort;
        public int srtColumn;
        public int srtOrder;
        
        public HiddenField sortColumn;
        public HiddenField sortOrder;

        public HyperLink[] pages;
        public HyperLink linkPrev;
        public HyperLink linkNext;

        public AdminScreen screenID;

        /// <summary>
        /// Any query string key that is absent leaves its field (idx, rng, column or order) null.
        /// </summary>
        public PagingInfo(int PAGE_SIZE, HttpRequest request, bool newSort){
            this.PAGE_SIZE = PAGE_SIZE;

            this.idx = request.QueryString["idx"];
            this.rng = request.QueryString["range"];
            this.column = request.QueryString["column"];
            this.order = request.QueryString["order"];
            this.newSort = newSort;
        }
        
        /// <summary>
        /// Expects at least twelve links: index 0 is previous, index 11 is next, and indexes 1
        /// through 10 fill pages[0..9].
        /// </summary>
        public HyperLink[] Navigation{
            set{
                linkPrev = value[0];
                linkNext = value[11];
                pages = new HyperLink[10];
                for(int i = 1; i <= 10; i++){
                  pages[(i-1)] = value[i];
                }
            }
        }
        
        /// <summary>
        /// Element 0 is the sort column and element 1 the sort order; PrevSort takes its two fields
        /// in the same order.
        /// </summary>
        public int[] RequestedSort{
            set{
                srtColumn = value[0];
                srtOrder = value[1];
            }
        }
        
        public HiddenField[] PrevSort{
            set{
                sortColumn = value[0];
                sortOrder = value[1];
            }
        }
    }
}
