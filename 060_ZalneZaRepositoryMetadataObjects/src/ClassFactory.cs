/*
 * Creates metadata objects, their collections and their history records, with one virtual method
 * per type, so that a derived factory can override any single method to return a subclass.
 * Collection and history-record methods take the parent data object. Single-object and
 * history-collection methods take no arguments.
 */
namespace ZalneZa.Repository.Metadata.Objects
{

    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;

	using ZalneZa.Repository.Metadata.Objects;

    /// <summary>
    /// Responsible for Metadata factory related operations.
    /// </summary>
    public class ClassFactory
    {
        /// <summary>
        /// The constructor is protected internal, so instances come only from this assembly or from
        /// subclasses.
        /// </summary>
        protected internal ClassFactory()
        {

        }

		#region Methods For Creating Classes
        protected internal virtual MetaTableType CreateMetaTableType()
        {
            return new MetaTableType();
        }

        protected internal virtual MetaTableTypes CreateMetaTableTypes(DataObjectBase parent)
        {
            return new MetaTableTypes(parent);
        }
        protected internal virtual Test CreateTest()
        {
            return new Test();
        }

        protected internal virtual Tests CreateTests(DataObjectBase parent)
        {
            return new Tests(parent);
        }
        protected internal virtual TestHistory CreateTestHistory(DataObjectBase parent)
        {
            return new TestHistory(parent);
        }

        protected internal virtual TestHistories CreateTestHistories()
        {
            return new TestHistories();
        }
        protected internal virtual MetaDataType CreateMetaDataType()
        {
            return new MetaDataType();
        }

        protected internal virtual MetaDataTypes CreateMetaDataTypes(DataObjectBase parent)
        {
            return new MetaDataTypes(parent);
        }

        #endregion

    }
}
