/*
 * Models one node of a report's parameter tree. Each node points at a report variable or list, a
 * localized name and description, an optional lookup list and icon, and owns an ordered list of
 * child nodes. The getters of the referenced objects drop a reference as soon as its target
 * reports itself deleted, so callers get null instead of a stale object. LoadXml and SaveXml read
 * and write a node and, recursively, its children under a Parameters element, optionally remapping
 * IDs through a ContextObjectIDManager while loading. CollectDependencies and Refresh walk the
 * same tree, handling each node before its children.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;

using QuateTo.ObjectModel;
using QuateTo.Tools;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel.bridaLor.Engine;
using EltaNor.Common;

using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Initializes Report Parameters Structure.
    /// </summary>
    internal class ReportParameter : IReportParameter
    {
        private ReportContext context;
        /// <summary>
        /// Order of this list is the order seen by Index, the int indexer, enumeration and SaveXml.
        /// </summary>
        private List<IReportParameter> children = new List<IReportParameter>();
        /// <summary>
        /// Null for a root node; Parent and Index then refuse to change anything.
        /// </summary>
        private ReportParameter parent;
        /// <summary>
        /// The Variable setter only accepts report variables and report lists, but LoadXml assigns
        /// this field directly from the resolved ID without that check.
        /// </summary>
        private IContextObject variable;
        private IString name;
        private IString description;
        private ReportParameterType type;
        private ISharedMedium icon;
        private bool useDefaultValue;
        private IList lookupList;
        private bool isFixed;

        public ReportParameter(ReportContext _context, ReportParameter _parent)
        {
            context = _context;
            parent = _parent;
        }

        public IContextObject Variable
        {
            get
            {
                // Once the wrapped variable is flagged deleted, the reference is cleared for good,
                // and later reads return null without checking again.
                if (variable != null && variable.InnerObject != null && (variable.InnerObject as IVariableBase).IsDeleted)
                    variable = null;
                return variable;
            }
            set
            {
                // Null and objects of any other type are ignored, leaving the previous variable in
                // place; AddChild relies on this to detect a rejected variable.
                if (value == null)
                    return;
                if (value.Type != ContextObjectType.ReportVariable && value.Type != ContextObjectType.ReportList)
                    return;
                variable = value;
            }
        }

        public ReportParameterType Type { get { return type; } set { type = value; } }
        public IString Name
        {
            get
            {
                if (name != null && name.IsDeleted)
                    name = null;
                return name;
            }
            set
            {
                // A null name is ignored, so the only way to lose the name is for the string to be
                // deleted.
                if (value == null)
                    return;
                name = value;
            }
        }
        public IString Description
        {
            get
            {
                if (description != null && description.IsDeleted)
                    description = null;
                return description;
            }
            set
            {
                description = value;
            }
        }
        public ISharedMedium Icon { get { return icon; } set { icon = value; } }
        public bool UseDefaultValue { get { return useDefaultValue; } set { useDefaultValue = value; } }
        public IList LookUpList
        {
            get
            {
                if (lookupList != null && lookupList.IsDeleted)
                    lookupList = null;
                return lookupList;
            }
            set
            {
                lookupList = value;
            }
        }
        public bool Fixed { get { return isFixed; } set { isFixed = value; } }
        
        public int ChildCount { get { return children.Count; } }
        /// <summary>
        /// Counts all descendants, not the node itself: two children that each have one child of
        /// their own give 2 + 1 + 1 = 4.
        /// </summary>
        public int ChildCountRecursive
        {
            get
            {
                int count = children.Count;
                foreach (ReportParameter child in children)
                    count += child.ChildCountRecursive;
                return count;
            }
        }

        public IReportParameter Parent
        {
            get { return parent; }
            // Moves this node: it is taken out of the old parent's list and appended at the end of
            // the new parent's list. A root node or a null value leaves everything unchanged.
            set
            {
                if (parent == null)
                    return;
                if (value == null)
                    return;
                parent.Remove(this);
                parent = value as ReportParameter;
                parent.children.Add(this);
            }
        }
        public int Index
        {
            get
            {
                if (parent == null)
                    return -1;
                return parent.children.IndexOf(this);
            }
            // Example: with siblings [A, B, C], setting C's Index to 0 removes C to give [A, B],
            // then inserts it at 0 to give [C, A, B].
            set
            {
                if (parent == null)
                    return;
                // The upper bound excludes Count because the item is removed before the insert, so
                // only Count - 1 siblings remain and the last valid position is Count - 1.
                if (value < 0 || value >= parent.children.Count)
                    return;
                parent.children.Remove(this);
                parent.children.Insert(value, this);
            }
        }

        public IReportParameter this[int index]
        {
            get
            {
                if (index < 0 || index >= children.Count)
                    return null;
                return children[index];
            }
        }
        /// <summary>
        /// The variable field is read directly here, so a child whose variable was deleted but not
        /// yet cleared by the getter can still match.
        /// </summary>
        public IReportParameter this[ContextObjectID id]
        {
            get
            {
                foreach (ReportParameter child in children)
                {
                    // Matches direct children only; a child whose variable has been cleared is
                    // skipped.
                    if (child.variable != null && child.variable.ID == id)
                        return child;
                }
                return null;
            }
        }
        /// <summary>
        /// The comparison ignores case, and the first child in list order wins if several names
        /// match.
        /// </summary>
        public IReportParameter this[string name]
        {
            get
            {
                foreach (ReportParameter child in children)
                {
                    if (child.name != null && string.Compare(child.name.LocalizedText, name, true) == 0)
                        return child;
                }
                return null;
            }
        }

        public IReportParameter AddChild(IContextObject _variable)
        {
            return AddChild(_variable, ReportParameterType.Text);
        }
        /// <summary>
        /// Returns null and adds nothing when the variable is null or not a report variable or
        /// list; otherwise the new child is appended last.
        /// </summary>
        public IReportParameter AddChild(IContextObject _variable, ReportParameterType _type)
        {
            ReportParameter child = new ReportParameter(context, this);
            child.Variable = _variable;
            if (child.variable == null)
                return null;

            child.type = _type;
            children.Add(child);
            return child;
        }

        /// <summary>
        /// Every Remove overload is a no-op when no matching direct child exists; grandchildren are
        /// never searched.
        /// </summary>
        public void Remove(IReportParameter child)
        {
            if (child != null)
                children.Remove(child);
        }
        public void Remove(IContextObject childVariable)
        {
            IReportParameter child = this[childVariable.ID];
            if (child != null)
                children.Remove(child);
        }
        public void Remove(ContextObjectID childID)
        {
            IReportParameter child = this[childID];
            if (child != null)
                children.Remove(child);
        }
        public void Remove(string childName)
        {
            IReportParameter child = this[childName];
            if (child != null)
                children.Remove(child);
        }
        public void RemoveAll()
        {
            children.Clear();
        }

        public IEnumerator<IReportParameter> GetEnumerator()
        {
            return children.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return children.GetEnumerator();
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", Name.LocalizedText, variable.UniqueName);
        }

        /// <summary>
        /// Two parameters match when their contexts share a parent, their types agree and they hold
        /// the same variable reference.
        /// </summary>
        public override bool Equals(object obj)
        {
            return DWCoreObjectUpdater.Equals(this, obj,
                (a, b) =>
                {
                    return a.context.Parent == b.context.Parent &&
                           a.type == b.type &&
                           a.variable == b.variable;
                });
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Appends the node as given, without checking its variable or updating its parent, which
        /// stays whatever its constructor received.
        /// </summary>
        public void AddChild(ReportParameter child)
        {
            children.Add(child);
        }

        /// <summary>
        /// Returns false when Name or Type is missing or any child fails to load, leaving the
        /// fields read so far assigned. UseDefaultValue and IsFixed default to false when absent,
        /// and the remaining elements are optional.
        /// </summary>
        public bool LoadXml(XmlLoader loader, ContextObjectIDManager updater)
        {
            // Both subsystems are reached through the context's owner chain, so the context must
            // already be attached to a catalog.
            ICommonSubSystem common = context.Parent.Parent.Catalog.Parent.SubSystems[SubSystemType.Common] as ICommonSubSystem;
            IOlapSubSystem olap = context.Parent.Parent.Catalog.Parent.SubSystems[SubSystemType.Olap] as IOlapSubSystem;
            Guid sid;

            // 0: Name
            if (!loader.ReadAttribute("Name", out sid))
                return false;
            // When importing, the updater rewrites stored string IDs to the IDs used in the target
            // catalog before the lookup.
            if (updater != null)
                updater.Update(ContextObjectType.String, ref sid);
            name = common.Strings[sid];

            // 1: Type
            if (!loader.ReadAttribute("Type", out type))
                return false;

            //2: useDefaultValue
            if ( !loader.ReadAttribute("UseDefaultValue", out useDefaultValue))
            {
                useDefaultValue = false;
            }

            // IsFixed
            if (!loader.ReadAttribute("IsFixed", out isFixed))
            {
                isFixed = false;
            }

            // 3: Variable
            ContextObjectID oid;
            // The result of this read is not checked, so the variable is resolved from whatever ID
            // the loader produced.
            loader.ReadElement("Variable", out oid);
            if (updater != null)
                updater.Update(ref oid);
            variable = oid.FindContextObject(context.Parent.Parent.Catalog.Parent, context.ContextObject);

            // optionals

            // 4: Description
            if (loader.ReadElement("Description", out sid))
            {
                if (updater != null)
                    updater.Update(ContextObjectType.String, ref sid);
                description = common.Strings[sid];
            }

            // 5: Lookuplist
            if( loader.ReadElement("DataList", out sid))
            {
                lookupList = olap.Lists[sid];
            }

            // 6: Icon
            if (loader.ReadElement("Icon", out sid))
                icon = common.SharedMedia[sid];

            // Children
            if (loader.SelectElement("Parameters"))
            {
                // A child whose load fails stops the iteration, and this method then returns
                // false; successful children are appended in document order.
                if (!loader.ForEachChildElement(delegate()
                {
                    ReportParameter child = new ReportParameter(context, this);
                    if (!child.LoadXml(loader, updater))
                        return false;
                    children.Add(child);
                    return true;
                }))
                    return false;
                // Only reached on success, so a failed child load leaves the loader positioned
                // inside the Parameters element.
                loader.UnselectElement();
            }

            return true;
        }
        /// <summary>
        /// Writes attributes and elements in the same names LoadXml expects. Children are nested
        /// under Parameters only when there are any, and each child is written recursively.
        /// </summary>
        public void SaveXml(XmlBuilder builder)
        {
            builder.BeginElement("ReportParameter");

            // 0: Name
            if (name == null || name.IsDeleted)
                name = null;
            // A missing or deleted name is written as Guid.Empty, and the field is also cleared as
            // a side effect of saving.
            builder.AddAttribute("Name", name != null ? name.ID : Guid.Empty);

            // 1: Type
            builder.AddAttribute("Type", type);

            //2: UseDefaultValue
            builder.AddAttribute("UseDefaultValue", useDefaultValue);

            // IsFixed
            builder.AddAttribute("IsFixed", isFixed);

            // 3: Variable
            builder.AddElement("Variable", variable != null ? variable.ID : ContextObjectID.Empty);

            // 5: LookUpList
            if (lookupList != null && lookupList.ID != Guid.Empty)
                builder.AddElement("DataList", lookupList.ID);

            // optionals

            // 4: Description
            if (description != null)
                builder.AddElement("Description", description.ID);

            // 6: Icon
            if (icon != null)
                builder.AddElement("Icon", icon.ID);

            // Children
            if (children.Count > 0)
            {
                builder.BeginElement("Parameters");
                foreach (ReportParameter child in children)
                    child.SaveXml(builder);
                builder.EndElement();
            }

            builder.EndElement();
        }

        /// <summary>
        /// Adds the IDs of every referenced object, including what the lookup list itself depends
        /// on, then repeats for each child down the whole tree.
        /// </summary>
        public void CollectDependencies(ContextObjectIDManager collector)
        {
            if (name != null)
                collector.Add(name.ContextObject.ID);
            if (description != null)
                collector.Add(description.ContextObject.ID);
            if (variable != null)
                collector.Add(variable.ID);
            if (lookupList != null)
            {
                collector.Add(lookupList.ContextObject.ID);
                lookupList.CollectDependencies(collector, true);
            }

            foreach (ReportParameter child in children)
                child.CollectDependencies(collector);
        }

        /// <summary>
        /// Only the name and description strings are refreshed, first on this node and then on
        /// every descendant.
        /// </summary>
        public void Refresh()
        {
            if (name != null)
                name.Refresh();
            if (description != null)
                description.Refresh();

            foreach (ReportParameter child in children)
                child.Refresh();
        }
    }
}
