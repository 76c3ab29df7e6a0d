/*
 * Exposes a read-only snapshot of one past state of an application planning definition. Each
 * getter calls OnAccess before reading RawData, and the five private descriptors name the same
 * fields as the definition, so values come from this entry's own data. No setters exist, so an
 * entry cannot be changed through this class.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationPlanningDefinitionHistory : HistoryBase
    {
        internal ApplicationPlanningDefinitionHistory(DataObjectBase parent)
            : base(parent)
        { }

        public ObjectId IDApplicationPlanning
        {
            get
            {
                // OnAccess runs before RawData is read in every getter; a new getter should keep
                // the same order.
                OnAccess();
                return RawData.GetValue<ObjectId>(IDApplicationPlanningProperty);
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

        public ObjectId IDXMLDefinition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDXMLDefinitionProperty);
            }
        }

        public string XML
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(XMLProperty);
            }
        }

        private static readonly PropertyDescriptor IDApplicationPlanningProperty = new PropertyDescriptor("IDApplicationPlanning", 1, false, 0);
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);
        private static readonly PropertyDescriptor IDXMLDefinitionProperty = new PropertyDescriptor("IDXMLDefinition", 4, true, 0);
        private static readonly PropertyDescriptor XMLProperty = new PropertyDescriptor("XML", 5, false, 1073741823);
    }
}
