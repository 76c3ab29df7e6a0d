/*
 * Converts ESettingDataType members to ObjectId keys and back, using five private static fields as
 * the shared table. Id returns a field through a switch, and Convert compares an id against each
 * field in turn.
 */
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public static class ExtenderESettingDataType
	{
		#region Constants
		private static readonly ObjectId Unknown = new ObjectId("e0f3450d-2050-440a-ab22-839fda093702");
		private static readonly ObjectId String = new ObjectId("398dedf5-3ee9-434b-ac46-d5b74b728305");
		private static readonly ObjectId Int = new ObjectId("f5b407a3-1317-4fda-b15b-1e73041fa787");
		private static readonly ObjectId Boolean = new ObjectId("53de165e-48c4-4910-82a6-5ff73fac3df7");
		private static readonly ObjectId Directory = new ObjectId("401857f1-d54e-4841-a04d-efaa02305750");
		#endregion	
		
		#region Methods
		/// <summary>
		/// For example, Boolean returns the Boolean field instance, and a value not among the five
		/// labels returns null.
		/// </summary>
		public static ObjectId Id(this ESettingDataType type)
		{
			switch (type)
			{
				case ESettingDataType.Unknown:
					return ExtenderESettingDataType.Unknown;
				case ESettingDataType.String:
					return ExtenderESettingDataType.String;
				case ESettingDataType.Int:
					return ExtenderESettingDataType.Int;
				case ESettingDataType.Boolean:
					return ExtenderESettingDataType.Boolean;
				case ESettingDataType.Directory:
					return ExtenderESettingDataType.Directory;
				default:
					return null;
			}
		}

		internal static ESettingDataType Convert(ObjectId id)
		{
			if (id == ExtenderESettingDataType.Unknown) return ESettingDataType.Unknown;
			if (id == ExtenderESettingDataType.String) return ESettingDataType.String;
			if (id == ExtenderESettingDataType.Int) return ESettingDataType.Int;
			if (id == ExtenderESettingDataType.Boolean) return ESettingDataType.Boolean;
			if (id == ExtenderESettingDataType.Directory) return ESettingDataType.Directory;
			// Reached only after all five comparisons fail, so an unrecognised id is read as
			// Unknown.
			return ESettingDataType.Unknown;
		}
		#endregion

	}
}
