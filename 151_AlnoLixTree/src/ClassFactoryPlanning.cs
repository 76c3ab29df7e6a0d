/*
 * Builds the planning-related tree objects, with each method constructing one item, collection or
 * history type and passing its arguments straight to that type's constructor. Item constructors
 * take a DataCollectionBase parent, collection constructors take a DataObjectBase parent, history
 * entries take a DataObjectBase, and history collections take nothing. Every method is virtual, so
 * a subclass can return a derived type instead.
 */
namespace AlnoLix.Tree
{
    /// <summary>
    /// Callers go through an instance, so overriding one Create method changes which object that
    /// instance builds for every caller using it.
    /// </summary>
    public class ClassFactoryPlanning
    {
        /// <summary>
        /// The protected internal constructor limits creation to this assembly and to subclasses.
        /// </summary>
        protected internal ClassFactoryPlanning(){}
        protected internal virtual ApplicationPlanning CreateApplicationPlanning(DataCollectionBase Parent, bool ReadOnly){return new ApplicationPlanning(Parent, ReadOnly);}
        protected internal virtual ApplicationPlannings CreateApplicationPlannings(DataObjectBase Parent, bool ReadOnly){return new ApplicationPlannings(Parent, ReadOnly);}
        protected internal virtual ApplicationPlanningHistory CreateApplicationPlanningHistory(DataObjectBase Parent){return new ApplicationPlanningHistory(Parent);}
        protected internal virtual ApplicationPlanningHistories CreateApplicationPlanningHistories(){return new ApplicationPlanningHistories();}
        protected internal virtual ApplicationPlanningActivityLog CreateApplicationPlanningActivityLog(DataCollectionBase Parent, bool ReadOnly){return new ApplicationPlanningActivityLog(Parent, ReadOnly);}
        protected internal virtual ApplicationPlanningActivityLogs CreateApplicationPlanningActivityLogs(DataObjectBase Parent, bool ReadOnly){return new ApplicationPlanningActivityLogs(Parent, ReadOnly);}
        protected internal virtual ApplicationPlanningDefinition CreateApplicationPlanningDefinition(DataCollectionBase Parent, bool ReadOnly){return new ApplicationPlanningDefinition(Parent, ReadOnly);}
        protected internal virtual ApplicationPlanningDefinitions CreateApplicationPlanningDefinitions(DataObjectBase Parent, bool ReadOnly){return new ApplicationPlanningDefinitions(Parent, ReadOnly);}
        protected internal virtual ApplicationPlanningDefinitionHistory CreateApplicationPlanningDefinitionHistory(DataObjectBase Parent){return new ApplicationPlanningDefinitionHistory(Parent);}
        protected internal virtual ApplicationPlanningDefinitionHistories CreateApplicationPlanningDefinitionHistories(){return new ApplicationPlanningDefinitionHistories();}
    }
}
