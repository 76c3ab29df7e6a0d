/*
 * Wraps one member Selection as a leaf item for a tree control: text and tooltip come from a
 * caption built by selection type, the icon is chosen by selection type, and the selection itself
 * is returned as user data. Enumeration and comparison throw NotSupportedException.
 */
using QuaneRaControls;
using QuaneRa.Executor.ListObjectModel;
using Torvodex.Olap.ObjectModel;

using System.Collections;
using EltaNor.Forms.Resources;

namespace EltaNor.Forms
{
	/// <summary>
	/// 
	/// Date: 11.10.2016.
	/// Класс элементов для дерева выделенных объектов.
	/// 
	/// </summary>
	public class MembersSelectionItem : ITreeItemData
	{
		private readonly Selection selection;
		private ITreeNode node;
		/// <summary>
		/// May be null, in which case level selections get a generic icon instead of a
		/// level-specific one.
		/// </summary>
		private ILevels levels;

		public MembersSelectionItem(Selection selection, ILevels levels)
		{
			this.selection = selection;
			this.levels = levels;
		}

		/// <summary>
		/// A leaf item, so enumeration is rejected, matching the zero child count below.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			throw new System.NotSupportedException();
		}

		public int GetChildCount()
		{
			return 0;
		}

		public string GetText()
		{
			return this.GetText(this.selection);
		}

		/// <summary>
		/// 
		/// Date: 12.11.2016.
		/// Определяет индекс иконки, отображаемой в дереве объектов.
		/// 
		/// </summary>
		/// <param name="iconType">Тип иконки.</param>
		/// <returns>Индекс иконки.</returns>
		public int GetIconIndex(IconType iconType)
		{
			Common.Images icon;
			// Maps each selection type to an image from Common.Images; types not listed share the
			// element icon.
			switch (this.selection.SelectionType)
			{
				case SelectionType.Element:
					icon = Common.Images.icoQueryOutputElement;
					break;
				case SelectionType.Level:
					if (this.levels != null)
					{
						// Assumes a Level selection is a LevelSelection; its unique name, cast to
						// string, looks up the level whose icon ElementPreview supplies.
						icon = EltaNor.Controls.ElementPreview.GetLevelIcon(this.levels[(string)((LevelSelection)this.selection).UniqueName]);
					}
					else
					{
						icon = Common.Images.icoReportElement;
					}

					break;
				case SelectionType.RangeOnLevel:
					icon = Common.Images.icoBoundedVariable;
					break;
				case SelectionType.RangeOverLevels:
					icon = Common.Images.icoSelectionRangeOverLevels;
					break;
				case SelectionType.ChildrenOf:
					icon = Common.Images.icoElements;
					break;
				case SelectionType.DescendantsOf:
					icon = Common.Images.icoVariables;
					break;
				default:
					icon = Common.Images.icoQueryOutputElement;
					break;
			}

			// The Common.Images value itself is returned as the icon index.
			return (int)icon;
		}

		public string GetTooltip()
		{
			return GetText(this.selection);
		}

		public object GetUserData()
		{
			return selection;
		}

		public int CompareTo(ITreeItemData other)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Ссылка на узел в котором он отображается в дереве.
		/// </summary>
		public void SetTreeNode(ITreeNode node)
		{
			this.node = node;
		}

		/// <summary>
		/// 
		/// Date: 29.09.2016.
		/// Возвращает текст для отображения.
		/// 
		/// </summary>
		/// <param name="selection">Выбранный элемент.</param>
		/// <returns>Текст для отображения.</returns>
		public string GetText(Selection selection)
		{
			// Single-member types show the member caption, alone or in a localized format string;
			// range types fill the two placeholders with the From and To member captions.
			switch (selection.SelectionType)
			{
				case SelectionType.Element:
					return selection.UniqueName.Caption;
				case SelectionType.Level:
					return string.Format(Strings.MEMBERS_SELECTION_LEVEL, selection.UniqueName.Caption);
				case SelectionType.ChildrenOf:
					return string.Format(Strings.MEMBERS_SELECTION_CHILDREN_OF, selection.UniqueName.Caption);
				case SelectionType.DescendantsOf:
					return string.Format(Strings.MEMBERS_SELECTION_DESCENDANTS_OF, selection.UniqueName.Caption);
				case SelectionType.RangeOnLevel:
					// The as-casts rely on the selection type matching the runtime class, because
					// the result is used without a null check.
					RangeOnLevel range = (selection as RangeOnLevel);
					return string.Format(Strings.MEMBERS_SELECTION_RANGE_FROM_TO, range.From.MemberUName.Caption, range.To.MemberUName.Caption);
				case SelectionType.RangeOverLevels:
					RangeOverLevels overRange = (selection as RangeOverLevels);
					return string.Format(Strings.MEMBERS_SELECTION_RANGE_OVER_LEVELS_FROM_TO, overRange.From.MemberUName.Caption, overRange.To.MemberUName.Caption);
				default:
					return string.Empty;
			}
		}
	}
}
