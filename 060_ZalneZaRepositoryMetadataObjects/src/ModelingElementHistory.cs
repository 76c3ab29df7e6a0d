/*
 * Provides read-only history records of modeling elements, along with the collection that creates
 * them. The collection asks the repository factory for each record and passes its parent object
 * along. Each record reads the same seven values as ModelingElement, using private descriptors
 * with matching names and indexes. It calls OnAccess before every read from the raw data. Unlike
 * ModelingElement, it exposes ProjectContentState as the raw integer rather than the enum.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ModelingElementHistories : HistoryCollectionBase<ModelingElementHistory>
	{
		public ModelingElementHistories()
		{
		}

		protected override ModelingElementHistory CreateHistory()
		{
			// Each created record receives this collection's parent as its own parent.
			return Repository.Factory.CreateModelingElementHistory(Repository, this.Parent);
		}
	}

	public class ModelingElementHistory : HistoryBase
	{
		private static readonly PropertyDescriptor IDModelingHierarchyProperty = new PropertyDescriptor("IDModelingHierarchy", 1, false, 0);
		private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 71);
		private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
		private static readonly PropertyDescriptor ChildOrderProperty = new PropertyDescriptor("ChildOrder", 4, false, 0);
		private static readonly PropertyDescriptor IDProjectContentProperty = new PropertyDescriptor("IDProjectContent", 5, true, 0);
		private static readonly PropertyDescriptor ProjectContentStateProperty = new PropertyDescriptor("ProjectContentState", 6, false, 0);
		private static readonly PropertyDescriptor IsProjectContentProtectedProperty = new PropertyDescriptor("IsProjectContentProtected", 7, false, 0);

		internal ModelingElementHistory(DataObjectBase parent) : base(parent) { }

		public ObjectId IDModelingHierarchy
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDModelingHierarchyProperty);
			}
		}

		public string Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(NameProperty);
			}
		}
		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(DescriptionProperty);
			}
		}
		public double ChildOrder
		{
			get
			{
				OnAccess();
				return RawData.GetValue<double>(ChildOrderProperty);
			}
		}
		public ObjectId IDProjectContent
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(IDProjectContentProperty);
			}
		}
		public int ProjectContentState
		{
			get
			{
				OnAccess();
				// Callers get the stored integer and must cast it to ProjectContentState
				// themselves.
				return RawData.GetValue<int>(ProjectContentStateProperty);
			}
		}
		public bool IsProjectContentProtected
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(IsProjectContentProtectedProperty);
			}
		}
	}
}
