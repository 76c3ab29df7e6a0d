/*
 * Models one member of a text hierarchy and its order among its siblings. A member's position is
 * the double ChildOrder. Prev and Next read it by sorting the sibling collection, and setting them
 * picks a value between two neighbours, so moving a member never renumbers the others. The parent
 * is read from the sibling collection, which that collection's Refresh hands in through
 * SetSiblings. The same object is also the IMember the custom hierarchy reads: its caption is the
 * localized text, and its level is counted by walking up the parents. Two comparers sort members
 * by the text they show or by position.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using QuateTo.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// A member of a text hierarchy: its name, the multilingual string it shows and its place
    /// (ChildOrder) among its siblings. It is also the member the custom hierarchy reads.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal sealed class ProjectStringHierarchyMemberEx : ProjectStringHierarchyMember, IStringHierarchyMember, EltaNor.DatabaseObjectModel.IMember
    {
        /// <summary>
        /// The collection this member stands in, as Refresh of that collection hands it on.
        /// </summary>
        private ProjectStringHierarchyMembersEx siblings;

        public ProjectStringHierarchyMemberEx(DataCollectionBase Parent) : base(Parent, false) { }

        internal void SetSiblings(ProjectStringHierarchyMembersEx collection)
        {
            this.siblings = collection;
        }

        private ProjectStringHierarchyMembersEx Siblings
        {
            // Falls back to the base parent collection when SetSiblings was never called; this
            // gives null if that collection is not the Ex type.
            get { return siblings ?? base.Parent as ProjectStringHierarchyMembersEx; }
        }

        public new string Name
        {
            get { return base.Name; }
            set
            {
                string newName = value;
                // Same 50-character limit and check-out as the hierarchy's name.
                MaxValues.EnsureStringMaxLength(ref newName, 50, null);
                CheckOut();
                base.Name = newName;
            }
        }

        /// <summary>
        /// Members keep no description of their own.
        /// </summary>
        public string Description
        {
            get { return string.Empty; }
            // Assignments are discarded.
            set { }
        }

        public IStringHierarchy StringHierarchy
        {
            get { return ProjectStringHierarchy as IStringHierarchy; }
        }

        public new IStringHierarchyMember Parent
        {
            get
            {
                ProjectStringHierarchyMembersEx members = Siblings;
                // The getter reads the sibling collection's parentHierarchyMember, while the
                // setter stores only IDParentStringHierarchyMember, with Guid.Empty for null
                // meaning a root member.
                return members != null ? members.parentHierarchyMember : null;
            }
            set
            {
                CheckOut();
                IDParentStringHierarchyMember = value != null ? value.ID : Guid.Empty;
            }
        }

        /// <summary>
        /// The sibling just before this member in position order.
        /// </summary>
        public IStringHierarchyMember Prev
        {
            get { return Neighbour(-1); }
            set
            {
                // Placed just after the given member: half way to the member that follows it.
                ProjectStringHierarchyMemberEx prev = (ProjectStringHierarchyMemberEx)value;
                ProjectStringHierarchyMemberEx next = (ProjectStringHierarchyMemberEx)prev.Next;
                CheckOut();
                // For example, prev at 2 with its next at 3 gives 2.5. When prev is last, or is
                // followed by this member itself, the result is prev + 1, so prev at 2 gives 3.
                ChildOrder = next != null && next != this ? (prev.ChildOrder + next.ChildOrder) / 2.0 : prev.ChildOrder + 1.0;
            }
        }

        /// <summary>
        /// The sibling just after this member in position order.
        /// </summary>
        public IStringHierarchyMember Next
        {
            get { return Neighbour(1); }
            set
            {
                // Placed just before the given member, as Add does with putBefore.
                ProjectStringHierarchyMemberEx next = (ProjectStringHierarchyMemberEx)value;
                ProjectStringHierarchyMemberEx prev = (ProjectStringHierarchyMemberEx)next.Prev;
                CheckOut();
                // For example, next at 4 with prev at 2 gives 3. When next is first, or is
                // preceded by this member itself, prev counts as 0, so 4 gives 2, and repeated
                // inserts at the front give 1, 0.5 and so on.
                ChildOrder = (next.ChildOrder + (prev != null && prev != this ? prev.ChildOrder : 0.0)) / 2.0;
            }
        }

        private IStringHierarchyMember Neighbour(int step)
        {
            ProjectStringHierarchyMembersEx members = Siblings;
            if (members == null)
                return null;
            // The siblings are sorted on every call; the cast needs SortedByPosition to return an
            // ArrayList.
            ArrayList sorted = (ArrayList)members.SortedByPosition;
            int index = sorted.IndexOf(this);
            // A member not found among its siblings, or a step past either end, gives null, so
            // Prev of the first member and Next of the last are null.
            if (index < 0 || index + step < 0 || index + step >= sorted.Count)
                return null;
            return (IStringHierarchyMember)sorted[index + step];
        }

        public IString Value
        {
            get { return ProjectSharedString as IString; }
            set
            {
                CheckOut();
                // A null value stays null through the cast; any other object that is not a
                // ProjectSharedString throws InvalidCastException.
                ProjectSharedString = (ProjectSharedString)value;
            }
        }

        public IStringHierarchyMemberCollection StringMembers
        {
            get { return ProjectStringHierarchyMembers as IStringHierarchyMemberCollection; }
        }

        public bool Refresh()
        {
            this.Refresh(true);
            if (this.Refreshed != null)
                this.Refreshed(this, new StringHierarchyMemberEventArgs(this));
            return true;
        }

        public bool Update()
        {
            DWCoreObjectUpdater.Update(this);
            if (this.Updated != null)
                this.Updated(this, new StringHierarchyMemberEventArgs(this));
            return true;
        }

        public bool Delete()
        {
            DWCoreObjectUpdater.Delete(this, ProjectStringHierarchyMember.ObjectName());
            if (this.Deleted != null)
                this.Deleted(this, new StringHierarchyMemberEventArgs(this));
            return true;
        }

        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }

        public bool CheckIn()
        {
            DWCoreObjectUpdater.CheckInRecursive(this);
            return true;
        }

        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOutRecursive(this);
            return true;
        }

        /// <summary>
        /// Writes the member, the string it shows (read back by ID on paste) and its members.
        /// </summary>
        public void Copy(XmlBuilder builder)
        {
            builder.BeginElement("StringHierarchyMember");
            builder.AddAttribute("Name", this.Name);
            // Skipped when the member shows no string, and the child members below are skipped
            // likewise when absent.
            if (this.Value != null)
                this.Value.Copy(builder);
            if (this.StringMembers != null)
                this.StringMembers.Copy(builder);
            builder.EndElement();
        }

        public void Overwrite(XmlLoader loader)
        {
            // Other elements are ignored and nothing is saved.
            if (loader.NodeName.CompareTo("StringHierarchyMember") != 0)
                return;
            string name;
            // Only the name and the child members are read back here.
            if (loader.ReadAttribute("Name", out name))
                Name = name;
            // Saved before the children are pasted, so a failure in the child paste leaves the
            // member's own changes stored.
            Update();
            if (loader.SelectElement("StringHierarchyMembers"))
            {
                this.StringMembers.Paste(loader);
                loader.UnselectElement();
            }
        }

        public override string ToString()
        {
            return Name;
        }

        #region IMember (the member as the custom hierarchy reads it)

        string EltaNor.DatabaseObjectModel.IMember.UniqueName
        {
            // The custom hierarchy identifies members by their plain Name.
            get { return Name; }
        }

        string EltaNor.DatabaseObjectModel.IMember.Caption
        {
            // Same rule as the comparer below: the localized text when a string is set, else the
            // name.
            get { return Value != null ? Value.LocalizedText : Name; }
        }

        long EltaNor.DatabaseObjectModel.IMember.LevelNumber
        {
            get
            {
                // Counts the steps up to a root, so a root member is level 0, its child 1 and its
                // grandchild 2. Each step reads the parent through the sibling collection.
                long level = 0;
                for (IStringHierarchyMember parent = Parent; parent != null; parent = parent.Parent)
                    level++;
                return level;
            }
        }

        EltaNor.DatabaseObjectModel.IMember EltaNor.DatabaseObjectModel.IMember.Parent
        {
            // Null when the parent is not also an IMember.
            get { return Parent as EltaNor.DatabaseObjectModel.IMember; }
        }

        long EltaNor.DatabaseObjectModel.IMember.ChildrenCardinality
        {
            // Counts direct children only, and gives 0 when the member has no child collection.
            get { return StringMembers != null ? StringMembers.Count : 0; }
        }

        MemberPropertyValue EltaNor.DatabaseObjectModel.IMember.MemberProperty(string name)
        {
            // Members carry no properties, so every name gives the default value.
            return default(MemberPropertyValue);
        }

        #endregion

        public event EventHandler<StringHierarchyMemberEventArgs> Refreshed;
        public event EventHandler<StringHierarchyMemberEventArgs> Updated;
        public event EventHandler<StringHierarchyMemberEventArgs> Deleted;
    }

    /// <summary>
    /// Orders text hierarchy members by the text they show in the session's language.
    /// </summary>
    internal sealed class StringHierarchyMemberLocalizedNameComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Culture-aware and case-insensitive, so "north" and "North" sort as equal.
            return string.Compare(Text(x), Text(y), StringComparison.CurrentCultureIgnoreCase);
        }

        private static string Text(object member)
        {
            // The cast throws InvalidCastException for anything that is not an
            // IStringHierarchyMember.
            IStringHierarchyMember m = (IStringHierarchyMember)member;
            return m.Value != null ? m.Value.LocalizedText : m.Name;
        }
    }

    /// <summary>
    /// Orders text hierarchy members by their position among their siblings.
    /// </summary>
    internal sealed class StringHierarchyMemberPositionComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            // Ascending by ChildOrder. Equal orders compare as 0, leaving their relative order to
            // the sort algorithm.
            return ((ProjectStringHierarchyMember)x).ChildOrder.CompareTo(((ProjectStringHierarchyMember)y).ChildOrder);
        }
    }
}
