using System.Collections;
using System.Collections.Generic;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects.Bulk
{
    /// <summary>
    /// Provides an API for the joinable bulk collection data loading with the concrete loading type
    /// </summary>
    public class BulkLoadData
    {
        /// <summary>
        /// Data starts empty; the grouping step appends one row per result of this object type.
        /// </summary>
        public BulkLoadData(DataLoadingType loadingType)
        {
            this.LoadingType = loadingType;
            this.Data = new List<ArrayList>();
        }

        /// <summary>
        /// The concrete loading type for the bulk data
        /// </summary>
        public DataLoadingType LoadingType { get; private set; }

        /// <summary>
        /// The target data
        /// </summary>
        public List<ArrayList> Data { get; private set; }
    }
}
