/*
 * Supplies ordering rules for folders, reports, book folders, books and points of view, and keeps
 * a book report's parameter list in step with its XML. Comparers builds each rule once as a
 * Comparison delegate in its static constructor. Two nested classes expose the same rules as
 * IComparer objects by calling those delegates. BookReportParameters loads its list from the
 * owning report's XML selection when created and again on Refresh. It hands out new parameters at
 * the next free position and writes FileName followed by every parameter on Save.
 */
using QuateTo.Tools.Xml;
namespace EltaNor.ObjectModel.bridaLor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using QuateTo.ObjectModel;
    using QuateTo.Tools;
    using AlnoLix.Tree;
    using EltaNor.Common;
    using EltaNor.CommonObjectModel;
    using EltaNor.OlapObjectModel;
    using AlnoLix.ObjectModel;

    /// <summary>
    /// Static holder of sort rules. The Comparison property and the IComparer property for one kind
    /// of item run the same rule, so either form sorts the same way.
    /// </summary>
    internal sealed class Comparers
    {
        /// <summary>
        /// Delegates built once in the static constructor and shared by every caller. The nested
        /// comparers read these fields on each Compare call.
        /// </summary>
        private static Comparison<IFolder> folderPositionComparer;
        private static Comparison<IReportBase> reportPositionComparer;
        private static Comparison<IReportBase> reportDependencyComparer;
        private static Comparison<IBookFolder> bookFolderPositionComparer;
        private static Comparison<IBook> bookPositionComparer;
        private static Comparison<IPointOfView> povPositionComparer;
        private static PositionComparer positionComparer;
        private static DependencyComparer dependencyComparer;

        /// <summary>
        /// Runs once before any member of the class is used, so every property returns an already
        /// built delegate or comparer.
        /// </summary>
        static Comparers()
        {
            Comparers.folderPositionComparer = new Comparison<IFolder>(Comparers.CompareFolders);
            Comparers.reportPositionComparer = new Comparison<IReportBase>(Comparers.CompareReports);
            Comparers.reportDependencyComparer = new Comparison<IReportBase>(Comparers.CompareReportsByDependency);
            Comparers.bookFolderPositionComparer = new Comparison<IBookFolder>(Comparers.CompareBookFolders);
            Comparers.bookPositionComparer = new Comparison<IBook>(Comparers.CompareBooks);
            Comparers.povPositionComparer = new Comparison<IPointOfView>(Comparers.ComparePOVs);
            Comparers.positionComparer = new PositionComparer();
            Comparers.dependencyComparer = new DependencyComparer();
        }

        public static Comparison<IFolder> FolderPositionComparison
        {
            get { return Comparers.folderPositionComparer; }
        }
        public static Comparison<IReportBase> ReportPositionComparison
        {
            get { return Comparers.reportPositionComparer; }
        }
        public static Comparison<IReportBase> ReportDependencyComparison
        {
            get { return Comparers.reportDependencyComparer; }
        }
        public static Comparison<IBookFolder> BookFolderPositionComparison
        {
            get
            {
                return Comparers.bookFolderPositionComparer;
            }
        }
        public static Comparison<IBook> BookPositionComparison
        {
            get { return Comparers.bookPositionComparer; }
        }

        /// <summary>
        /// Five IComparer properties hand out the same PositionComparer instance. The interface
        /// type picks which Compare overload runs, and so which delegate.
        /// </summary>
        public static IComparer<IFolder> FolderPositionComparer
        {
            get { return Comparers.positionComparer; }
        }
        public static IComparer<IReportBase> ReportPositionComparer
        {
            get { return Comparers.positionComparer; }
        }
        public static IComparer<IReportBase> ReportDependencyComparer
        {
            get { return Comparers.dependencyComparer; }
        }
        public static IComparer<IBookFolder> BookFolderPositionComparer
        {
            get
            {
                return Comparers.positionComparer;
            }
        }
        public static IComparer<IBook> BookPositionComparer
        {
            get { return Comparers.positionComparer; }
        }
        public static IComparer<IPointOfView> POVPositionComparer
        {
            get { return Comparers.positionComparer; }
        }

        /// <summary>
        /// Null sorts before any folder. Folders of the same type order by Position; across types
        /// Standard comes before Style, and Style before Template. Example: a Template at Position
        /// 0 against a Standard at Position 9 returns 1, because type decides before position. Type
        /// pairs not listed here compare as 0.
        /// </summary>
        private static int CompareFolders(IFolder x, IFolder y)
        {
            if (((x == null) && (y == null)))
                return 0;
            if (((x == null) && (y != null)))
                return -1;
            if (((x != null) && (y == null)))
                return 1;
            if ((x.Type == y.Type))
                return x.Position.CompareTo(y.Position);
            if (((x.Type == FolderType.Style) && (y.Type == FolderType.Standard)))
                return 1;
            if (((x.Type == FolderType.Template) && (y.Type == FolderType.Standard)))
                return 1;
            if (((x.Type == FolderType.Template) && (y.Type == FolderType.Style)))
                return 1;
            if (((y.Type == FolderType.Style) && (x.Type == FolderType.Standard)))
                return -1;
            if (((y.Type == FolderType.Template) && (x.Type == FolderType.Standard)))
                return -1;
            if (((y.Type == FolderType.Template) && (x.Type == FolderType.Style)))
                return -1;
            return 0;
        }
        /// <summary>
        /// Null sorts first, then ascending Position. The book folder, book and point-of-view rules
        /// below follow the same pattern.
        /// </summary>
        private static int CompareReports(IReportBase x, IReportBase y)
        {
            if (((x == null) && (y == null)))
                return 0;
            if (((x == null) && (y != null)))
                return -1;
            if (((x != null) && (y == null)))
                return 1;
            return x.Position.CompareTo(y.Position);
        }
        /// <summary>
        /// Standard reports sort before Link and Snapshot reports. Every other pair, including Link
        /// against Snapshot, compares as 0. Both arguments are read directly, so this rule expects
        /// non-null reports.
        /// </summary>
        private static int CompareReportsByDependency(IReportBase x, IReportBase y)
        {
            if (((x.Type == ReportType.Link) && (y.Type == ReportType.Standard)))
                return 1;
            if (((x.Type == ReportType.Snapshot) && (y.Type == ReportType.Standard)))
                return 1;
            if (((y.Type == ReportType.Link) && (x.Type == ReportType.Standard)))
                return -1;
            if (((y.Type == ReportType.Snapshot) && (x.Type == ReportType.Standard)))
                return -1;
            return 0;
        }
        private static int CompareBookFolders(IBookFolder x, IBookFolder y)
        {
            if (((x == null) && (y == null)))
                return 0;
            if (((x == null) && (y != null)))
                return -1;
            if (((x != null) && (y == null)))
                return 1;
            return x.Position.CompareTo(y.Position);
        }
        private static int CompareBooks(IBook x, IBook y)
        {
            if (((x == null) && (y == null)))
                return 0;
            if (((x == null) && (y != null)))
                return -1;
            if (((x != null) && (y == null)))
                return 1;
            return x.Position.CompareTo(y.Position);
        }
        private static int ComparePOVs(IPointOfView x, IPointOfView y)
        {
            if (((x == null) && (y == null)))
                return 0;
            if (((x == null) && (y != null)))
                return -1;
            if (((x != null) && (y == null)))
                return 1;
            return x.Position.CompareTo(y.Position);
        }

        /// <summary>
        /// One instance implements all five position interfaces, and each Compare forwards to the
        /// matching static delegate.
        /// </summary>
        private class PositionComparer : IComparer<IFolder>, IComparer<IReportBase>, IComparer<IBookFolder>, IComparer<IBook>, IComparer<IPointOfView>
        {
            public int Compare(IFolder x, IFolder y)
            {
                return Comparers.folderPositionComparer.Invoke(x, y);
            }
            public int Compare(IReportBase x, IReportBase y)
            {
                return Comparers.reportPositionComparer.Invoke(x, y);
            }
            public int Compare(IBookFolder x, IBookFolder y)
            {
                return Comparers.bookFolderPositionComparer.Invoke(x, y);
            }
            public int Compare(IBook x, IBook y)
            {
                return Comparers.bookPositionComparer.Invoke(x, y);
            }
            public int Compare(IPointOfView x, IPointOfView y)
            {
                return Comparers.povPositionComparer.Invoke(x, y);
            }
        }
        /// <summary>
        /// Exposes the dependency rule as an IComparer for callers that take an interface rather
        /// than a delegate.
        /// </summary>
        private class DependencyComparer : IComparer<IReportBase>
        {
            public int Compare(IReportBase x, IReportBase y)
            {
                return Comparers.reportDependencyComparer.Invoke(x, y);
            }
        }
    }

    /// <summary>
    /// Collection of a book report's parameters, persisted through the XmlSetting load and save
    /// overrides.
    /// </summary>
    internal class BookReportParameters : XmlSetting, IBookReportParameters
    {
        private BookReport report;
        private List<BookReportParameter> parameters;

        /// <summary>
        /// The list must exist before Reload, since loading appends parsed parameters to it.
        /// </summary>
        public BookReportParameters(BookReport parent)
        {
            this.report = parent;
            this.parameters = new List<BookReportParameter>();

            Reload(report.XMLSelection);
        }

        public int Count
        {
            get { return parameters.Count; }
        }

        /// <summary>
        /// Searches by the Position value, not the list index, and returns null when no parameter
        /// has that position. If several share a position, the first in list order wins.
        /// </summary>
        public IBookReportParameter this[int position]
        {
            get
            {
                return parameters.FirstOrDefault(parameter => (parameter.Position == position));
            }
        }

        /// <summary>
        /// Returns the first parameter bound to the given context object id, or null if there is
        /// none.
        /// </summary>
        public IBookReportParameter this[ContextObjectID id]
        {
            get
            {
                return parameters.FirstOrDefault(parameter => (parameter.ContextID == id));
            }
        }

        /// <summary>
        /// Returns null for a null object. Otherwise it creates a visible, editable, automatically
        /// selected parameter bound to the object's context id and appends it. Adding the same
        /// object twice makes two parameters, and the id indexer then returns the earlier one.
        /// </summary>
        public IBookReportParameter Add(IReportObject reportObject)
        {
            if (reportObject == null)
                return null;

            BookReportParameter parameter = new BookReportParameter(this);
            parameter.ContextID = reportObject.ContextObject.ID;
            // The new parameter takes the current count as its position, or the next unused one
            // above it. With three parameters at positions 0 to 2 it gets Position 3.
            parameter.Position = NextPosition();
            parameter.SelectionMode = ParameterSelectionMode.Automatic;
            parameter.IsVisible = true;
            parameter.IsEditable = true;

            parameters.Add(parameter);
            return parameter;
        }
        /// <summary>
        /// Same as the report-object overload, but the context id comes from the point of view.
        /// </summary>
        public IBookReportParameter Add(IPointOfView pov)
        {
            if (pov == null)
                return null;

            BookReportParameter parameter = new BookReportParameter(this);
            parameter.ContextID = pov.ContextObject.ID;
            parameter.Position = NextPosition();
            parameter.SelectionMode = ParameterSelectionMode.Automatic;
            parameter.IsVisible = true;
            parameter.IsEditable = true;

            parameters.Add(parameter);
            return parameter;
        }
        /// <summary>
        /// Drops every in-memory parameter, including ones added but not saved, and rebuilds the
        /// list from the report's current XML selection.
        /// </summary>
        public void Refresh()
        {
            parameters.Clear();
            Reload(report.XMLSelection);
        }

        public IEnumerator<IBookReportParameter> GetEnumerator()
        {
            return parameters.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return parameters.GetEnumerator();
        }

        internal BookReport Parent
        {
            get { return report; }
        }
        internal string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// True when any parameter holds this position; each call scans the whole list.
        /// </summary>
        internal bool IsPositionUsed(int position)
        {
            return (this[position] != null);
        }
        /// <summary>
        /// Starts at the count and steps upward past taken positions. With positions 0, 2 and 3 the
        /// count is 3; 3 is taken, so 4 is returned and the gap at 1 is not reused.
        /// </summary>
        private int NextPosition()
        {
            int position = parameters.Count;
            while (IsPositionUsed(position))
                position++;
            return position;
        }
        /// <summary>
        /// Removes by reference and leaves the other parameters' positions unchanged, so gaps can
        /// appear.
        /// </summary>
        internal void Remove(BookReportParameter parameter)
        {
            parameters.Remove(parameter);
        }

        /// <summary>
        /// Creates the list if it is absent and empties it, so a load starts from no parameters.
        /// </summary>
        protected override void LoadDefaults()
        {
            if (parameters == null)
                parameters = new List<BookReportParameter>();
            parameters.Clear();
        }
        /// <summary>
        /// Reads FileName, then builds one parameter per child element named Parameter and skips
        /// other children. If a parameter fails to load, the callback returns false and Load
        /// returns whatever ForEachChildElement reports. Parameters added before the failure stay
        /// in the list.
        /// </summary>
        protected override bool Load(XmlLoader loader)
        {
            loader.ReadElement<string>("FileName", value => { FileName = value; });

            return loader.ForEachChildElement(delegate()
            {
                if (loader.NodeName == "Parameter")
                {
                    BookReportParameter parameter = new BookReportParameter(this);
                    if (!parameter.Load(loader))
                        return false;

                    this.parameters.Add(parameter);
                }
                return true;
            });
        }
        /// <summary>
        /// Writes FileName, then each parameter in list order, which is add or load order rather
        /// than Position order.
        /// </summary>
        protected override void Save(XmlBuilder builder)
        {
            builder.AddElement<string>("FileName", FileName);

            foreach (var item in parameters)
            {
                item.Save(builder);
            }
        }
    };
}
