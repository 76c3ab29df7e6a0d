/*
 * Builds a three-level tree for metadata lists: a fixed root, one node for each OLAP alias, and
 * one leaf for each cube of that alias. The base class builds the full member interface from four
 * abstract parts: unique name, caption, parent and a child factory. It caches the children on
 * first access and computes level numbers and descendant lists recursively. Alias and cube nodes
 * come from the alias's and the cube's own OlapMetaDataMember properties rather than being created
 * here. A node finds its parent the same way, through the alias's subsystem or the cube's alias.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// A member of the OLAP metadata tree that metadata lists are calculated over: the project's
    /// OLAP aliases under the root, their cubes under each alias. Children are built on first
    /// access.
    /// </summary>
    internal abstract class OlapMetaDataMemberBase : IOlapMetaDataMember
    {
        /// <summary>
        /// A new GUID for each node instance, so two instances for the same cube share a UniqueName
        /// but not an ID.
        /// </summary>
        private readonly Guid id = Guid.NewGuid();
        private List<IOlapMetaDataMember> children;

        public abstract string UniqueName { get; }

        public abstract string Caption { get; }

        public virtual string Description
        {
            get { return null; }
        }

        public abstract IOlapMetaDataMember OlapMetaDataParent { get; }

        protected abstract IEnumerable<IOlapMetaDataMember> CreateChildren();

        public Guid ID
        {
            get { return id; }
        }

        public string Name
        {
            get { return Caption; }
        }

        public IMember Parent
        {
            get { return OlapMetaDataParent; }
        }

        public long LevelNumber
        {
            // The root is level 0, aliases are level 1 and cubes level 2, computed by walking up
            // the parents on every read.
            get { return OlapMetaDataParent == null ? 0 : OlapMetaDataParent.LevelNumber + 1; }
        }

        public List<IOlapMetaDataMember> Children
        {
            get
            {
                // The child list is built once and kept, so aliases or cubes added later are not
                // seen by this node.
                if (children == null)
                    children = new List<IOlapMetaDataMember>(CreateChildren());
                return children;
            }
        }

        public long ChildrenCardinality
        {
            get { return Children.Count; }
        }

        /// <summary>
        /// Metadata members carry no member properties.
        /// </summary>
        public MemberPropertyValue MemberProperty(string name)
        {
            // Returns an empty value for every name.
            return new MemberPropertyValue(null);
        }

        public IOlapMetaDataMember FindMember(string uniqueName)
        {
            // Searches a freshly built pre-order list of the whole subtree, including this node,
            // case-insensitively. Example: on the root, "[Sales].[Orders]" is found under the
            // alias node "[Sales]".
            foreach (IOlapMetaDataMember member in GetDescendants(true))
                if (string.Compare(member.UniqueName, uniqueName, true) == 0)
                    return member;
            return null;
        }

        /// <summary>
        /// Pre-order: this node when asked for, then each child followed by that child's
        /// descendants, so every alias comes just before its cubes.
        /// </summary>
        public List<IOlapMetaDataMember> GetDescendants(bool includingSelf)
        {
            List<IOlapMetaDataMember> descendants = new List<IOlapMetaDataMember>();
            if (includingSelf)
                descendants.Add(this);
            foreach (IOlapMetaDataMember child in Children)
                descendants.AddRange(child.GetDescendants(true));
            return descendants;
        }
    }

    /// <summary>
    /// The root: the project's OLAP aliases.
    /// </summary>
    internal sealed class RepositoryOlapMetaDataMember : OlapMetaDataMemberBase
    {
        private OlapSubSystem subSystem;

        public RepositoryOlapMetaDataMember(OlapSubSystem _subSystem)
        {
            subSystem = _subSystem;
        }

        /// <summary>
        /// A fixed name, and the caption repeats it.
        /// </summary>
        public override string UniqueName { get { return "[OlapMetaData]"; } }

        public override string Caption { get { return UniqueName; } }

        public override IOlapMetaDataMember OlapMetaDataParent { get { return null; } }

        protected override IEnumerable<IOlapMetaDataMember> CreateChildren()
        {
            // Skips aliases that are not DatabaseAlias instances and aliases that are not OLAP,
            // and keeps the order of subSystem.DatabaseAliases.
            foreach (IDatabaseAlias alias in subSystem.DatabaseAliases)
                if (alias is DatabaseAlias && ((DatabaseAlias)alias).IsOlap)
                    yield return ((DatabaseAlias)alias).OlapMetaDataMember;
        }
    }

    /// <summary>
    /// An OLAP alias: its cubes.
    /// </summary>
    internal sealed class DatabaseAliasOlapMetaDataMember : OlapMetaDataMemberBase
    {
        private DatabaseAlias alias;

        public DatabaseAliasOlapMetaDataMember(DatabaseAlias _alias)
        {
            alias = _alias;
        }

        /// <summary>
        /// The alias name in brackets: alias Sales gives "[Sales]", the same form the cube leaves
        /// put first.
        /// </summary>
        public override string UniqueName { get { return "[" + alias.UniqueName + "]"; } }

        public override string Caption { get { return alias.UniqueName; } }

        public override string Description { get { return alias.Description; } }

        public override IOlapMetaDataMember OlapMetaDataParent
        {
            // Reaches the root through the alias's parent, which is cast to OlapSubSystem.
            get { return ((OlapSubSystem)alias.Parent).OlapMetaDataMember; }
        }

        protected override IEnumerable<IOlapMetaDataMember> CreateChildren()
        {
            // Deferred: the cubes are enumerated only when Children is first read.
            foreach (Cube cube in alias.Cubes)
                yield return cube.OlapMetaDataMember;
        }
    }

    /// <summary>
    /// A cube of an OLAP alias; the leaves of the tree.
    /// </summary>
    internal sealed class CubeOlapMetaDataMember : OlapMetaDataMemberBase
    {
        private Cube cube;

        public CubeOlapMetaDataMember(Cube _cube)
        {
            cube = _cube;
        }

        /// <summary>
        /// The alias and cube names in brackets, joined by a dot: alias Sales with cube Orders
        /// gives "[Sales].[Orders]".
        /// </summary>
        public override string UniqueName { get { return "[" + cube.ParentEx.UniqueName + "].[" + cube.UniqueName + "]"; } }

        public override string Caption { get { return cube.DisplayName; } }

        public override string Description { get { return cube.Description; } }

        public override IOlapMetaDataMember OlapMetaDataParent
        {
            get { return cube.ParentEx.OlapMetaDataMember; }
        }

        protected override IEnumerable<IOlapMetaDataMember> CreateChildren()
        {
            // An empty sequence, so a cube's ChildrenCardinality is 0.
            yield break;
        }
    }
}
