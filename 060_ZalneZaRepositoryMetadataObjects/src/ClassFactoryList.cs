/*
 * Creates calculation and list metadata objects with one overridable method per type, each call
 * returning a new instance. Collection methods pass the given parent to the collection's
 * constructor, and a derived factory can override any single method to supply a subtype without
 * affecting the others.
 */
namespace ZalneZa.Repository.Metadata.Objects
{

    /// <summary>
    /// Holds no fields, so instances share nothing and calls need no order.
    /// </summary>
    public class ClassFactoryList
    {

        protected internal ClassFactoryList()
        { }

        protected internal virtual ProjectCalculation CreateProjectCalculation()
        {
            return new ProjectCalculation();
        }

        protected internal virtual ProjectCalculations CreateProjectCalculations(DataObjectBase parent)
        {
            return new ProjectCalculations(parent);
        }

        /// <summary>
        /// The calculation history entry receives the parent; its collection below does not.
        /// </summary>
        protected internal virtual ProjectCalculationHistory CreateProjectCalculationHistory(DataObjectBase parent)
        {
            return new ProjectCalculationHistory(parent);
        }

        /// <summary>
        /// Returns an ownerless history collection.
        /// </summary>
        protected internal virtual ProjectCalculationHistories CreateProjectCalculationHistories()
        {
            return new ProjectCalculationHistories();
        }

        protected internal virtual ProjectList CreateProjectList(ZalneZa.Common.ObjectId idIDProjectListType)
        {
            return new ProjectList();
        }

        protected internal virtual ProjectLists CreateProjectLists(DataObjectBase parent)
        {
            return new ProjectLists(parent);
        }

        protected internal virtual ProjectListHistory CreateProjectListHistory(DataObjectBase parent)
        {
            return new ProjectListHistory(parent);
        }

        protected internal virtual ProjectListHistories CreateProjectListHistories()
        {
            return new ProjectListHistories();
        }

        /// <summary>
        /// List types have only object and collection methods, with no history pair.
        /// </summary>
        protected internal virtual ProjectListType CreateProjectListType()
        {
            return new ProjectListType();
        }

        /// <summary>
        /// The given parent becomes the owner of the new list-type collection.
        /// </summary>
        protected internal virtual ProjectListTypes CreateProjectListTypes(DataObjectBase parent)
        {
            return new ProjectListTypes(parent);
        }

    }

}
