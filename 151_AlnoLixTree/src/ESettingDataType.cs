/*
 * Names the data types of settings; only the first five members carry a GUID.
 */
using System;
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The DataType of Settings.
	/// </summary>	
	public enum ESettingDataType
	{
		[EnumMetaIdentification("E0F3450D-2050-440A-AB22-839FDA093702")]
		Unknown = 0,
		[EnumMetaIdentification("398DEDF5-3EE9-434B-AC46-D5B74B728305")]
		String,
		[EnumMetaIdentification("F5B407A3-1317-4FDA-B15B-1E73041FA787")]
		Int,
		[EnumMetaIdentification("53DE165E-48C4-4910-82A6-5FF73FAC3DF7")]
		Boolean,
		[EnumMetaIdentification("401857F1-D54E-4841-A04D-EFAA02305750")]
		Directory,
		/// <summary>
		/// Bool is 5, a value of its own and not an alias of Boolean at 3; GUID, Number and
		/// Separator follow as 6 to 8.
		/// </summary>
		Bool,
		GUID,
		Number,
		Separator,
	}
}
