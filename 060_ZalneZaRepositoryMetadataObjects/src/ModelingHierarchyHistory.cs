/*
 * Exposes a read-only record of a modeling hierarchy's members from history: eleven values at row
 * indices 1 to 11. They cover its model id, name and shared-string id, description, order, shape
 * flag, type and definition ids, and project content fields. Each getter calls OnAccess and then
 * reads RawData through a private descriptor, and there are no setters. Ids are returned raw
 * rather than resolved to objects, and the project content state is a plain int.
 */
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ModelingHierarchyHistory : HistoryBase
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create entries
        /// directly.
        /// </summary>
        internal ModelingHierarchyHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Navigators

        private static readonly PropertyDescriptor IDModelingModelProperty =
            new PropertyDescriptor("IDModelingModel", 1, false, 0);

        public ObjectId IDModelingModel
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelingModelProperty);
            }
        }

        /// <summary>
        /// Name and Description are the only descriptors here with a non-zero fourth argument, 50
        /// and 200; every other member uses 0.
        /// </summary>
        private static readonly PropertyDescriptor NameProperty =
            new PropertyDescriptor("Name", 2, false, 50);

        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
            }
        }

        private static readonly PropertyDescriptor IDNameProjectSharedStringProperty =
            new PropertyDescriptor("IDNameProjectSharedString", 3, false, 0);

        /// <summary>
        /// This id sits in its own slot next to Name and is returned as is; it is not resolved to a
        /// string here.
        /// </summary>
        public ObjectId IDNameProjectSharedString
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDNameProjectSharedStringProperty);
            }
        }

        /// <summary>
        /// Description and IDProjectContent are the only members here whose third descriptor
        /// argument is true.
        /// </summary>
        private static readonly PropertyDescriptor DescriptionProperty =
            new PropertyDescriptor("Description", 4, true, 200);

        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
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

        private static readonly PropertyDescriptor FlatShapeProperty =
            new PropertyDescriptor("FlatShape", 6, false, 0);

        public bool FlatShape
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(FlatShapeProperty);
            }
        }


        private static readonly PropertyDescriptor IDHierarchyTypeProperty =
            new PropertyDescriptor("IDHierarchyType", 7, false, 0);

        public ObjectId IDHierarchyType
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDHierarchyTypeProperty);
            }
        }


        private static readonly PropertyDescriptor IDHierarchyDefinitionProperty =
            new PropertyDescriptor("IDHierarchyDefinition", 8, false, 0);

        public ObjectId IDHierarchyDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDHierarchyDefinitionProperty);
            }
        }

        #region ProjectContent

        /// <summary>
        /// The project content members sit at indices 9 to 11 here, not 6 to 8 as in
        /// ModelingHierarchyEdgeHistory, because this record has more members ahead of them.
        /// </summary>
        private static readonly PropertyDescriptor IDProjectContentProperty =
            new PropertyDescriptor("IDProjectContent", 9, true, 0);

        public ObjectId IDProjectContent
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDProjectContentProperty);
            }
        }

        private static readonly PropertyDescriptor ProjectContentStateProperty =
            new PropertyDescriptor("ProjectContentState", 10, false, 0);

        /// <summary>
        /// Returned as a plain int, with no enum cast applied.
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
            new PropertyDescriptor("IsProjectContentProtected", 11, false, 0);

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
