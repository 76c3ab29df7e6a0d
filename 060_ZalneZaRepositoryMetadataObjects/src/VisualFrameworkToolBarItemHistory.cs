/*
 * Gives read-only access to one stored version of a tool bar item. Each getter calls OnAccess
 * before reading RawData with the VisualFrameworkToolBarItem descriptor's keys, the same keys the
 * live item reads.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// One stored version of a VisualFrameworkToolBarItem.
	/// </summary>
	public class VisualFrameworkToolBarItemHistory : HistoryBase
	{
        internal VisualFrameworkToolBarItemHistory(DataObjectBase parent)
            : base(parent)
		{
		}

        public ObjectId IDVisualFrameworkToolBar
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDVisualFrameworkToolBar);
			}
		}

        public ObjectId IDToolBarItemType
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDToolBarItemType);
			}
		}

        /// <summary>
        /// Typed bool like the live item's IsSeparator, which new items default to false.
        /// </summary>
        public bool IsSeparator
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IsSeparator);
			}
		}

        public double? ChildOrder
		{
			get
			{
				OnAccess();
				return RawData.GetValue<double?>(ObjectDescriptors.VisualFrameworkToolBarItem.Properties.ChildOrder);
			}
		}

        public ObjectId IDVisualFrameworkMenuItem
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDVisualFrameworkMenuItem);
			}
		}

        public ObjectId IDSharedMediaIcon
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkToolBarItem.Properties.IDSharedMediaIcon);
			}
		}
	}
}
