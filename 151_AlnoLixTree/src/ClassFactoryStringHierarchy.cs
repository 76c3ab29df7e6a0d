/*
 * Creates the model objects for project string hierarchies, their members and the history objects
 * of both, and each method only passes its arguments to the matching constructor. Every method is
 * protected internal virtual, so a derived factory can override any single one to supply a
 * subclass while callers keep the same entry points. Single objects are created under a collection
 * parent and collections under an object parent. The history collections take no parent at all.
 */
using System;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace AlnoLix.Tree
{
    /// <summary>Dient zum Erstellen der Instanzen der Modelobjektklassen der String-Hierarchien</summary>
    public class ClassFactoryStringHierarchy
    {
        /// <summary>Interner Standardkonstruktor</summary>
        protected internal ClassFactoryStringHierarchy() { }

        #region ProjectStringHierarchy
        /// <summary>Erstellt eine neue Instanz der ProjectStringHierarchy Klasse</summary>
        /// <param name="Parent">Enthält das Parentobjekt</param>
        protected internal virtual ProjectStringHierarchy CreateProjectStringHierarchy(DataCollectionBase Parent, Boolean ReadOnly)
        {
            // The ReadOnly flag is passed through unchanged. The factory holds no state of its
            // own, so each call yields a new, independent instance.
            return new ProjectStringHierarchy(Parent, ReadOnly);
        }
        /// <summary>Erstellt eine neue Instanz der ProjectStringHierarchys Klasse</summary>
        /// <param name="Parent">Enthält das Parentobjekt</param>
        protected internal virtual ProjectStringHierarchys CreateProjectStringHierarchys(DataObjectBase Parent, bool ReadOnly)
        {
            // A collection takes a DataObjectBase as its parent, the reverse of the single
            // hierarchy above, which takes a DataCollectionBase.
            return new ProjectStringHierarchys(Parent, ReadOnly);
        }
        /// <summary>Erstellt eine neue Instanz der ProjectStringHierarchy Klasse des Historyobjekts</summary>
        /// <param name="Parent">Enthält das Parentobjekt</param>
        protected internal virtual ProjectStringHierarchyHistory CreateProjectStringHierarchyHistory(DataObjectBase Parent)
        {
            return new ProjectStringHierarchyHistory(Parent);
        }
        /// <summary>Erstellt eine neue Instanz der ProjectStringHierarchyHistories Klasse</summary>
        protected internal virtual ProjectStringHierarchyHistories CreateProjectStringHierarchyHistories()
        {
            // Unlike the single history above, nothing is passed in here, so this call gives the
            // new collection no parent.
            return new ProjectStringHierarchyHistories();
        }

        /// <summary>Erstellt eine neue Instanz der ProjectStringHierarchyMember Klasse</summary>
        /// <param name="Parent">Enthält das Parentobjekt</param>
        protected internal virtual ProjectStringHierarchyMember CreateProjectStringHierarchyMember(DataCollectionBase Parent, bool ReadOnly)
        {
            // Members follow the same pattern as the hierarchy: a collection parent plus the
            // ReadOnly flag.
            return new ProjectStringHierarchyMember(Parent, ReadOnly);
        }
        /// <summary>Erstellt eine neue Instanz der ProjectStringHierarchyMembers Klasse</summary>
        /// <param name="Parent">Enthält das Parentobjekt</param>
        protected internal virtual ProjectStringHierarchyMembers CreateProjectStringHierarchyMembers(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectStringHierarchyMembers(Parent, ReadOnly);
        }
        /// <summary>Erstellt eine neue Instanz der ProjectStringHierarchyMemberHistory Klasse des Historyobjekts</summary>
        /// <param name="Parent">Enthält das Parentobjekt</param>
        protected internal virtual ProjectStringHierarchyMemberHistory CreateProjectStringHierarchyMemberHistory(DataObjectBase Parent)
        {
            return new ProjectStringHierarchyMemberHistory(Parent);
        }
        /// <summary>Erstellt eine neue Instanz der ProjectStringHierarchyMemberHistories Klasse</summary>
        protected internal virtual ProjectStringHierarchyMemberHistories CreateProjectStringHierarchyMemberHistories()
        {
            return new ProjectStringHierarchyMemberHistories();
        }
        #endregion
    }
}
