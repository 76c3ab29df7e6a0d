using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// ModelSubcube
	/// <para>Metadata for targeted storage of transformed data (submission of the Subcube for aggregation into the Cube fact table).</para>
	/// </summary>
    public class ModelSubcubeHistory : HistoryBase
    {
		/// <summary>
        /// Use it for getting treating ModelSubcube as read only object 
		/// when collection is read only.
        /// </summary>
		/// <param name="parent">Data collection to which this element belongs</param>
        internal ModelSubcubeHistory(DataObjectBase parent) : base(parent) { }

        #region Members

		/// <summary>
		/// cubeId Id
        /// </summary>
        public ObjectId IDModelCube
        {
            get
            {
                // Every read goes through OnAccess first, so the record is prepared before the raw
                // value is returned.
                OnAccess();
                // Reads without a user argument, so the value comes straight from the stored
                // record.
                return RawData.GetValue<ObjectId>(IDModelCubeProperty);
            }
        }

		/// <summary>
		/// Name of Subcube
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(NameProperty);
            }
        }

		/// <summary>
		/// Description of subcube
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DescriptionProperty);
            }
        }

		/// <summary>
		/// Whether to use Fct_SubcubeZeroOut
        /// </summary>
        public bool UseZeroOut
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(UseZeroOutProperty);
            }
        }

		/// <summary>
		/// Whether to use fct.Hierarchy_Fill_>SubcubeK<
        /// </summary>
        public bool FactFill
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(FactFillProperty);
            }
        }

		/// <summary>
		/// Whether to use fct.Hierarchy_FillCheck_>SubcubeK<
        /// </summary>
        public bool FillCheck
        {
            get
            {
                OnAccess();
                return RawData.GetValue<bool>(FillCheckProperty);
            }
        }

		/// <summary>
		/// Definition Entries by Block reference
        /// </summary>
        public string Definition
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DefinitionProperty);
            }
        }

        #endregion

        #region Properties

		/// <summary>
		/// cubeId Id
        /// </summary>
        private static readonly PropertyDescriptor IDModelCubeProperty = new PropertyDescriptor("IDModelCube", 1, false, 0);

		/// <summary>
		/// Name of Subcube
        /// </summary>
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 2, false, 50);

		/// <summary>
		/// Description of subcube
        /// </summary>
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 3, true, 200);

		/// <summary>
		/// Whether to use Fct_SubcubeZeroOut
        /// </summary>
        private static readonly PropertyDescriptor UseZeroOutProperty = new PropertyDescriptor("UseZeroOut", 4, false, 0);

		/// <summary>
		/// Whether to use fct.Hierarchy_Fill_>SubcubeK<
        /// </summary>
        private static readonly PropertyDescriptor FactFillProperty = new PropertyDescriptor("FactFill", 5, false, 0);

		/// <summary>
		/// Whether to use fct.Hierarchy_FillCheck_>SubcubeK<
        /// </summary>
        private static readonly PropertyDescriptor FillCheckProperty = new PropertyDescriptor("FillCheck", 6, false, 0);

		/// <summary>
		/// Definition Entries by Block reference
        /// </summary>
        private static readonly PropertyDescriptor DefinitionProperty = new PropertyDescriptor("Definition", 7, true, 1073741823);
        #endregion
    }
}
