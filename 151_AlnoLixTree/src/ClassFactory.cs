/*
 * Builds the tree's metadata types, reporting book folder types, test objects and their
 * collections, with one virtual Create method per type. Each method only constructs its type with
 * the arguments it receives. Every method is protected internal virtual, so a derived factory can
 * override any of them to return a subclass.
 */
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Define a default class factory that will create the objects used in the WorkpaceCore.
    /// </summary>
    public class ClassFactory
    {
        /// <summary>
        /// Only derived classes or code in the same assembly can construct a factory.
        /// </summary>
        protected internal ClassFactory()
        {
        }

        #region DataTypes
        /// <summary>
        /// A single object takes the collection that will hold it as its parent. The read-only flag
        /// is passed straight to its constructor.
        /// </summary>
        protected internal virtual MetaDataType CreateMetaDataType(DataCollectionBase Parent, bool ReadOnly)
        {
            MetaDataType Obj = new AlnoLix.Tree.MetaDataType(Parent, ReadOnly);
            return Obj;
        }

        /// <summary>
        /// A collection takes the owning data object as its parent instead of a collection.
        /// </summary>
        protected internal virtual MetaDataTypes CreateMetaDataTypes(DataObjectBase Parent, bool ReadOnly)
        {
            MetaDataTypes Obj = new AlnoLix.Tree.MetaDataTypes(Parent, ReadOnly);
            return Obj;
        }

        protected internal virtual MetaTableType CreateMetaTableType(DataCollectionBase Parent, bool ReadOnly)
        {
            MetaTableType Obj = new AlnoLix.Tree.MetaTableType(Parent, ReadOnly);
            return Obj;
        }

        protected internal virtual MetaTableTypes CreateMetaTableTypes(DataObjectBase Parent, bool ReadOnly)
        {
            MetaTableTypes Obj = new AlnoLix.Tree.MetaTableTypes(Parent, ReadOnly);
            return Obj;
        }

        protected internal virtual ReportingBookFolderType CreateReportingBookFolderType(DataCollectionBase Parent, bool ReadOnly)
        {
            ReportingBookFolderType Obj = new AlnoLix.Tree.ReportingBookFolderType(Parent, ReadOnly);
            return Obj;
        }

        protected internal virtual ReportingBookFolderTypes CreateReportingBookFolderTypes(DataObjectBase Parent, bool ReadOnly)
        {
            ReportingBookFolderTypes Obj = new AlnoLix.Tree.ReportingBookFolderTypes(Parent, ReadOnly);
            return Obj;
        }

        #endregion

        protected internal virtual Test CreateTest(DataCollectionBase Parent, bool ReadOnly)
        {
            Test Obj = new AlnoLix.Tree.Test(Parent, ReadOnly);
            return Obj;
        }

        protected internal virtual Tests CreateTests(DataObjectBase Parent, bool ReadOnly)
        {
            Tests Obj = new AlnoLix.Tree.Tests(Parent, ReadOnly);
            return Obj;
        }

        /// <summary>
        /// A history object takes only a parent, with no read-only flag.
        /// </summary>
        protected internal virtual TestHistory CreateTestHistory(DataObjectBase Parent)
        {
            TestHistory Obj = new TestHistory(Parent);
            return Obj;
        }
        /// <summary>
        /// Takes no arguments, and the histories collection is built with its parameterless
        /// constructor.
        /// </summary>
        protected internal virtual TestHistories CreateTestHistories()
        {
            TestHistories Obj = new TestHistories();
            return Obj;
        }

    }
}
