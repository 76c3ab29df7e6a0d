namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Common;
    using ZalneZa.Common;

    /// <summary>
    /// ModelAttributeTableMap history object
    /// </summary>
    [@CodeGenSync("1.0", "2.0")]
    public class ModelAttributeTableMapHistory : HistoryBase
    {
        #region constructor

        /// <summary> 
        /// Init the object
        /// </summary>
        internal ModelAttributeTableMapHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region metadata


        /// <summary>
        /// Static metadata property descriptor.
        /// Collects the descriptions of the property, table, key that will recorded for history on update actions or validation
        /// </summary>
        private static readonly PropertyDescriptor IDModelAttributeProperty = new PropertyDescriptor("IDModelAttribute", 1, false, 0);

        /// <summary>
        /// Static metadata property descriptor.
        /// Collects the descriptions of the property, table, key that will recorded for history on update actions or validation
        /// </summary>
        private static readonly PropertyDescriptor IDModelAttribueTableProperty = new PropertyDescriptor("IDModelAttribueTable", 2, false, 0);

        /// <summary>
        /// Static metadata property descriptor.
        /// Collects the descriptions of the property, table, key that will recorded for history on update actions or validation
        /// </summary>
        private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 3, false, 0);
        #endregion

        #region properties
        /// <summary>
        /// Gets the IDModelAttribute property value of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public ObjectId IDModelAttribute { get { OnAccess(); return RawData.GetValue<ObjectId>(IDModelAttributeProperty); } }

        /// <summary>
        /// Gets the IDModelAttribueTable property value of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public ObjectId IDModelAttribueTable { get { OnAccess(); return RawData.GetValue<ObjectId>(IDModelAttribueTableProperty); } }

        /// <summary>
        /// Gets the Ordinal property value of the ModelAttributeTableMap standard metadata object type
        /// </summary>
        public int Ordinal { get { OnAccess(); return RawData.GetValue<int>(OrdinalProperty); } }
        #endregion

    }
}
