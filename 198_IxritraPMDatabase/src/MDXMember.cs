/*
 * Member metadata: counts, depth and generation, its level and parent member, its kind and a
 * special handling code. Numeric fields start at Unknown (-1) and Type at MemberTypeEnum.Unknown
 * until assigned. ParentLevel begins the chain that MDXCell.SetMember and MDXSet follow to reach
 * the hierarchy and dimension.
 */
using System;

namespace Ixritra.PM.Database
{
	public class MDXMember : MDXElement
    {
		/// <summary>
		/// Any integer value specified for a numeric property is not valid.
		/// </summary>
		public const int Unknown = -1;

        /// <summary>
        /// Unknown is what a new member reports until Type is assigned.
        /// </summary>
        public enum MemberTypeEnum
        {
			All,
			Formula,
			Measure,
			Regular,
            Unknown
        }

        /// <summary>
        /// None is the default. This class stores the code but applies no behaviour of its own for
        /// it.
        /// </summary>
        public enum SpecialHandlingCodes
        {
            None,
            CurrentMember,
            DataMember
        }
        
        private int _childCount = Unknown;
		private string _levelName;
        private int _levelDepth = Unknown;
        private int _generation = Unknown;
		private MDXMember _parent;
		private MDXLevel _parentLevel;
		private MemberTypeEnum _type = Ixritra.PM.Database.MDXMember.MemberTypeEnum.Unknown;
        private SpecialHandlingCodes _specialHandlingCode = Ixritra.PM.Database.MDXMember.SpecialHandlingCodes.None;


		#region Properties

		public int ChildCount
		{
			get
			{
				return _childCount; 
			}
			set
			{
				_childCount = value; 
			}
		}

		public int Generation
		{
			get
			{
				return _generation; 
			}
			set
			{
				_generation = value; 
			}
		}

		public int LevelDepth
		{
			get
			{
				return _levelDepth; 
			}
			set
			{
				_levelDepth = value; 
			}
		}

		public string LevelName
		{
			get
			{
				return _levelName; 
			}
			set
			{
				_levelName = value; 
			}
		}

		public MDXMember Parent
		{
			get
			{
				return _parent; 
			}
			set
			{
				_parent = value; 
			}
		}

		/// <summary>
		/// Must be set, together with its hierarchy and dimension links, before the member is
		/// passed to MDXCell.SetMember or an MDXSet constructor, since both dereference it.
		/// </summary>
		public MDXLevel ParentLevel
		{
			get
			{
				return _parentLevel; 
			}
			set
			{
				_parentLevel = value; 
			}
		}

        public MemberTypeEnum Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        #endregion

        public SpecialHandlingCodes SpecialHandling
        {
            get { return _specialHandlingCode; }
            set { _specialHandlingCode = value; }
        }
    }
}
