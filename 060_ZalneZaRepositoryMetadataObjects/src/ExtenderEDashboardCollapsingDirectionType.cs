/*
 * Converts EDashboardCollapsingDirectionType values to stored ObjectId keys and back again. The
 * six static fields are the only table: Id selects a field with a switch, and Convert scans the
 * same fields with == from Unknown through Right, returning on the first hit. An id written by Id
 * can be read back by Convert only while the fields, the case labels and the checks stay in step.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEDashboardCollapsingDirectionType
	{
		#region Constants
		/// <summary>
		/// Created once, when the class is first used, and shared by every caller of Id.
		/// </summary>
		private static readonly ObjectId Unknown = new ObjectId("aaf518d9-5191-4787-9841-2dd8c2816e3a");
		private static readonly ObjectId None = new ObjectId("02608c1d-1df0-482d-8628-6d7ed71d8618");
		private static readonly ObjectId Top = new ObjectId("b7319272-e6ad-4af9-95af-68869a10f8e3");
		private static readonly ObjectId Left = new ObjectId("301d4792-bd5f-4103-aa8f-0938d454ddf6");
		private static readonly ObjectId Bottom = new ObjectId("37ffc387-ea07-4731-87a1-2084928748b3");
		private static readonly ObjectId Right = new ObjectId("bf52f940-8b74-49b5-8cf4-e62259d18448");
		#endregion	
		
		#region Methods
		public static ObjectId Id(this EDashboardCollapsingDirectionType type)
		{
			switch (type)
			{
				case EDashboardCollapsingDirectionType.Unknown:
					return ExtenderEDashboardCollapsingDirectionType.Unknown;
				case EDashboardCollapsingDirectionType.None:
					return ExtenderEDashboardCollapsingDirectionType.None;
				case EDashboardCollapsingDirectionType.Top:
					return ExtenderEDashboardCollapsingDirectionType.Top;
				case EDashboardCollapsingDirectionType.Left:
					return ExtenderEDashboardCollapsingDirectionType.Left;
				case EDashboardCollapsingDirectionType.Bottom:
					return ExtenderEDashboardCollapsingDirectionType.Bottom;
				case EDashboardCollapsingDirectionType.Right:
					return ExtenderEDashboardCollapsingDirectionType.Right;
				default:
					// Reached only by a value not named in the six labels above, so the caller
					// gets null rather than the Unknown id.
					return null;
			}
		}

		internal static EDashboardCollapsingDirectionType Convert(ObjectId id)
		{
			if (id == ExtenderEDashboardCollapsingDirectionType.Unknown) return EDashboardCollapsingDirectionType.Unknown;
			if (id == ExtenderEDashboardCollapsingDirectionType.None) return EDashboardCollapsingDirectionType.None;
			if (id == ExtenderEDashboardCollapsingDirectionType.Top) return EDashboardCollapsingDirectionType.Top;
			if (id == ExtenderEDashboardCollapsingDirectionType.Left) return EDashboardCollapsingDirectionType.Left;
			if (id == ExtenderEDashboardCollapsingDirectionType.Bottom) return EDashboardCollapsingDirectionType.Bottom;
			if (id == ExtenderEDashboardCollapsingDirectionType.Right) return EDashboardCollapsingDirectionType.Right;
			// Fallback for an unmatched id, which Convert reports as Unknown instead of failing.
			return EDashboardCollapsingDirectionType.Unknown;
		}
		#endregion

	}
}
