namespace QuaneRa.Executor.ListObjectModel
{
	using System.Xml.Serialization;

    /// <summary>
    /// Root element name used when this base type is serialized on its own; derived types declare
    /// their own root.
    /// </summary>
    [XmlRoot("CustomList")]
    /// <summary>
    /// Base list model holding structure selection, filters and sorting.
    /// </summary>
    public abstract class CustomListModel : ListModel
    {
        #region Fields

        /// <summary>
        /// Backing field for StructureSelection property.
        /// </summary>
        private StructureSelection structureSelection;

        /// <summary>
        /// Backing field for ComplexFilter property.
        /// </summary>
        private ComplexFilter complexFilter;

        /// <summary>
        /// Backing field for Sorting property.
        /// </summary>
        private Sorting sorting;

        #endregion

        #region Properties

        /// <summary>
        /// The element names here, "Filters" among them, form the stored XML layout; renaming them
        /// stops existing documents from loading.
        /// </summary>
        [XmlElement("StructureSelection")]
        public StructureSelection StructureSelection
        {
            get
            {
                return this.structureSelection;
            }

            set
            {
                this.structureSelection = value;
            }
        }

        [XmlElement ("Filters")]
        public ComplexFilter ComplexFilter
        {
            get
            {
                return this.complexFilter;
            }

            set
            {
                this.complexFilter = value;
            }
        }

        [XmlElement("Sorting")]
        public Sorting  Sorting
        {
            get
            {
                return this.sorting;
            }

            set
            {
                this.sorting = value;
            }
        }

        #endregion
    }
}
