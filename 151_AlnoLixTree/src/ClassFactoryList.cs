/*
 * Builds the list-related tree objects (project calculations, project lists, list types, and a
 * history record and history collection for each) through one virtual method per type, so a
 * subclass can override any method to return a derived type. Each method passes the given parent,
 * and the read-only flag where there is one, straight to the matching constructor. The
 * history-collection methods take no arguments.
 */
using System;

namespace AlnoLix.Tree
{
    public class ClassFactoryList
    {
        /// <summary>
        /// Protected internal: only code in this assembly or a subclass can create a factory.
        /// </summary>
        protected internal ClassFactoryList()
        {
        }

        /// <summary>
        /// Single items are created under a DataCollectionBase parent and collections under a
        /// DataObjectBase parent, the pattern every pair in this factory follows.
        /// </summary>
        protected internal virtual ProjectCalculation CreateProjectCalculation(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectCalculation(Parent, ReadOnly);
        }

        protected internal virtual ProjectCalculations CreateProjectCalculations(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectCalculations(Parent, ReadOnly);
        }

        protected internal virtual ProjectCalculationHistory CreateProjectCalculationHistory(DataObjectBase Parent)
        {
            return new ProjectCalculationHistory(Parent);
        }

        protected internal virtual ProjectCalculationHistories CreateProjectCalculationHistories()
        {
            return new ProjectCalculationHistories();
        }

        protected internal virtual ProjectList CreateProjectList(DataCollectionBase Parent, Guid idIDProjectListType, bool ReadOnly)
        {
            return new ProjectList(Parent, ReadOnly);
        }

        protected internal virtual ProjectLists CreateProjectLists(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectLists(Parent, ReadOnly);
        }

        protected internal virtual ProjectListHistory CreateProjectListHistory(DataObjectBase Parent)
        {
            return new ProjectListHistory(Parent);
        }

        protected internal virtual ProjectListHistories CreateProjectListHistories()
        {
            return new ProjectListHistories();
        }

        protected internal virtual ProjectListType CreateProjectListType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectListType(Parent, ReadOnly);
        }

        protected internal virtual ProjectListTypes CreateProjectListTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectListTypes(Parent, ReadOnly);
        }
    }
}
