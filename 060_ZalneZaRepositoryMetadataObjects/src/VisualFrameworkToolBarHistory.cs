/*
 * Gives read-only access to one stored version of a tool bar. Every getter calls OnAccess first
 * and then reads RawData with the VisualFrameworkToolBar descriptor's property keys, so a
 * version's values use the same keys as a live tool bar's.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// One stored version of a VisualFrameworkToolBar.
	/// </summary>
	public class VisualFrameworkToolBarHistory : HistoryBase
	{
        internal VisualFrameworkToolBarHistory(DataObjectBase parent)
            : base(parent)
		{
		}

        public ObjectId IDVisualFramework
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkToolBar.Properties.IDVisualFramework);
			}
		}

        /// <summary>
        /// Reads the same IDSharedMediaIcon key that the live tool bar exposes as
        /// SharedMediaIconID.
        /// </summary>
        public ObjectId IDSharedMediaIcon
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkToolBar.Properties.IDSharedMediaIcon);
			}
		}

        public string Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.VisualFrameworkToolBar.Properties.Name);
			}
		}

        public ObjectId IDProjectSharedString
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkToolBar.Properties.IDProjectSharedString);
			}
		}

        public double? ChildOrder
		{
			get
			{
				OnAccess();
				return RawData.GetValue<double?>(ObjectDescriptors.VisualFrameworkToolBar.Properties.ChildOrder);
			}
		}
	}
}
