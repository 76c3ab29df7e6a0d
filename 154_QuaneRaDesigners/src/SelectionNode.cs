/*
 * Adapts a single Selection to the tree-item interface so it can be shown as a leaf node. It
 * reports no children and uses one caption, built from the selection, as both text and tooltip. It
 * picks an icon by selection type and hands the selection back as user data. The owning
 * SelectionNodesManager supplies member-name translation and the icons for level selections.
 * Enumeration and comparison throw NotSupportedException, so these items must not be enumerated or
 * sorted by the tree.
 */
using System;
using System.Collections;
using QuaneRa.Designers.Resources;
using QuaneRa.Executor.ListObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Designers
{
	public class SelectionNode : ITreeItemData
	{
		private readonly SelectionNodesManager _parent;
		private readonly Selection _selection;
		private ITreeNode _node;

		public SelectionNode(Selection selection, SelectionNodesManager parent)
		{
			_parent = parent;
			_selection = selection;
		}

		public IEnumerator GetEnumerator()
		{
			throw new NotSupportedException();
		}

		public int GetChildCount()
		{
			return 0;
		}

		public String GetText()
		{
			return GetSelectionCaption(_selection);
		}

		public int GetIconIndex(IconType iconType)
		{
			// Member and any type not listed here share the SetSelection icon. Only level
			// selections ask the manager, which gets the selection's unique name.
			switch (_selection.SelectionType)
			{
				case SelectionType.Member:
					return (int) Images.SetSelection;

				case SelectionType.LevelSelection:
					return (int) _parent.GetLevelIcon(_selection.UniqueName);

				case SelectionType.Set:
					return (int) Images.SetOfMembers;

				default:
					return (int) Images.SetSelection;
			}
		}

		public String GetTooltip()
		{
			return GetSelectionCaption(_selection);
		}

		public object GetUserData()
		{
			return _selection;
		}

		public int CompareTo(ITreeItemData other)
		{
			throw new NotSupportedException();
		}

		public void SetTreeNode(ITreeNode node)
		{
			_node = node;
		}

		/// <summary>
		/// Each case fills a localized resource format with captions taken from the selection's
		/// typed values. Member is the only case that goes through the manager's translation
		/// instead.
		/// </summary>
		public string GetSelectionCaption(Selection selection)
		{
			switch (selection.SelectionType)
			{
				case SelectionType.Member:
					return _parent.Translate(selection.UniqueName);

				case SelectionType.LevelSelection:
					return String.Format(Strings.STRUCTURE_SELECTION_LEVELSELECTION, selection.UniqueName.Caption);

				case SelectionType.Set:
					return String.Format(Strings.STRUCTURE_SELECTION_SETSELECTION, selection.UniqueName.Caption);

				case SelectionType.Children:
					return String.Format(Strings.STRUCTURE_SELECTION_CHILDREN_OF, selection.UniqueName.Caption);

				case SelectionType.Parent:
					return String.Format(Strings.STRUCTURE_SELECTION_PARENT_OF, selection.UniqueName.Caption);

				case SelectionType.Siblings:
					return String.Format(Strings.STRUCTURE_SELECTION_SIBLINGS_OF, selection.UniqueName.Caption);

				case SelectionType.Range:
					// This assumes the selection is a Range whenever its type says Range; the same
					// applies to the casts in the cases below.
					var range = (selection as Range);
					return String.Format(Strings.STRUCTURE_SELECTION_RANGE_FROM_TO, range.From.MemberUName.Caption, range.To.MemberUName.Caption);

				case SelectionType.PeriodsToDate:
					return String.Format(Strings.STRUCTURE_SELECTION_PERIODS_TO_DATE, selection.UniqueName.Caption, (selection as PeriodsToDate).LevelUName.Caption);

				case SelectionType.LastPeriods:
					return String.Format(Strings.STRUCTURE_SELECTION_LAST_PERIODS, selection.UniqueName.Caption, (selection as LastPeriods).Index.Caption);

				case SelectionType.Descendants:
					var descendants = (selection as Descendants);

					var memberUName = descendants.MemberUName.Caption;
					var onLevelUName = string.Empty;

					// The level caption is taken only for types other than Below, and stays empty
					// when no level is set.
					if (descendants.Type != DescendantsType.Below && descendants.LevelUName != null)
					{
						onLevelUName = descendants.LevelUName.Caption;
					}

					switch (descendants.Type)
					{
						case DescendantsType.Below:
							// Only a literal flag value maps to the three fixed phrasings. A
							// formula flag, or a value outside those three, falls through to the
							// generic text that shows the flag's caption.
							if (descendants.Flag.Type == ValueType.Value)
							{
								switch ((DescendantsFlag) descendants.Flag.Value)
								{
									case DescendantsFlag.Self:
										return String.Format(Strings.STRUCTURE_SELECTION_MEMBERS_BELOW_INC, memberUName);

									case DescendantsFlag.Before:
										return String.Format(Strings.STRUCTURE_SELECTION_MEMBERS_BELOW_EXC, memberUName);

									case DescendantsFlag.Leaves:
										return String.Format(Strings.STRUCTURE_SELECTION_MEMBERS_BELOW_LEAVES, memberUName);
								}
							}
							return String.Format(Strings.STRUCTURE_SELECTION_MEMBERS_BELOW_METHOD, memberUName, descendants.Flag.Caption);

						case DescendantsType.BelowOnLevel:
							return String.Format(Strings.STRUCTURE_SELECTION_MEMBERS_BELOW_ONLEV, memberUName, onLevelUName);

						case DescendantsType.Descendants:
							// A level takes priority over a level distance. Both use the same
							// on-level format, with the distance caption in place of the level
							// caption.
							if (descendants.LevelUName != null)
							{
								return String.Format(Strings.GLOBAL_DESCENDANTS_ON_LEVEL, memberUName, onLevelUName);
							}
							if (descendants.LevelDistance != null)
							{
								return String.Format(Strings.GLOBAL_DESCENDANTS_ON_LEVEL, memberUName, descendants.LevelDistance.Caption);
							}

							return String.Format(Strings.STRUCTURE_SELECTION_DESCENDANTS_OF, memberUName);
					}

					// Descendants types not handled above end here and, like selection types not
					// listed, get an empty caption.
					break;
			}

			return string.Empty;
		}

	}
}
