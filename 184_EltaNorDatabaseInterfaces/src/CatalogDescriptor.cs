using System;
using System.Linq;

namespace EltaNor.DatabaseInterfaces
{
    /// <summary>
    /// Catalogs are ordered by UniqueName alone, using a culture-sensitive string comparison. A
    /// null UniqueName or a null other catalog throws.
    /// </summary>
    public class CatalogDescriptor : IComparable<CatalogDescriptor>
    {
        /// <summary>
        /// Constructs <c>CatalogDescriptor</c> from cube unique name and data source.
        /// </summary>
        /// <param name="uniqueName">Catalog name.</param>
        /// <param name="dataSource">Name of the member that represents data source</param>
        public CatalogDescriptor(String uniqueName, String dataSource)
        {
            this.UniqueName = uniqueName;
            this.DataSource = dataSource;
        }

        /// <summary>
        /// Constructs <c>CatalogDescriptor</c> from cube unique name, data source, and caption.
        /// </summary>
        /// <param name="uniqueName">Catalog name.</param>
        /// <param name="dataSource">Name of the member that represents data source</param>
        /// <param name="caption">Friendly cube name.</param>
        public CatalogDescriptor(String uniqueName, String dataSource, String caption)
        {
            this.UniqueName = uniqueName;
            this.DataSource = dataSource;
            this.Caption = caption;
        }

        public String UniqueName
        {
            get;
            private set;
        }

        public String DataSource
        {
            get;
            private set;
        }

        public String Caption
        {
            get;
            private set;
        }

        public int CompareTo(CatalogDescriptor other)
        {
            return UniqueName.CompareTo(other.UniqueName);
        }

        /// <summary>
        /// Shows Caption when it is set, and otherwise falls back to UniqueName.
        /// </summary>
        public override String ToString()
        {
            return Caption == null ? UniqueName : Caption;
        }
    }
}
