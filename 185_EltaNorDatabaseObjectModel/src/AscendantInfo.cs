using System;

namespace EltaNor.DatabaseObjectModel
{
    /// <summary>
    /// One ascendant read from a member rowset: the member's own columns and its parent, which the
    /// readers link up as they go from the member toward the root.
    /// </summary>
    public class AscendantInfo : IMember
    {
        private readonly Guid _id;
        private readonly string _uniqueName;
        private readonly string _caption;
        private readonly string _description;
        private readonly long _levelNumber;
        private readonly string _levelUniqueName;
        private readonly long _childrenCardinality;
        private readonly MemberType _memberType;

        public AscendantInfo(Guid id, string uniqueName, string caption, string description, long levelNumber,
            string levelUniqueName, IMember parent, long childrenCardinality, MemberType memberType)
        {
            _id = id;
            _uniqueName = uniqueName;
            _caption = caption;
            _description = description;
            _levelNumber = levelNumber;
            _levelUniqueName = levelUniqueName;
            Parent = parent;
            _childrenCardinality = childrenCardinality;
            _memberType = memberType;
        }

        public Guid ID { get { return _id; } }
        public string UniqueName { get { return _uniqueName; } }
        public string Caption { get { return _caption; } }
        public string Description { get { return _description; } }
        public long LevelNumber { get { return _levelNumber; } }
        public string LevelUniqueName { get { return _levelUniqueName; } }
        public long ChildrenCardinality { get { return _childrenCardinality; } }
        public MemberType MemberType { get { return _memberType; } }

        public IMember Parent { get; set; }

        /// <summary>
        /// The ascendant rowsets carry no member properties: every property reads as a null value.
        /// </summary>
        public MemberPropertyValue MemberProperty(string name)
        {
            return new MemberPropertyValue(null);
        }
    }
}
