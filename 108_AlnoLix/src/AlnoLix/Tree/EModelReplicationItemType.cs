/*
 * Lists seventeen kinds of replication item plus Unknown, numbered 0 to 17 without gaps. Each
 * member also carries an EnumMetaIdentification GUID, so every member has a GUID string beside its
 * integer value and name.
 */
using System;

namespace AlnoLix.Tree
{
    public enum EModelReplicationItemType
	{
		/// <summary>
		/// Zero is the default value, so a freshly created field of this type is Unknown until
		/// assigned.
		/// </summary>
		[EnumMetaIdentification("F8BB017F-49AC-46D0-B42D-A7E5753E4EDA")]
		Unknown = 0,

		[EnumMetaIdentification("8C4F18B1-19C2-46FD-B975-DF3CCD217763")]
		DataArea = 1,

		[EnumMetaIdentification("3AEF8D99-C0BB-4006-AA98-6BE93FEBFA16")]
		DimComplete = 2,

		[EnumMetaIdentification("A1FE64FD-ECFE-406B-B809-36E8A8F9E34A")]
		Group = 3,

		[EnumMetaIdentification("C39F1805-1D9A-4DEA-B3E1-97C9754D2700")]
		User = 4,

		[EnumMetaIdentification("03A2E59C-3A4A-4537-91B5-68AD01FCEC3D")]
		Files = 5,

		[EnumMetaIdentification("61A1F769-CBD3-4F9A-9A25-32B345B48288")]
		DLLs = 6,

		[EnumMetaIdentification("D851374F-736B-49EC-ADF9-1846FA653278")]
		SingleFile = 7,

		[EnumMetaIdentification("0D9B5AF3-EB01-44DA-B85C-54FA98DA6744")]
		DAC = 8,

		[EnumMetaIdentification("15A69B4D-BDAB-40BD-83F8-BD29170D1EFD")]
		Dimension = 9,

		[EnumMetaIdentification("2E3DF5ED-62DC-4AC4-94A1-DB42B5EB808B")]
		Subset = 10,

		[EnumMetaIdentification("75767193-AAD2-4662-9056-03A6C8836F96")]
		Table = 11,

		[EnumMetaIdentification("47EC55E1-80A9-4753-8EF7-99B2368C264D")]
		INI = 12,

		[EnumMetaIdentification("8C83FCFA-5B55-4A37-9554-E5C184215471")]
		CheckTable = 13,

		[EnumMetaIdentification("3938B33F-7665-446C-88F2-6EEF845FA532")]
		Attribute = 14,

		[EnumMetaIdentification("F60195B8-E184-406D-A0D6-F485CF43182C")]
		ImportPackage = 15,

		[EnumMetaIdentification("3EDD80DC-9116-4DDB-9527-04825DE88FA8")]
		Recordset = 16,

		/// <summary>
		/// Highest value; casting any integer above 17 still compiles but yields an unnamed value,
		/// for which Enum.IsDefined returns false.
		/// </summary>
		[EnumMetaIdentification("AF9480C4-D69D-48B7-BDC0-9EBDBC6DB436")]
		ExecuteSQL = 17,
    }
}
