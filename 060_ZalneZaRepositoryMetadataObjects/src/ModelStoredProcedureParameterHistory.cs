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
	/// ModelStoredProcedureParameter
	/// <para>Parameter</para>
	/// </summary>
    public class ModelStoredProcedureParameterHistory : HistoryBase
    {
		/// <summary>
        /// Use it for getting treating ModelStoredProcedureParameter as read only object 
		/// when collection is read only.
        /// </summary>
		/// <param name="parent">Data collection to which this element belongs</param>
        internal ModelStoredProcedureParameterHistory(DataObjectBase parent) : base(parent) { }

        #region Members

		/// <summary>
		/// datatype Id
        /// </summary>
        public ObjectId IDDataType
        {
            // Every read goes through OnAccess first, so the record is prepared before the raw
            // value is returned.
            get
            {
                OnAccess();
                // Reads without a user argument, unlike the live object, so the value comes
                // straight from the stored record.
                return RawData.GetValue<ObjectId>(IDDataTypeProperty);
            }
        }

		/// <summary>
		/// modelStoredProcedureId Id
        /// </summary>
        public ObjectId IDModelStoredProcedure
        {
            get
            {
                OnAccess();
                return RawData.GetValue<ObjectId>(IDModelStoredProcedureProperty);
            }
        }

		/// <summary>
		/// Name of parameter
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
		/// Description of parameter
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
		/// Order of this parameter
        /// </summary>
        public int Ordinal
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(OrdinalProperty);
            }
        }

		/// <summary>
		/// Direction of parameter
        /// </summary>
        public int Direction
        {
            get
            {
                OnAccess();
                return RawData.GetValue<int>(DirectionProperty);
            }
        }

		/// <summary>
		/// Default value of parameter
        /// </summary>
        public string DefaultValue
        {
            get
            {
                OnAccess();
                return RawData.GetValue<string>(DefaultValueProperty);
            }
        }

        #endregion

        #region Properties

		/// <summary>
		/// datatype Id
        /// </summary>
        private static readonly PropertyDescriptor IDDataTypeProperty = new PropertyDescriptor("IDDataType", 1, false, 0);

		/// <summary>
		/// modelStoredProcedureId Id
        /// </summary>
        private static readonly PropertyDescriptor IDModelStoredProcedureProperty = new PropertyDescriptor("IDModelStoredProcedure", 2, false, 0);

		/// <summary>
		/// Name of parameter
        /// </summary>
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 3, false, 50);

		/// <summary>
		/// Description of parameter
        /// </summary>
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);

		/// <summary>
		/// Order of this parameter
        /// </summary>
        private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 5, false, 0);

		/// <summary>
		/// Direction of parameter (will it only read data, or write it also)
        /// </summary>
        private static readonly PropertyDescriptor DirectionProperty = new PropertyDescriptor("Direction", 6, false, 0);

		/// <summary>
		/// Default value of parameter (type of this value result from data type attribute datatypeId)
        /// </summary>
        private static readonly PropertyDescriptor DefaultValueProperty = new PropertyDescriptor("DefaultValue", 7, false, 255);
        #endregion
    }
}
