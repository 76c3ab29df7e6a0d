/*
 * Serves a project's text hierarchies through IStringHierarchyCollection and makes the base object
 * model build the Ex classes. The factory at the end hands the base code
 * ProjectStringHierarchiesEx and ProjectStringHierarchyEx objects, which lets Add cast each new
 * record and lets Paste call the hierarchies' own Overwrite. Adding runs as one transaction and
 * raises Added only after the commit. Copy writes the hierarchies in name order, and Paste finds
 * each one by name, adds it when missing, then overwrites it from the XML.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using Torvodex.Olap.ObjectModel.Events;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// The text hierarchies of a project.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal sealed class ProjectStringHierarchiesEx : ProjectStringHierarchys, IStringHierarchyCollection
    {
        /// <summary>
        /// The base always gets false as its second argument; the factory's ReadOnly flag is not
        /// passed on.
        /// </summary>
        public ProjectStringHierarchiesEx(DataObjectBase Parent) : base(Parent, false) { }

        /// <summary>
        /// Set by the OLAP subsystem on its first read of the collection.
        /// </summary>
        internal OlapSubSystem ParentOlapSubSystem { get; set; }

        public CollectionPermissionAccess Permission
        {
            // Permissions come from the owning project, so the cast needs ParentObject to be a
            // Project.
            get { return DWCoreObjectUpdater.GetChildrenPermissions((Project)ParentObject); }
        }

        public new IStringHierarchy this[int index]
        {
            // Each indexer narrows the base item with as, so an item that is not an
            // IStringHierarchy comes back as null rather than throwing.
            get { return base[index] as IStringHierarchy; }
        }

        public new IStringHierarchy this[Guid guid]
        {
            get { return base[guid] as IStringHierarchy; }
        }

        public new IStringHierarchy this[string name]
        {
            get { return base[name] as IStringHierarchy; }
        }

        public new bool Refresh()
        {
            // Reloads first and then raises Refreshed, so handlers see the reloaded items; the
            // result is always true.
            base.Refresh(true);
            if (this.refreshed != null)
                this.refreshed(this, new StringHierarchyCollectionEventArgs(this));
            return true;
        }

        public ICollection SortedByName
        {
            get
            {
                // Only the copy is sorted, never the collection itself. The culture-aware,
                // case-insensitive compare ranks "alpha" and "Alpha" as equal, and List.Sort is
                // unstable, so the order of such a pair can differ between calls.
                List<ProjectStringHierarchy> res = new List<ProjectStringHierarchy>(this);
                res.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase));
                return res.ConvertAll(h => (IStringHierarchy)h);
            }
        }

        public IStringHierarchy Add(string name, string description)
        {
            try
            {
                // Creating the record and setting its name and description is one transaction.
                this.Root().BeginTransaction(new string[] { ProjectStringHierarchy.ObjectName() });
                // The cast holds because ClassFactoryStringHierarchyEx makes base.Add create a
                // ProjectStringHierarchyEx. Description goes through that class's setter, which
                // limits it to 200 characters and checks the record out; Name is the base
                // property.
                ProjectStringHierarchyEx hierarchy = (ProjectStringHierarchyEx)base.Add();
                hierarchy.Name = name;
                hierarchy.Description = description;
                DWCoreObjectUpdater.Update(hierarchy);
                this.Root().CommitTransaction();
                // Added fires only after the commit, so a handler never sees a record that may
                // still be rolled back.
                if (this.added != null)
                    this.added(this, new StringHierarchyEventArgs(hierarchy));
                return hierarchy;
            }
            catch (Exception)
            {
                // Any failure between the begin and the commit rolls the transaction back and
                // raises no Added event; throw keeps the original exception and its stack trace.
                this.Root().RollbackTransaction();
                throw;
            }
        }

        public void Copy(XmlBuilder builder)
        {
            builder.BeginElement("StringHierarchies");
            // Going through SortedByName gives the same XML order for the same hierarchies,
            // whatever order they are stored in.
            foreach (IStringHierarchy hierarchy in SortedByName)
                hierarchy.Copy(builder);
            builder.EndElement();
        }

        /// <summary>
        /// Pastes a "StringHierarchies" list or a single "StringHierarchy". A hierarchy of the same
        /// name is overwritten unless createNew is set; otherwise a new one is added.
        /// </summary>
        public IList<IStringHierarchy> Paste(XmlLoader loader, bool createNew)
        {
            List<IStringHierarchy> pasted = new List<IStringHierarchy>();
            // Any other node name gives an empty list.
            if (loader.NodeName.CompareTo("StringHierarchies") == 0)
                loader.ForEachChildElement(() => pasted.Add(PasteOne(loader, createNew)));
            else if (loader.NodeName.CompareTo("StringHierarchy") == 0)
                pasted.Add(PasteOne(loader, createNew));
            return pasted;
        }

        private IStringHierarchy PasteOne(XmlLoader loader, bool createNew)
        {
            string name;
            loader.ReadAttribute("Name", out name);
            // With createNew the lookup is skipped, so pasting "Sales" next to an existing "Sales"
            // adds a second hierarchy of that name instead of overwriting the first.
            IStringHierarchy hierarchy = createNew ? null : this[name];
            if (hierarchy == null)
                hierarchy = Add(name, string.Empty);
            // skipName is true because the name is already right: either Add set it or the lookup
            // matched it.
            hierarchy.Overwrite(loader, true);
            return hierarchy;
        }

        int IStringHierarchyCollection.Count
        {
            get { return base.Count; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return base.GetEnumerator();
        }

        /// <summary>
        /// Backing delegates for the explicit event accessors. They stay null until a handler
        /// subscribes, hence the null checks before raising.
        /// </summary>
        private EventHandler<StringHierarchyEventArgs> added;
        private EventHandler<StringHierarchyCollectionEventArgs> refreshed;

        public event EventHandler<StringHierarchyEventArgs> Added
        {
            add { this.added += value; }
            remove { this.added -= value; }
        }

        public event EventHandler<StringHierarchyCollectionEventArgs> Refreshed
        {
            add { this.refreshed += value; }
            remove { this.refreshed -= value; }
        }
    }

    /// <summary>
    /// Makes the base factory produce the Ex classes of the text hierarchies.
    /// </summary>
    internal sealed class ClassFactoryStringHierarchyEx : ClassFactoryStringHierarchy
    {
        protected override ProjectStringHierarchys CreateProjectStringHierarchys(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectStringHierarchiesEx(Parent);
        }

        protected override ProjectStringHierarchy CreateProjectStringHierarchy(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectStringHierarchyEx(Parent);
        }

        protected override ProjectStringHierarchyMembers CreateProjectStringHierarchyMembers(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectStringHierarchyMembersEx(Parent);
        }

        protected override ProjectStringHierarchyMember CreateProjectStringHierarchyMember(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectStringHierarchyMemberEx(Parent);
        }
    }
}
