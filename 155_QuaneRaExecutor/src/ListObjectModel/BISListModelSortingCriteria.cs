/*
 * Holds one sort rule for a BIS list: whether the rule is on, which column it uses, and ascending
 * or descending order. Enable and Order create defaults of true and ascending on first read. Their
 * XmlEnable and XmlOrder twins feed XmlSerializer and hide those defaults, so only non-default
 * settings reach the XML. DeepCopy reads through the defaulting getters, so the copy always
 * carries concrete Enable and Order values.
 */
namespace QuaneRa.Executor.ListObjectModel
{
    using QuateTo.Tools;
    using System.Xml.Serialization;

    public class BISListModelSortingCriteria : IDeepCopyObject<BISListModelSortingCriteria>
    {
        private TypedBool enable;
        private TypedString columnName;
        private TypedSortOrder order;

        [XmlIgnore]
        public TypedBool Enable
        {
            get
            {
                if (enable == null)
                {
                    enable = new TypedBool(true);
                }

                return enable;
            }

            set { enable = value; }
        }

        /// <summary>
        /// Returning null for a plain true value makes XmlSerializer skip the element. On reading,
        /// a missing element leaves the field null, and Enable later supplies true.
        /// </summary>
        [XmlElement("Enable")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedBool XmlEnable
        {
            get
            {
                if ((enable != null) && (enable.Type == ValueType.Value) && (enable.Value == true))
                    return null;

                return enable;
            }

            set { enable = value; }
        }

        public TypedString ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        [XmlIgnore]
        public TypedSortOrder Order
        {
            get
            {
                if (order == null)
                {
                    order = new TypedSortOrder(SortOrder.ASC);
                }

                return order;
            }

            set { order = value; }
        }

        [XmlElement("Order")]
        [ListProperty(ListPropertyValueType.Ignore)]
        public TypedSortOrder XmlOrder
        {
            get
            {
                // This works the same way as XmlEnable: an ascending value is left out of the XML
                // and restored by the Order getter.
                if ((order != null) && (order.Type == ValueType.Value) && ((SortOrder)order.Value == SortOrder.ASC))
                    return null;

                return order;
            }

            set { order = value; }
        }

        public BISListModelSortingCriteria DeepCopy()
        {
            BISListModelSortingCriteria newBISListModelSortingCriteria = new BISListModelSortingCriteria();
            // The copy shares this ColumnName instance, while Order and Enable get new objects
            // built from their current values.
            newBISListModelSortingCriteria.columnName = columnName;
            newBISListModelSortingCriteria.order = new TypedSortOrder((SortOrder)Order.Value);
            newBISListModelSortingCriteria.enable = new TypedBool(Enable.Value);

            return newBISListModelSortingCriteria;
        }
    }
}
