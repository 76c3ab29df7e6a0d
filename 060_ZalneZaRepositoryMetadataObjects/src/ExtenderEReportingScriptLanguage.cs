/*
 * Translates the three EReportingScriptLanguage members to ObjectId constants and back. Id
 * switches to a static field, and Convert compares an id against those three fields in order.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderEReportingScriptLanguage
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("9dcf56e3-c202-485e-bc7e-0660dcc177e8");
		private static readonly ObjectId jScript = new ObjectId("10fb7ff8-4bd5-439a-9cba-267e7193c819");
		private static readonly ObjectId vbScript = new ObjectId("0f158c30-4164-46ad-b31c-e57601b99a2d");
		#endregion	
		
		#region Methods
		/// <summary>
		/// jScript and vbScript each return their own shared field, and an unlisted value returns
		/// null.
		/// </summary>
		public static ObjectId Id(this EReportingScriptLanguage type)
		{
			switch (type)
			{
				case EReportingScriptLanguage.Unknown:
					return ExtenderEReportingScriptLanguage.Unknown;
				case EReportingScriptLanguage.jScript:
					return ExtenderEReportingScriptLanguage.jScript;
				case EReportingScriptLanguage.vbScript:
					return ExtenderEReportingScriptLanguage.vbScript;
				default:
					return null;
			}
		}

		internal static EReportingScriptLanguage Convert(ObjectId id)
		{
			if (id == ExtenderEReportingScriptLanguage.Unknown) return EReportingScriptLanguage.Unknown;
			if (id == ExtenderEReportingScriptLanguage.jScript) return EReportingScriptLanguage.jScript;
			if (id == ExtenderEReportingScriptLanguage.vbScript) return EReportingScriptLanguage.vbScript;
			// Ids equal to none of the three fields become Unknown.
			return EReportingScriptLanguage.Unknown;
		}
		#endregion

	}
}
