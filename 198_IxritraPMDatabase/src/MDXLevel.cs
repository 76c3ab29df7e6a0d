/*
 * Level metadata: its number, how many members it holds and its owning hierarchy. LevelNumber and
 * MemberCount start at Unknown (-1), so -1 means no value has been set.
 */
using System.Data.SqlClient;

namespace Ixritra.PM.Database
{
	public class MDXLevel : MDXElement
	{
		public const int Unknown = -1;

		private int _levelNumber = Unknown;
        private int _memberCount = Unknown;
		private MDXHierarchy _parentHierarchy;
        
		#region Properties

		public int LevelNumber
		{
			get
			{
				return _levelNumber; 
			}
			set
			{
				_levelNumber = value; 
			}
		}

		public int MemberCount
		{
			get
			{
				return _memberCount; 
			}
			set
			{
				_memberCount = value; 
			}
		}

		public MDXHierarchy ParentHierarchy
		{
			get
			{
				return _parentHierarchy; 
			}
			set
			{
				_parentHierarchy = value; 
			}
		}
		#endregion
	}
}
