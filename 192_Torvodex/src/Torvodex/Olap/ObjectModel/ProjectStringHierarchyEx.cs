/*
 * Represents one text hierarchy as an IStringHierarchy over the base record. The name, description
 * and content-state setters check the record out before writing. Update, Delete, CheckIn and the
 * other lifecycle calls go through DWCoreObjectUpdater, and Update, Delete and Refresh raise their
 * events afterwards. Member reads do not come from the record directly: GetHierarchy turns the
 * members collection into a custom hierarchy on every call, so the batch caption methods build it
 * once and reuse it. Copy and Overwrite use the same "StringHierarchy" element that
 * ProjectStringHierarchiesEx copies and pastes.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Custom;
using Torvodex.Olap.ObjectModel.Events;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// A text hierarchy of the project: a named tree of members, each naming a multilingual string.
    /// Member reads go through a custom hierarchy built from the members in position order.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal sealed class ProjectStringHierarchyEx : ProjectStringHierarchy, IStringHierarchy
    {
        /// <summary>
        /// The name of the built-in hierarchy whose lists are served from the OLAP metadata.
        /// </summary>
        internal const string OlapMetaDataHierarchyName = "OlapMetaData";

        /// <summary>
        /// Created on the first read of Lists and kept for the life of this object.
        /// </summary>
        private SubLists lists;

        public ProjectStringHierarchyEx(DataCollectionBase Parent) : base(Parent, false) { }

        internal new IProject Project
        {
            get { return base.Project as IProject; }
        }

        /// <summary>
        /// The subsystem the collection was given, else the project's OLAP subsystem.
        /// </summary>
        internal OlapSubSystem ParentOlapSubSystem
        {
            get
            {
                ProjectStringHierarchiesEx parent = base.Parent as ProjectStringHierarchiesEx;
                // The collection's subsystem wins when it is set. Otherwise, for example when this
                // hierarchy sits in a collection of another type, the project's OLAP subsystem is
                // looked up.
                if (parent != null && parent.ParentOlapSubSystem != null)
                    return parent.ParentOlapSubSystem;
                return Project.SubSystems[SubSystemType.Olap] as OlapSubSystem;
            }
        }

        public ObjectPermissionAccess Permission
        {
            get { return DWCoreObjectUpdater.GetChildPermissions(base.Project); }
        }

        public string UniqueName
        {
            get { return Name; }
            set
            {
                string newName = value;
                // The value goes to MaxValues with a limit of 50 characters; only then is the
                // record checked out and the name stored.
                MaxValues.EnsureStringMaxLength(ref newName, 50, null);
                CheckOut();
                Name = newName;
            }
        }

        public string DisplayName
        {
            // The display name is the unique name, so setting either one renames the hierarchy.
            get { return UniqueName; }
            set { UniqueName = value; }
        }

        public new string Description
        {
            get { return base.Description; }
            set
            {
                string newValue = value;
                // Same pattern as the name, with a limit of 200 characters.
                MaxValues.EnsureStringMaxLength(ref newValue, 200, null);
                CheckOut();
                base.Description = newValue;
            }
        }

        public bool IsDeleted
        {
            get { return DWCoreObjectUpdater.IsDeleted(this); }
        }

        public StringID StringID
        {
            // Built from the name, so renaming the hierarchy gives it a different StringID.
            get { return new StringID(StringIDType.StringHierarchy, Name); }
        }

        public bool IsBuiltIn()
        {
            // An exact, case-sensitive match, so "olapmetadata" does not count as built in.
            return Name == OlapMetaDataHierarchyName;
        }

        public IStringHierarchyMemberCollection StringMembers
        {
            get { return ProjectStringHierarchyMembers as IStringHierarchyMemberCollection; }
        }

        public ILists Lists
        {
            get
            {
                if (lists == null)
                    lists = new SubLists(this);
                return lists;
            }
        }

        /// <summary>
        /// The members as a custom hierarchy, parents before their children.
        /// </summary>
        internal ICustomHierarchy GetHierarchy()
        {
            ProjectStringHierarchyMembersEx members = ProjectStringHierarchyMembers as ProjectStringHierarchyMembersEx;
            // A members collection of another type yields an empty member set, so reads see a
            // hierarchy with no members rather than failing.
            IMembers memberCol = members != null ? members.GetMemberBaseCollection() : new MemberBaseCollection();
            return CustomHierarchyFactory.MemberCollectionToCustomHierarchy(memberCol, ID);
        }

        public IMemberDataReader Members
        {
            // Each read builds a fresh custom hierarchy. Member changes therefore show at once,
            // but every call pays for the conversion.
            get { return GetHierarchy().Members; }
        }

        public IMemberDataReader GetMembersFromParent(string parentUniqueName, bool rootMembersOnly)
        {
            return GetHierarchy().GetMembers(parentUniqueName, rootMembersOnly, false);
        }

        /// <summary>
        /// The member's caption; a name the hierarchy lacks is given back as it is.
        /// </summary>
        public string GetMemberCaption(string uniqueName)
        {
            IMember member = GetHierarchy().GetMember(uniqueName);
            // For example, a name "X1" with no member in the hierarchy returns "X1" unchanged.
            return member != null ? member.Caption : uniqueName;
        }

        public List<string> GetMemberCaptions(List<string> uniqueNames)
        {
            // The hierarchy is built once for the whole list. The result has the same length and
            // order as uniqueNames, and each missing name stands in as its own caption.
            ICustomHierarchy hierarchy = GetHierarchy();
            return uniqueNames.ConvertAll(uniqueName =>
            {
                IMember member = hierarchy.GetMember(uniqueName);
                return member != null ? member.Caption : uniqueName;
            });
        }

        public void GetMemberCaptions<T>(IEnumerable<T> elements, EltaNor.DatabaseObjectModel.Olap.GetUniqueName<T> getUniqueName, SetCaption<T> setCaption)
        {
            // elements is enumerated only once, into a list, so the i-th caption always goes back
            // to the i-th element even if the source would enumerate differently a second time.
            List<T> items = new List<T>(elements);
            List<string> captions = GetMemberCaptions(items.ConvertAll(e => getUniqueName(e)));
            for (int i = 0; i < items.Count; i++)
                setCaption(items[i], captions[i]);
        }

        public IAscendants GetAscendants(string[] members)
        {
            return GetHierarchy().GetAscendants(members);
        }

        public bool Refresh()
        {
            // Calls the base Refresh(bool) overload, not this method, and then raises Refreshed.
            this.Refresh(true);
            if (this.Refreshed != null)
                this.Refreshed(this, EventArgs.Empty);
            return true;
        }

        public bool Update()
        {
            // The record is saved before Updated fires, so handlers see the stored state.
            DWCoreObjectUpdater.Update(this);
            if (this.Updated != null)
                this.Updated(this, new StringHierarchyEventArgs(this));
            return true;
        }

        public bool Delete()
        {
            // The object names of both the hierarchy and its members are passed to the delete.
            DWCoreObjectUpdater.Delete(this, ProjectStringHierarchy.ObjectName(), ProjectStringHierarchyMember.ObjectName());
            if (this.Deleted != null)
                this.Deleted(this, new StringHierarchyEventArgs(this));
            return true;
        }

        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }

        // IContentPackageObject, as the global lists (ProjectListEx) hold it.
        public QuateTo.ObjectModel.IContentPackage Package { get { return ProjectContent as QuateTo.ObjectModel.IContentPackage; } }
        /// <summary>
        /// ContentState casts between the package enum and the stored int; like the other setters,
        /// its setter checks the record out first.
        /// </summary>
        public QuateTo.ObjectModel.ContentObjectState ContentState { get { return (QuateTo.ObjectModel.ContentObjectState)ProjectContentState; } set { CheckOut(); ProjectContentState = (int)value; } }

        public bool CheckIn()
        {
            // Check-in and undo use the recursive calls, while CheckOut touches only this record.
            DWCoreObjectUpdater.CheckInRecursive(this);
            return true;
        }

        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOutRecursive(this);
            return true;
        }

        /// <summary>
        /// Writes the hierarchy with its members; ProjectStringHierarchiesEx.Paste reads it back.
        /// </summary>
        public void Copy(XmlBuilder builder)
        {
            builder.BeginElement("StringHierarchy");
            builder.AddAttribute("Name", this.Name);
            // Name goes in an attribute and Description in a child element, matching what
            // Overwrite and PasteOne read back.
            builder.AddElement("Description", this.Description);
            if (this.StringMembers != null)
                this.StringMembers.Copy(builder);
            builder.EndElement();
        }

        public void Overwrite(XmlLoader loader, bool skipName)
        {
            // Any other element is ignored and nothing is saved.
            if (loader.NodeName.CompareTo("StringHierarchy") != 0)
                return;
            string name;
            // A missing Name attribute leaves the name as it is.
            if (!skipName && loader.ReadAttribute("Name", out name))
                UniqueName = name;
            string description;
            if (loader.ReadElement("Description", out description))
                Description = description;
            // Saved before the members are pasted, so the name and description stay stored even if
            // the member paste then throws.
            Update();
            if (loader.SelectElement("StringHierarchyMembers"))
            {
                this.StringMembers.Paste(loader);
                loader.UnselectElement();
            }
        }

        public T Service<T>() where T : class
        {
            // The service key is the base type, not this Ex type.
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(ProjectStringHierarchy));
        }

        public override string ToString()
        {
            return Name;
        }

        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<StringHierarchyEventArgs> Updated;
        public event EventHandler<StringHierarchyEventArgs> Deleted;
    }
}
