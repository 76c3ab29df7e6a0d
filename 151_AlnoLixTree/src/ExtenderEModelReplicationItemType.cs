/*
 * Maps each listed EModelReplicationItemType to a constant Guid through the Id extension method.
 * The switch covers Unknown plus seventeen item kinds, from DataArea through ExecuteSQL. Each case
 * parses its Guid from the literal text on every call, and since Guid is a struct, results compare
 * by value.
 */
using System;

namespace AlnoLix.Tree
{
	public static class ExtenderEModelReplicationItemType
	{
		   /// <summary>
		   /// A member added to the enum without its own case here falls to the default branch, so
		   /// it cannot be told apart from any other unmapped value.
		   /// </summary>
		   public static Guid Id(this EModelReplicationItemType type)
		   {
		   			switch (type)
		   			{
		   				case EModelReplicationItemType.Unknown:
		   					return new Guid("F8BB017F-49AC-46D0-B42D-A7E5753E4EDA");
		   				case EModelReplicationItemType.DataArea:
		   					return new Guid("8C4F18B1-19C2-46FD-B975-DF3CCD217763");
		   				case EModelReplicationItemType.DimComplete:
		   					return new Guid("3AEF8D99-C0BB-4006-AA98-6BE93FEBFA16");
		   				case EModelReplicationItemType.Group:
		   					return new Guid("A1FE64FD-ECFE-406B-B809-36E8A8F9E34A");
		   				case EModelReplicationItemType.User:
		   					return new Guid("C39F1805-1D9A-4DEA-B3E1-97C9754D2700");
		   				case EModelReplicationItemType.Files:
		   					return new Guid("03A2E59C-3A4A-4537-91B5-68AD01FCEC3D");
		   				case EModelReplicationItemType.DLLs:
		   					return new Guid("61A1F769-CBD3-4F9A-9A25-32B345B48288");
		   				case EModelReplicationItemType.SingleFile:
		   					return new Guid("D851374F-736B-49EC-ADF9-1846FA653278");
		   				case EModelReplicationItemType.DAC:
		   					return new Guid("0D9B5AF3-EB01-44DA-B85C-54FA98DA6744");
		   				case EModelReplicationItemType.Dimension:
		   					return new Guid("15A69B4D-BDAB-40BD-83F8-BD29170D1EFD");
		   				case EModelReplicationItemType.Subset:
		   					return new Guid("2E3DF5ED-62DC-4AC4-94A1-DB42B5EB808B");
		   				case EModelReplicationItemType.Table:
		   					return new Guid("75767193-AAD2-4662-9056-03A6C8836F96");
		   				case EModelReplicationItemType.INI:
		   					return new Guid("47EC55E1-80A9-4753-8EF7-99B2368C264D");
		   				case EModelReplicationItemType.CheckTable:
		   					return new Guid("8C83FCFA-5B55-4A37-9554-E5C184215471");
		   				case EModelReplicationItemType.Attribute:
		   					return new Guid("3938B33F-7665-446C-88F2-6EEF845FA532");
		   				case EModelReplicationItemType.ImportPackage:
		   					return new Guid("F60195B8-E184-406D-A0D6-F485CF43182C");
		   				case EModelReplicationItemType.Recordset:
		   					return new Guid("3EDD80DC-9116-4DDB-9527-04825DE88FA8");
		   				case EModelReplicationItemType.ExecuteSQL:
		   					return new Guid("AF9480C4-D69D-48B7-BDC0-9EBDBC6DB436");
		   				// Unlisted values return Guid.Empty. Because Unknown has its own Guid, a
		   				// caller can check for Guid.Empty to tell an unmapped value from Unknown.
		   				default:
		   					return System.Guid.Empty;
		   			}

			}
	}
}
