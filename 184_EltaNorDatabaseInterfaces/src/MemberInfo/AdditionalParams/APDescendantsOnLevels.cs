/*
 * An additional member-reading parameter that asks for descendants on given levels of one
 * hierarchy, reported as the DescendantsOnLevels type.
 */
using System;
using System.Collections.Generic;
namespace EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams
{
	public class APDescendantsOnLevels : MemberAdditionalParam
	{
		private readonly IList<int> _levels;

		private readonly string _hierarchyUniqeName;

		public IList<int> Levels
		{
			get
			{
				return this._levels;
			}
		}

		public override AdditionalPramType Type
		{
			get
			{
				return AdditionalPramType.DescendantsOnLevels;
			}
		}

		public string HierarchyUniqeName
		{
			get
			{
				return this._hierarchyUniqeName;
			}
		}

		public APDescendantsOnLevels(IList<int> levels, string hierarchyUniqeName)
		{
			// The caller's list is kept by reference, not copied, so later changes to it show
			// through Levels.
			this._levels = levels;
			this._hierarchyUniqeName = hierarchyUniqeName;
		}

		public APDescendantsOnLevels(int level, string hierarchyUniqeName)
		{
			// The single-level form wraps the level in a new one-element list.
			this._levels = new List<int>();
			this.Levels.Add(level);
			this._hierarchyUniqeName = hierarchyUniqeName;
		}
	}
}
