/*
 * Keeps a collection of string hierarchy members whose parent is either a member or a whole
 * hierarchy, and finds that parent's common subsystem when it is built. Add creates a member
 * inside a transaction, places it before a given sibling by averaging ChildOrder values, and
 * raises Added only after the commit. Copy writes members to XML in position order. Paste reads
 * them back, finding or creating the linked project string through the common subsystem before
 * each Add. AddMembers walks the member tree to build one flat list.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using AlnoLix.Tree;
using System.Collections;
using EltaNor.Common;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.DatabaseObjectModel;
using Torvodex.Olap.ObjectModel.Events;

namespace Torvodex.Olap.ObjectModel
{
    [System.Reflection.Obfuscation(Exclude=true, ApplyToMembers=true)]
    internal sealed class ProjectStringHierarchyMembersEx : ProjectStringHierarchyMembers, IStringHierarchyMemberCollection
    {
        /// <summary>
        /// Set only when the parent is a member; it stays null when the parent is a hierarchy.
        /// </summary>
        internal IStringHierarchyMember parentHierarchyMember;
        IStringHierarchy parentHierarchy;
        /// <summary>
        /// Paste uses this to look up and create project strings; it stays null when Parent is
        /// neither kind.
        /// </summary>
        ICommonSubSystem css;

        public ProjectStringHierarchyMembersEx(DataObjectBase Parent)
            : base(Parent, false)
        {
            if (Parent is IStringHierarchyMember)
            {
                this.parentHierarchyMember = (IStringHierarchyMember)Parent;
                // The member's StringHierarchy must be the concrete ProjectStringHierarchyEx, or
                // this cast throws InvalidCastException.
                css = ((Torvodex.Olap.ObjectModel.ProjectStringHierarchyEx)(this.parentHierarchyMember.StringHierarchy)).Project.SubSystems[SubSystemType.Common] as ICommonSubSystem;
            }
            if(Parent is IStringHierarchy)
            {
                this.parentHierarchy = (IStringHierarchy)Parent;
                css = ((Torvodex.Olap.ObjectModel.ProjectStringHierarchyEx)(this.parentHierarchy)).Project.SubSystems[SubSystemType.Common] as ICommonSubSystem;
            }
        }

        /// <summary>
        /// Hides the base indexer to return the typed member; the cast throws if the stored object
        /// is not an IStringHierarchyMember.
        /// </summary>
        public new IStringHierarchyMember this[int index]
        {
            get
            {
                return (IStringHierarchyMember)base[index];
            }
        }

        public new IStringHierarchyMember this[Guid guid]
        {
            get
            {
                return (IStringHierarchyMember)base[guid];
            }
        }
        /// <summary>
        /// Обновляет семейства
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            // Each member refreshes itself and then gets its sibling links from this collection,
            // before the base refresh and before Refreshed is raised.
            foreach (ProjectStringHierarchyMemberEx phm in this)
            {
                phm.Refresh();
                phm.SetSiblings(this);
            }
            base.Refresh(true);
            this.OnRefreshed(new StringHierarchyMemberCollectionEventArgs(this));
            return true;
        }

        /// <summary>
        /// Сортирует в алфавитном порядке.
        /// </summary>
        public ICollection SortedByLocalizedName
        {
            get
            {
                // Copies the dictionary values so sorting never reorders the stored items; every
                // call builds a new list.
                ArrayList res = new ArrayList(this.Dictionary.Values);
                res.Sort(new Torvodex.Olap.ObjectModel.StringHierarchyMemberLocalizedNameComparer());
                return res;
            }
        }
        /// <summary>
        /// Сортирует по позиции
        /// </summary>
        public ICollection SortedByPosition
        {
            get
            {
                ArrayList res = new ArrayList(this.Dictionary.Values);
                res.Sort(new Torvodex.Olap.ObjectModel.StringHierarchyMemberPositionComparer());
                return res;
            }
        }
        /// <summary>
        /// Add New String Hierarchy Member
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="memberString"></param>
        /// <returns></returns>
        public IStringHierarchyMember Add(string name, string description, QuateTo.ObjectModel.IString memberString, IStringHierarchyMember putBefore)
        {
            try
            {
                this.Root().BeginTransaction(new string[] { ProjectStringHierarchyMember.ObjectName() });//одно дело создание файла, а другое инициализация объекта
                ProjectStringHierarchyMemberEx newnode = (ProjectStringHierarchyMemberEx)this.Add();
                newnode.Name = name;
                newnode.ProjectSharedString = (ProjectSharedString)memberString;
                if (putBefore != null)
                {
                    // The new node goes halfway between putBefore and its previous sibling, e.g.
                    // orders 2 and 3 give 2.5; with no previous sibling it takes half of
                    // putBefore's order, e.g. 3 gives 1.5. When putBefore is null, ChildOrder
                    // keeps the value set by the parameterless Add.
                    double childOrder = ((ProjectStringHierarchyMember)putBefore).ChildOrder;
                    if (((ProjectStringHierarchyMemberEx)putBefore).Prev != null)
                        childOrder += ((ProjectStringHierarchyMember)((ProjectStringHierarchyMemberEx)putBefore).Prev).ChildOrder;
                    newnode.ChildOrder = childOrder / 2.0;
                }
                // Saves the node inside the open transaction, so a failure here is rolled back
                // with the creation.
                newnode.Update();
                this.Root().CommitTransaction();
                // Raised only after a successful commit; any exception above skips it.
                OnAdded(new StringHierarchyMemberEventArgs(newnode));
                return newnode;
            }
            catch (Exception)
            {
                // Undoes the partial creation, then rethrows the original exception with its stack
                // intact.
                this.Root().RollbackTransaction();
                throw;
            }
        }

        public void Copy(XmlBuilder builder)
        {
            // Paste recognises this element name and reads its children.
            builder.BeginElement("StringHierarchyMembers");
            foreach (IStringHierarchyMember o in SortedByPosition)
                o.Copy(builder);
            builder.EndElement();
        }
        public void Paste(XmlLoader loader)
        {
            // Accepts either the whole collection element, pasting each child, or a single member
            // element; any other node name does nothing.
            if (loader.NodeName.CompareTo("StringHierarchyMembers") == 0)
            {
                // The local copy is captured by the lambda below.
                ICommonSubSystem css = this.css;
                loader.ForEachChildElement(() =>
                {
                    Guid projectStringID = GetProjectStringID(loader);
                    IString projectString = css.Strings[projectStringID];
                    // if we did not find the project string, a new string will be created
                    if (projectString==null)
                    {
                        // A placeholder string is made when the XML has no ProjectString ID
                        // (Guid.Empty) or the ID is not in the subsystem.
                        projectString = css.Strings.Add(StringType.Generic, "NewPastedString", string.Empty);
                    }
                    IStringHierarchyMember shme = this.Add("NewPastedStringHierarchyMember","",projectString,null);
                    // The member is created first, so it exists in the collection before it reads
                    // the rest of its data from the same loader position.
                    shme.Overwrite(loader); 
                }
                );
            }
            else if(loader.NodeName.CompareTo("StringHierarchyMember") == 0)
            {
                Guid projectStringID = GetProjectStringID(loader);
                IString projectString = this.css.Strings[projectStringID];
                // if we did not find the project string, a new string will be created
                if (projectString == null)
                {
                    projectString = this.css.Strings.Add(StringType.Generic, "NewPastedString", string.Empty);
                }
                IStringHierarchyMember shme = this.Add("NewPastedStringHierarchyMember", "", projectString, null);
                shme.Overwrite(loader);
            }
        }

        /// <summary>
        /// Returns Guid.Empty when there is no ProjectString child element; UnselectElement moves
        /// the loader back to the member element after ID is read.
        /// </summary>
        private Guid GetProjectStringID(XmlLoader loader)
        {
            Guid projectStringID = Guid.Empty;
            if (loader.SelectElement("ProjectString"))
            {
                loader.ReadElement<Guid>("ID", out projectStringID);
                loader.UnselectElement();
            }
            return projectStringID;
        }

        public void AddMembers(EltaNor.DatabaseObjectModel.IMembers memberCol)
        {
            // Pre-order, depth-first: each member comes before its children. For example, A with
            // children A1 and A2, followed by B, gives A, A1, A2, B.
            foreach (ProjectStringHierarchyMemberEx shmEx in this.SortedByPosition)
            {
                memberCol.Add(shmEx);
                if (shmEx.StringMembers!=null)
                ((ProjectStringHierarchyMembersEx)shmEx.StringMembers).AddMembers(memberCol);
            }
        }

        public EltaNor.DatabaseObjectModel.IMembers GetMemberBaseCollection()
        {
            EltaNor.DatabaseObjectModel.IMembers memberCol = new MemberBaseCollection();
            this.AddMembers(memberCol);
            return memberCol;
        }

        /// <summary>
        /// Backing delegates for the explicit event accessors below.
        /// </summary>
        private System.EventHandler<StringHierarchyMemberEventArgs> added;
        private System.EventHandler<StringHierarchyMemberCollectionEventArgs> refreshed;
        /// <summary>
        /// Вызываеться при добавлении
        /// </summary>
        private void OnAdded(StringHierarchyMemberEventArgs e)
        {
            // The null check skips the call when no handler is subscribed.
            if (this.added != null)
                this.added(this, e);
        }
        private void OnRefreshed(StringHierarchyMemberCollectionEventArgs e)
        {
            if (this.refreshed != null)
                this.refreshed(this, e);
        }
        /// <summary>
        /// Событие на добавление
        /// </summary>
        public event System.EventHandler<StringHierarchyMemberEventArgs> Added
        {
            add
            {
                this.added += value;
            }
            remove
            {
                this.added -= value;
            }
        }
        public event System.EventHandler<StringHierarchyMemberCollectionEventArgs> Refreshed
        {
            add
            {
                this.refreshed += value;
            }
            remove
            {
                this.refreshed -= value;
            }
        }
        /// <summary>
        /// The explicit interface member passes the count through from the base collection.
        /// </summary>
        int IStringHierarchyMemberCollection.Count
        {
            get { return base.Count; }
        }
    
    
    }
}
