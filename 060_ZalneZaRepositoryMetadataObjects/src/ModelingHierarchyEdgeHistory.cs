/*
 * Exposes a read-only record of a ModelingHierarchyEdge's members from history, with the same
 * member names and row indices 1 to 8 as the live edge. Each getter calls OnAccess and then reads
 * RawData through a private descriptor, and there are no setters. Unlike the edge, it returns raw
 * ids instead of resolved objects, and it returns the project content state as a plain int.
 */
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingHierarchyEdgeHistory : HistoryBase
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create history entries
        /// directly.
        /// </summary>
        internal ModelingHierarchyEdgeHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Navigators

        /// <summary>
        /// These indices match ModelingHierarchyEdge's descriptors one for one, but they are
        /// declared separately, so a change to one list does not carry over to the other.
        /// </summary>
        private static readonly PropertyDescriptor IDModelingHierarchyProperty =
            new PropertyDescriptor("IDModelingHierarchy", 1, false, 0);

        public ObjectId IDModelingHierarchy
        {
            get
            {
                // Every getter here uses the same order: OnAccess first, then the RawData read.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelingHierarchyProperty);
            }
        }

        private static readonly PropertyDescriptor IDModelingElementProperty =
            new PropertyDescriptor("IDModelingElement", 2, false, 0);

        public ObjectId IDModelingElement
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelingElementProperty);
            }
        }

        private static readonly PropertyDescriptor IDParentModelingElementProperty =
            new PropertyDescriptor("IDParentModelingElement", 3, true, 0);

        public ObjectId IDParentModelingElement
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDParentModelingElementProperty);
            }
        }

        private static readonly PropertyDescriptor WeightProperty =
            new PropertyDescriptor("Weight", 4, false, 0);

        public double Weight
        {
            get
            {
                OnAccess();
                return RawData.GetValue<double>(WeightProperty);
            }
        }

        private static readonly PropertyDescriptor ChildOrderProperty =
            new PropertyDescriptor("ChildOrder", 5, false, 0);

        public double ChildOrder
        {
            get
            {
                OnAccess();
                return RawData.GetValue<double>(ChildOrderProperty);
            }
        }

        #region ProjectContent

        private static readonly PropertyDescriptor IDProjectContentProperty =
            new PropertyDescriptor("IDProjectContent", 6, true, 0);

        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectContentProperty);
            }
        }


        private static readonly PropertyDescriptor ProjectContentStateProperty =
            new PropertyDescriptor("ProjectContentState", 7, false, 0);

        /// <summary>
        /// Kept as int, unlike the edge's ProjectContentState enum property, so callers cast if
        /// they need the enum.
        /// </summary>
        public int ProjectContentState
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(ProjectContentStateProperty);
            }
        }

        private static readonly PropertyDescriptor IsProjectContentProtectedProperty =
            new PropertyDescriptor("IsProjectContentProtected", 8, false, 0);

        public bool IsProjectContentProtected
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
            }
        }

        #endregion

        #endregion
    }
}
