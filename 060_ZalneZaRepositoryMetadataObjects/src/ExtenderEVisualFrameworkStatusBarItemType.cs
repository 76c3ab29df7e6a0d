/*
 * Turns EVisualFrameworkStatusBarItemType members into fixed ObjectId keys and back. Id returns
 * one of five private static fields through a switch. Convert compares an id with those fields in
 * the order Unknown, Date, Time, Text, Progress and stops at the first equal one. Both methods
 * read the same fields, so they must change together.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEVisualFrameworkStatusBarItemType
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("5f7db564-7228-439a-a5ac-eb2d25ae16c1");
		private static readonly ObjectId Date = new ObjectId("69e4e0cc-36d3-44fd-9a62-8b22c66fce7c");
		private static readonly ObjectId Time = new ObjectId("72182965-0209-47a0-83a3-2478d7b3af65");
		private static readonly ObjectId Text = new ObjectId("a588fcc0-0a9a-47d6-a65f-3a5b2c2eb49a");
		private static readonly ObjectId Progress = new ObjectId("a15b7e8e-1aa5-4aac-85b6-102dafd5f109");
		#endregion	
		
		#region Methods
		/// <summary>
		/// Returns the field object itself, and a value matching none of the five labels returns
		/// null.
		/// </summary>
		public static ObjectId Id(this EVisualFrameworkStatusBarItemType type)
		{
			switch (type)
			{
				case EVisualFrameworkStatusBarItemType.Unknown:
					return ExtenderEVisualFrameworkStatusBarItemType.Unknown;
				case EVisualFrameworkStatusBarItemType.Date:
					return ExtenderEVisualFrameworkStatusBarItemType.Date;
				case EVisualFrameworkStatusBarItemType.Time:
					return ExtenderEVisualFrameworkStatusBarItemType.Time;
				case EVisualFrameworkStatusBarItemType.Text:
					return ExtenderEVisualFrameworkStatusBarItemType.Text;
				case EVisualFrameworkStatusBarItemType.Progress:
					return ExtenderEVisualFrameworkStatusBarItemType.Progress;
				default:
					return null;
			}
		}

		internal static EVisualFrameworkStatusBarItemType Convert(ObjectId id)
		{
			if (id == ExtenderEVisualFrameworkStatusBarItemType.Unknown) return EVisualFrameworkStatusBarItemType.Unknown;
			if (id == ExtenderEVisualFrameworkStatusBarItemType.Date) return EVisualFrameworkStatusBarItemType.Date;
			if (id == ExtenderEVisualFrameworkStatusBarItemType.Time) return EVisualFrameworkStatusBarItemType.Time;
			if (id == ExtenderEVisualFrameworkStatusBarItemType.Text) return EVisualFrameworkStatusBarItemType.Text;
			if (id == ExtenderEVisualFrameworkStatusBarItemType.Progress) return EVisualFrameworkStatusBarItemType.Progress;
			// Unmatched ids map to Unknown, so Convert's result is always one of the five members.
			return EVisualFrameworkStatusBarItemType.Unknown;
		}
		#endregion

	}
}
