/*
 * Defines the action-area option as a single choice among five ActionArea values. SupportedAreas
 * pairs each area with its own Name. Converter matches user text against those names without
 * regard to case and returns the matching shared item. The constructor passes both to the list
 * base with a comma separator, and Area is an extra long name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using SolviTix.Repository.AdminTools.Jobs.ImportExport;

namespace SolviTix.Repository.AdminTools.Arguments.ImportExport
{
	internal class AreaArg : ListArgument<ActionArea>
	{
		public new static readonly ArgId ID = ArgId.Create("action-area");

		/// <summary>
		/// Pairs a display name with an area. Two items are equal when their areas match, whatever
		/// their names.
		/// </summary>
		private class ActionAreaItem : IListItem<ActionArea>
		{
			#region Private fields

			private readonly ActionArea _area;
			private readonly String _name;

			#endregion

			#region Constructors

			internal ActionAreaItem(String name, ActionArea area)
			{
				_name = name;
				_area = area;
			}

			#endregion

			#region Public properties

			public String Name
			{
				get { return _name; }
			}

			public ActionArea Value
			{
				get { return _area; }
			}

			#endregion

			#region Public methods

			public Boolean Equals(IListItem<ActionArea> other)
			{
				// Any item that is not an ActionAreaItem compares unequal, even if it wraps the
				// same area.
				var o = other as ActionAreaItem;

				if (o == null)
				{
					return false;
				}

				return o._area == _area;
			}

			#endregion
		}

		class Converter : IListItemConverter<ActionArea>
		{
			#region Public methods

			public Boolean TryConvert(String value, out IListItem<ActionArea> item)
			{
				// Returns the existing item rather than a new one. For example, text that differs
				// from ActionArea.Sso.Name only in case yields the Sso item. Unknown text leaves
				// item null and returns false.
				item = SupportedAreas.FirstOrDefault(area => String.Equals(area.Name, value, StringComparison.InvariantCultureIgnoreCase));

				return item != null;
			}

			#endregion
		}

		private static readonly IEnumerable<IListItem<ActionArea>> SupportedAreas = new[]
																					{
																						new ActionAreaItem(ActionArea.Repository.Name, ActionArea.Repository),
																						new ActionAreaItem(ActionArea.Sso.Name, ActionArea.Sso),
																						new ActionAreaItem(ActionArea.Project.Name, ActionArea.Project),
																						new ActionAreaItem(ActionArea.Projects.Name, ActionArea.Projects),
																						new ActionAreaItem(ActionArea.SharedMedia.Name, ActionArea.SharedMedia),
																					};

		private static readonly IEnumerable<String> AltNames = new[] { "Area" };

		#region Overrides

		protected override IEnumerable<String> LongNames { get { return AltNames; } }

		#endregion

		public AreaArg()
			: base(SelectionType.Single, SupportedAreas, new Converter(), ",")
		{
		}
	}
}
