/*
 * Creates meta data types, meta table types, reporting book folder types and test objects, their
 * collections, and the test history types. Every creator is protected internal virtual, so a
 * subclass can replace any single product with a derived type while callers keep using the same
 * method. Object creators take the owning collection and a read-only flag. Collection creators
 * take the owning object and that flag. History entries take only their parent, and the history
 * collection takes nothing.
 */
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.DataCollection;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.SharedInfo;
using AlnoLix.Tools;
using AppCtx = ZalneZa.Common.Application.ApplicationContext;
using ObjectId = ZalneZa.Common.ObjectId;

namespace AlnoLix.Tree
{
    public class ClassFactory
    {
        /// <summary>
        /// Only this assembly or a subclass can instantiate the factory.
        /// </summary>
        protected internal ClassFactory()
        { }
        /// <summary>
        /// Parent and ReadOnly go to the constructor unchanged. Declaring with default() and then
        /// assigning is the same as returning the new instance directly.
        /// </summary>
        protected internal virtual MetaDataType CreateMetaDataType(DataCollectionBase<MetaDataType> Parent, bool ReadOnly)
        {
            MetaDataType ret = default(MetaDataType);
            ret = new MetaDataType(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual MetaDataTypes CreateMetaDataTypes(DataObjectBase Parent, bool ReadOnly)
        {
            MetaDataTypes ret = default(MetaDataTypes);
            ret = new MetaDataTypes(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual MetaTableType CreateMetaTableType(DataCollectionBase<MetaTableType> Parent, bool ReadOnly)
        {
            MetaTableType ret = default(MetaTableType);
            ret = new MetaTableType(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual MetaTableTypes CreateMetaTableTypes(DataObjectBase Parent, bool ReadOnly)
        {
            MetaTableTypes ret = default(MetaTableTypes);
            ret = new MetaTableTypes(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ReportingBookFolderType CreateReportingBookFolderType(DataCollectionBase<ReportingBookFolderType> Parent, bool ReadOnly)
        {
            ReportingBookFolderType ret = default(ReportingBookFolderType);
            ret = new ReportingBookFolderType(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual ReportingBookFolderTypes CreateReportingBookFolderTypes(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingBookFolderTypes ret = default(ReportingBookFolderTypes);
            ret = new ReportingBookFolderTypes(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// Each call returns a new instance; the factory keeps no state and reuses nothing.
        /// </summary>
        protected internal virtual Test CreateTest(DataCollectionBase<Test> Parent, bool ReadOnly)
        {
            Test ret = default(Test);
            ret = new Test(Parent, ReadOnly);

            return ret;
        }

        protected internal virtual Tests CreateTests(DataObjectBase Parent, bool ReadOnly)
        {
            Tests ret = default(Tests);
            ret = new Tests(Parent, ReadOnly);

            return ret;
        }

        /// <summary>
        /// The history entry gets only its parent object, with no read-only flag.
        /// </summary>
        protected internal virtual TestHistory CreateTestHistory(DataObjectBase Parent)
        {
            return new TestHistory(Parent);
        }

        /// <summary>
        /// The history collection is built without a root or parent.
        /// </summary>
        protected internal virtual TestHistories CreateTestHistories()
        {
            return new TestHistories();
        }
    }
}
