/*
 * Holds a browser entry's display name, unique name and kind, and converts it into a TypedString
 * whose value is the unique name and whose caption is the name. ToString and CompareTo both work
 * on the unique name, not the display name.
 */
using System;
using System.Threading;
using QuaneRa.Executor.ListObjectModel;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Designers
{
	public class CustomBrowserItem : IComparable<string>
	{
		private string _uniqueName;

		public CustomBrowserItem()
		{
		}

		public CustomBrowserItem(CustomBrowserItemType customBrowserItemType)
		{
			Type = customBrowserItemType;
		}

		public CustomBrowserItem(CustomBrowserItemType customBrowserItemType, string name, string uniqueName)
		{
			Type = customBrowserItemType;
			Name = name;
			_uniqueName = uniqueName;
		}

		public string Name { get; set; }

		public string UniqueName
		{
			get { return _uniqueName; }
			set { _uniqueName = value; }
		}

		public CustomBrowserItemType Type { get; set; }

		public static implicit operator TypedString(CustomBrowserItem cbi)
		{
			TypedString ts = new TypedString();

			ts.Value = cbi.UniqueName;
			ts.Caption = cbi.Name;
			ts.Type = ValueType.Value;

			return ts;
		}

		public override string ToString()
		{
			return _uniqueName;
		}

		public int CompareTo(string other)
		{
			// The comparison ignores case and uses the current thread's culture, so an item equals
			// any string that differs from its unique name only in letter case.
			return String.Compare(_uniqueName, other, true, Thread.CurrentThread.CurrentCulture);
		}
	}
}
