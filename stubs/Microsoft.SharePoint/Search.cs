// Stand-in for SharePoint's search (Microsoft.Office.Server.Search.dll and Microsoft.SharePoint.Search.dll):
// the keyword query, its result tables and the search service administration the parts read. The in-memory
// farm has no search service application and no crawled index: asking for one fails as SharePoint does when
// search is not configured (SearchServiceNotFoundException).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.SharePoint;

namespace Microsoft.Office.Server.Search.Query
{
    public class SearchServiceNotFoundException : Exception
    {
        public SearchServiceNotFoundException()
            : base("The search service is not able to connect to the machine that hosts the administration component.")
        {
        }
    }

    [Flags]
    public enum ResultType
    {
        None = 0,
        RelevantResults = 1,
        SpecialTermResults = 2,
        HighConfidenceResults = 4,
        DefinitionResults = 8
    }

    public class KeywordQuery : IDisposable
    {
        public KeywordQuery(Administration.SearchServiceApplicationProxy proxy)
        {
        }

        public KeywordQuery(SPSite site)
        {
        }

        public StringCollection SelectProperties { get; } = new StringCollection();
        public string QueryText { get; set; }
        public int RowLimit { get; set; }
        public bool TrimDuplicates { get; set; }
        public ResultType ResultTypes { get; set; }

        public ResultTableCollection Execute()
        {
            throw new SearchServiceNotFoundException();
        }

        public void Dispose()
        {
        }
    }

    public class ResultTableCollection
    {
        private readonly Dictionary<ResultType, ResultTable> tables = new Dictionary<ResultType, ResultTable>();

        public bool Exists(ResultType type) => tables.ContainsKey(type);
        public ResultTable this[ResultType type] => tables[type];
    }

    public class ResultTable
    {
        private readonly List<object[]> rows = new List<object[]>();
        private int row = -1;

        public bool Read() => ++row < rows.Count;
        public string GetString(int index) => Convert.ToString(rows[row][index]);
        public bool GetBoolean(int index) => Convert.ToBoolean(rows[row][index]);
    }
}

namespace Microsoft.Office.Server.Search.Administration
{
    public class SearchServiceApplicationProxy
    {
        /// <summary>The farm's search proxy: the in-memory farm has none.</summary>
        public static object GetProxy(SPServiceContext serviceContext)
        {
            throw new Query.SearchServiceNotFoundException();
        }

        public SearchServiceApplicationInfo GetSearchServiceApplicationInfo()
        {
            throw new Query.SearchServiceNotFoundException();
        }
    }

    public class SearchServiceApplicationInfo
    {
        public Guid SearchServiceApplicationId { get; set; }
    }

    public class SearchServiceApplication
    {
    }

    public class SearchService
    {
        public static SearchService Service { get; } = new SearchService();
        public SearchServiceApplicationCollection SearchApplications { get; } = new SearchServiceApplicationCollection();
    }

    public class SearchServiceApplicationCollection
    {
        /// <summary>
        /// Always gives null, whatever the id, because the in-memory farm has no search
        /// applications; SharePoint's GetValue returns the persisted search service application
        /// that has that id.
        /// </summary>
        public T GetValue<T>(Guid id) where T : class => null;
    }

    public class Content
    {
        public Content(SearchServiceApplication application)
        {
        }

        public ContentSourceCollection ContentSources { get; } = new ContentSourceCollection();
    }

    public class ContentSourceCollection
    {
        private readonly Dictionary<string, ContentSource> sources = new Dictionary<string, ContentSource>();

        public ContentSource this[string name] => sources.TryGetValue(name, out ContentSource source) ? source : null;
    }

    public class ContentSource
    {
        public object FullCrawlSchedule { get; set; }
        public object IncrementalCrawlSchedule { get; set; }
        public StartAddressCollection StartAddresses { get; } = new StartAddressCollection();
        public int LevelHighErrorCount { get; set; }
    }

    public class StartAddressCollection : List<Uri>
    {
    }
}

namespace Microsoft.SharePoint.Search.Query
{
    [Flags]
    public enum ResultType
    {
        None = 0,
        RelevantResults = 1
    }

    /// <summary>SharePoint Foundation search of a site: the in-memory farm has no search index.</summary>
    public class KeywordQuery : IDisposable
    {
        public KeywordQuery(SPSite site)
        {
        }

        public StringCollection SelectProperties { get; } = new StringCollection();
        public string QueryText { get; set; }
        public int RowLimit { get; set; }
        public ResultType ResultTypes { get; set; }

        public ResultTableCollection Execute()
        {
            throw new Microsoft.Office.Server.Search.Query.SearchServiceNotFoundException();
        }

        public void Dispose()
        {
        }
    }

    public class ResultTableCollection
    {
        public bool Exists(ResultType type) => false;
        public ResultTable this[ResultType type] => null;
    }

    public class ResultTable
    {
        public bool Read() => false;
        public string GetString(int index) => null;
        public bool GetBoolean(int index) => false;
    }
}

namespace Microsoft.SharePoint
{
    public class SPServiceContext
    {
        /// <summary>
        /// Ignores the site and returns a new, empty context on every call; SharePoint's GetContext
        /// gives the service context of the site's service application proxy group.
        /// </summary>
        public static SPServiceContext GetContext(SPSite site)
        {
            return new SPServiceContext();
        }
    }
}
